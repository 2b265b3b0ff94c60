/*
 * Names the video effects as an enum. Undefined is -1, TextLogo through ProfessionalCrazyShakeDown
 * count up from 0 to 46, and vfAroundCircle through vfAuto continue from 47 to 68. The other
 * groups only alias those values, so default(VFVideoEffectType) is 0, which is TextLogo, not
 * Undefined.
 */
namespace VisioForge.Types
{
    /// <summary>
    /// Video effect type.
    /// </summary>
    public enum VFVideoEffectType
    {
        Undefined = -1,
        TextLogo,
        ImageLogo,
        Blue,
        Blur,
        ColorNoise,
        Contrast,
        Darkness,
        FilterBlue,
        FilterGreen,
        FilterRed,
        FlipDown,
        FlipRight,
        Green,
        Greyscale,
        Invert,
        Lightness,
        /// <summary>
        /// Mirror effect (horizontal)
        /// </summary>
        MirrorDown,
        /// <summary>
        /// Mirror effect (vertical)
        /// </summary>
        MirrorRight,
        MonoNoise,
        Mosaic,
        Posterize,
        Red,
        Saturation,
        ShakeDown,
        Solorize,
        Spray,
        DenoiseCAST,
        DenoiseAdaptive,
        DenoiseMosquito,
        DeinterlaceBlend,
        DeinterlaceTriangle,
        DeinterlaceCAVT,
        Zoom,
        Pan,
        DenoiseSNR,
        FadeIn,
        FadeOut,
        Rotate,
        Sharpen,

        // Effects of the professional video effects filter (020).
        ProfessionalFilterBlue,
        ProfessionalFilterBlue2,
        ProfessionalFilterGreen,
        ProfessionalFilterGreen2,
        ProfessionalFilterRed,
        ProfessionalFilterRed2,
        ProfessionalMarble,
        ProfessionalCrazyShakeDown,

        // The capture code's names for members above
        FilterSimpleRed = ProfessionalFilterRed,
        FilterSimpleGreen = ProfessionalFilterGreen,
        Marble = ProfessionalMarble,
        PictureLogo = ImageLogo,
        vfCAVT = DeinterlaceCAVT,
        vfTriangle = DeinterlaceTriangle,
        vfDenoiseCAST = DenoiseCAST,
        vfDenoiseMosquito = DenoiseMosquito,
        /// <summary>
        /// vfNoDenoiseAdaptive equals DenoiseAdaptive (27), so the two compare equal.
        /// </summary>
        vfNoDenoiseAdaptive = DenoiseAdaptive,
        // The player's names for the filters above
        Denoise_CAST = DenoiseCAST,
        VF_VD_DENOISE_CAST = DenoiseCAST,
        VF_VD_DENOISE_ADAPTIVE = DenoiseAdaptive,
        VF_VD_DENOISE_MOSQUITO = DenoiseMosquito,
        VF_VD_DEINTERLACE_BLEND = DeinterlaceBlend,
        VF_VD_DEINTERLACE_CAVT = DeinterlaceCAVT,
        VF_VD_DEINTERLACE_TRIANGLE = DeinterlaceTriangle,

        // Effects only the editor's FFMPEG code names
        vfAroundCircle = ProfessionalCrazyShakeDown + 1,
        vfEmboss,
        vfFrozen,
        vfRemoveGamma,
        vfGoodBlurry,
        vfNoise,
        vfInfra,
        vfNightVision,
        vfStaticNoise,
        vfTryptonal,
        vfFly,
        vfLightFly,
        vfLightNoise,
        vfChannelR,
        vfChannelG,
        vfChannelB,
        vfSeria,
        vfSotka,
        vfRainbow,
        vfAdaptiveGamma,
        vfPartWise,
        vfAuto,

        // The editor's names for members above
        vfGrayScale = Greyscale,
        vfGreen = Green,
        /// <summary>
        /// vfVflip is FlipDown (10) and vfHflip is FlipRight (11).
        /// </summary>
        vfVflip = FlipDown,
        vfHflip = FlipRight,
        vfZoom = Zoom,
        vfPan = Pan,
        DeintCAVT = DeinterlaceCAVT,
        DeintTriangle = DeinterlaceTriangle,
        FilterMarble = ProfessionalMarble,
        FilterShake = ShakeDown,
        mvptImage = ImageLogo,
        /// <summary>
        /// mvptOverlay is TextLogo (0), just as mvptImage is ImageLogo (1).
        /// </summary>
        mvptOverlay = TextLogo
    }
}
