/*
 * Option enums for the ffmpeg wrapper covering audio quality, channels, codec type, feature
 * status, bitstream filters, hardware acceleration, encoder speed, transposition and video size.
 */
namespace VisioForge.MediaFramework.FFMPEGCore.Enums
{
    public enum AudioQuality : int
    {
        /// <summary>
        /// Each member holds its number directly, so casting Good to int gives 192.
        /// </summary>
        Ultra = 384,
        VeryHigh = 256,
        Good = 192,
        Normal = 128,
        BelowNormal = 96,
        Low = 64
    }

    public enum Channel : int
    {
        Audio,
        Video,
        Both
    }

    public enum CodecType : int
    {
        /// <summary>
        /// Distinct power-of-two values, so members combine bitwise, for example Video | Audio
        /// gives 6.
        /// </summary>
        Unknown = 0,
        Video = 2,
        Audio = 4,
        Subtitle = 8,
        Data = 16
    }

    public enum FeatureStatus : int
    {
        Unknown,
        NotSupported,
        Supported
    }

    public enum Filter : int
    {
        H264_Mp4ToAnnexB,
        Aac_AdtstoAsc
    }

    public enum HardwareAccelerationDevice : int
    {
        Auto,
        D3D11VA,
        DXVA2,
        QSV,
        CUVID,
        VDPAU,
        VAAPI,
        LibMFX
    }

    /// <summary>
    /// Ordinals run from 0 for VerySlow to 8 for UltraFast.
    /// </summary>
    public enum Speed : int
    {
        VerySlow,
        Slower,
        Slow,
        Medium,
        Fast,
        Faster,
        VeryFast,
        SuperFast,
        UltraFast
    }

    /// <summary>
    /// Order matters: ordinals 0 to 3 line up with the values of ffmpeg's transpose filter.
    /// </summary>
    public enum Transposition : int
    {
        CounterClockwise90VerticalFlip,
        Clockwise90,
        CounterClockwise90,
        Clockwise90VerticalFlip
    }

    /// <summary>
    /// Values equal the named line counts, for example Hd is 720; Original uses -1, outside that
    /// range.
    /// </summary>
    public enum VideoSize : int
    {
        FullHd = 1080,
        Hd = 720,
        Ed = 480,
        Ld = 360,
        Original = -1
    }
}
