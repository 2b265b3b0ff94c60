namespace VisioForge.Types
{
    /// <summary>
    /// Video hardware adjustment
    /// </summary>
    public enum VFVideoHardwareAdjustment
    {
        /// <summary>
        /// Brightness
        /// </summary>
        Brightness = 0,

        /// <summary>
        /// Contrast
        /// </summary>
        Contrast,

        /// <summary>
        /// Hue
        /// </summary>
        Hue,

        /// <summary>
        /// Saturation
        /// </summary>
        Saturation,

        /// <summary>
        /// Sharpness
        /// </summary>
        Sharpness,

        /// <summary>
        /// Gamma
        /// </summary>
        Gamma,

        /// <summary>
        /// Color enable
        /// </summary>
        ColorEnable,

        /// <summary>
        /// White balance
        /// </summary>
        WhiteBalance,

        /// <summary>
        /// Backlight compensation
        /// </summary>
        BacklightCompensation,

        /// <summary>
        /// Gain
        /// </summary>
        Gain,

        /// <summary>
        /// Power line frequency; set through the property set, not the video proc amp.
        /// </summary>
        PowerLineFrequency
    }
}
