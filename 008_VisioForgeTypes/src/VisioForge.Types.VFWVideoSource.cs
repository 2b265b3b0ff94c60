namespace VisioForge.Types
{
    public enum VFImageFormat
    {
        BMP = 0,
        JPEG = 1,
        PNG = 2,
        GIF = 3,
        TIFF = 4
    }

    public enum VFScreenCaptureMode
    {
        Screen = 0,
        Picture = 1,
        Color = 2,
        Window = 3,
    
        Rectangle,

        Video,

        REGION,
}
}
