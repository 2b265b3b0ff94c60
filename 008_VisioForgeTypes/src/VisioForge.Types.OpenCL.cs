/*
 * Lists video effects by integer code. Members after Solorize continue implicitly from 16, so
 * GammaCorrection is 16 and Palette is 26.
 */
namespace VisioForge.Types
{
    public enum VFOpenCLEffectType
    {
        Brightness = 0,
        Contrast = 1,
        Grayscale = 2,
        Red = 3,
        Green = 4,
        Blue = 5,
        Darkness = 6,
        Saturation = 7,
        FilterRed = 8,
        FilterGreen = 9,
        FilterBlue = 10,
        FilterRed2 = 11,
        FilterGreen2 = 12,
        FilterBlue2 = 13,
        Invert = 14,
        Solorize = 15,
    
        /// <summary>
        /// Inserting a member here shifts every later code.
        /// </summary>
        GammaCorrection,

        GainSplit,

        GammaSplit,

        Hue,

        Luma,

        HDRColorTemperature,

        HDRAutoGamma,

        HDRSaturation,

        HDRTone,

        Sepia,

        Palette,
}
}
