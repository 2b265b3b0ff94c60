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

        // Modes that draw frames handed to the filter into the set rectangle; REGION is the same mode.
        Rectangle = 4,

        Video = 5,

        REGION = Rectangle,

        // The capture code's names for members above
        Full = Screen,
        Custom = Rectangle
}
}
