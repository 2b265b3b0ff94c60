namespace VisioForge.Types
{
    /// <summary>
    /// Video element mode.
    /// </summary>
    public enum VFVideoEditMode
    {
        /// <summary>
        /// Convert mode.
        /// </summary>
        Convert = 0,

        /// <summary>
        /// Preview mode.
        /// </summary>
        Preview = 1
    }

    /// <summary>
    /// Work is 0, so a zeroed status reads as working rather than free.
    /// </summary>
    public enum VFVideoEditStatus
    {
        /// <summary>
        /// Element is working.
        /// </summary>
        Work = 0,

        /// <summary>
        /// Element is free.
        /// </summary>
        Free = 1
    }

    public enum VFVideoEditStreamType
    {
        /// <summary>
        /// Video stream.
        /// </summary>
        Video = 0,

        /// <summary>
        /// Audio streams.
        /// </summary>
        Audio = 1,

        /// <summary>
        /// Picture on screen.
        /// </summary>
        Picture = 2,

        /// <summary>
        /// Plain color on screen.
        /// </summary>
        VideoBlank = 3
    }

    /// <summary>
    /// Same values as the first three VFVideoEffectStretchMode members, which adds None = 3.
    /// </summary>
    public enum VFVideoEditStretchMode
    {
        Stretch = 0,
        Letterbox = 1,
        Crop = 2
    }

    public enum VFVideoEditSDKWMVSourceStreamType
    {
        Video = 0,
        Audio = 1
    }

    public enum VFVideoEditAspectRatio
    {
        /// <summary>
        /// Original aspect ratio.
        /// </summary>
        Same = 0,

        /// <summary>
        /// Aspect ratio 4:3
        /// </summary>
        AR4To3 = 1,

        /// <summary>
        /// Aspect ratio 16:9
        /// </summary>
        AR16To9 = 2
    }

    public enum VFVideoEffectStretchMode
    {
        /// <summary>
        /// Stretch.
        /// </summary>
        Stretch = 0,

        /// <summary>
        /// Letterbox.
        /// </summary>
        Letterbox = 1,

        /// <summary>
        /// Crop.
        /// </summary>
        Crop = 2,

        /// <summary>
        /// None.
        /// </summary>
        None = 3
    }

    /// <summary>
    /// No explicit values, so the order sets the numbers; Brightness is 0, so do not reorder.
    /// </summary>
    public enum VFVideoHardwareAdjustment
    {
        Brightness,
        Contrast,
        Hue,
        Saturation,
        Sharpness,
        Gamma,
        ColorEnable,
        WhiteBalance,
        BacklightCompensation,
        Gain
    }
}
