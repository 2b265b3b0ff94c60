namespace VisioForge.Types
{
    public enum VFVideoRenderer
    {
        /// <summary>
        /// Video Renderer.
        /// </summary>
        VideoRenderer = 0,

        /// <summary>
        /// VMR9 Renderer.
        /// </summary>
        VMR9 = 1,

        /// <summary>
        /// Enhanced Video Renderer (EVR).
        /// </summary>
        EVR = 2,

        /// <summary>
        /// No video renderer.
        /// </summary>
        None = 3,

        /// <summary>
        /// WPF Internal Usage.
        /// </summary>
        WPFInternalUsage = 4,

        MadVR = 5,

        EnhancedVideoRenderer = EVR,
    }

    /// <summary>
    /// Values are single bits, so several adjustments can be combined by OR; for example,
    /// Brightness | Hue = 5.
    /// </summary>
    public enum VFVideoRendererAdjustment
    {
        /// <summary>
        /// Brightness.
        /// </summary>
        Brightness = 1,

        /// <summary>
        /// Contrast.
        /// </summary>
        Contrast = 2,

        /// <summary>
        /// Hue.
        /// </summary>
        Hue = 4,

        /// <summary>
        /// Saturation.
        /// </summary>
        Saturation = 8
    }

    public enum VFVideoRendererWPF
    {
        None = 0,
        WPF = 1,

        // Values only the WPF capture control uses: the default (WPF) output, and the renderers it sets apart
        Default = WPF,
        EVR,
        Sample_Grabber_Based
    }

    /// <summary>
    /// Negative values are special sub-channel codes and cannot be real channel numbers.
    /// </summary>
    public enum VFTVTunerSubChannel
    {
        NoTune = -2,
        Default = -1
    }

    /// <summary>
    /// One bit per standard; for example, PAL_B | PAL_I = 0x110. The mask members select a family.
    /// </summary>
    public enum VFTVTunerVideoFormat
    {
        None = 0,
        NTSC_M = 0x00000001,
        /// <summary>
        /// North America (Japan)
        /// </summary>
        NTSC_M_J = 0x00000002,
        NTSC_433 = 0x00000004,
        PAL_B = 0x00000010,
        PAL_D = 0x00000020,
        PAL_G = 0x00000040,
        PAL_H = 0x00000080,
        PAL_I = 0x00000100,
        PAL_M = 0x00000200,
        PAL_N = 0x00000400,
        PAL_60 = 0x00000800,
        /// <summary>
        /// France
        /// </summary>
        SECAM_B = 0x00001000,
        /// <summary>
        /// Middle East (Czech, Poland, Bulgaria, Hungary)
        /// </summary>
        SECAM_D = 0x00002000,
        SECAM_G = 0x00004000,
        SECAM_H = 0x00008000,
        /// <summary>
        /// Eastern europe
        /// </summary>
        SECAM_K = 0x00010000,
        SECAM_K1 = 0x00020000,
        SECAM_L = 0x00040000,
        SECAM_L1 = 0x00080000,
        /// <summary>
        /// Brazil
        /// </summary>
        PAL_N_COMBO = 0x00100000,

        // composites
        NTSCMask = 0x00000007,
        /// <summary>
        /// Covers PAL_B through PAL_N (0x10 to 0x400), PAL_60 (0x800) and PAL_N_COMBO (0x100000).
        /// </summary>
        PALMask = 0x00100FF0,
        SECAMMask = 0x000FF000,

        // The capture code's names for members above
        Default = None,
        Current = None,
        AnalogVideo_NTSC_M = NTSC_M,
        AnalogVideo_NTSC_M_J = NTSC_M_J,
        AnalogVideo_NTSC_433 = NTSC_433,
        AnalogVideo_PAL_B = PAL_B,
        AnalogVideo_PAL_D = PAL_D,
        AnalogVideo_PAL_H = PAL_H,
        AnalogVideo_PAL_I = PAL_I,
        AnalogVideo_PAL_M = PAL_M,
        AnalogVideo_PAL_N = PAL_N,
        AnalogVideo_PAL_60 = PAL_60,
        AnalogVideo_SECAM_B = SECAM_B,
        AnalogVideo_SECAM_D = SECAM_D,
        AnalogVideo_SECAM_G = SECAM_G,
        AnalogVideo_SECAM_H = SECAM_H,
        AnalogVideo_SECAM_K = SECAM_K,
        AnalogVideo_SECAM_K1 = SECAM_K1,
        AnalogVideo_SECAM_L = SECAM_L,
        AnalogVideo_SECAM_L1 = SECAM_L1,
        AnalogVideo_PAL_N_COMBO = PAL_N_COMBO
    }
}
