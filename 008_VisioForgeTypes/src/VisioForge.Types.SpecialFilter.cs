namespace VisioForge.Types
{
    public enum VFSpecialFilterType
    {
        MPEG12Muxer = 0,
        MPEG12Splitter = 1,
        MPEG12VideoDecoder = 2,
        MPEG1AudioDecoder = 3,
        Muxers = 4,
        AudioEncoders = 5,
        VideoEncoders = 6,
        HardwareVideoEncoder = 7
    }
}
