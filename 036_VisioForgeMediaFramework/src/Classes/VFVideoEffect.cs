namespace VisioForge.MediaFramework.Classes
{
    using System.Runtime.InteropServices;

    using VisioForge.MediaFramework.Interfaces;

    /// <summary>
    /// Frame callback of the video effects filter for its motion detector: the motion matrix and the
    /// similarity of the frame to the previous one.
    /// </summary>
    public delegate int MotionCBProc([In] System.IntPtr handle, [In] System.IntPtr pBuffer, int bufferLen, int similarity);

    /// <summary>
    /// The effect list of the video effects filter. An effect is added once, then changed by passing its
    /// settings again (matched by ID), removed by ID or cleared with the rest.
    /// </summary>
    public interface IVFEffects45
    {
        int add_effect(VFVideoEffectSimple effect);

        int remove_effect(int id);

        int clear_effects();

        VFVideoEffectSimple effect_settings { set; }

        int set_motion_detection(
            bool enabled,
            bool red,
            bool green,
            bool blue,
            bool greyscale,
            bool highlight,
            int highlightColor,
            int highlightThreshold,
            int matrixWidth,
            int matrixHeight,
            int frameInterval,
            bool dropFrames,
            int dropFramesThreshold,
            System.IntPtr appHandle);

        int set_chroma_key(bool enabled, int color, int contrastLow, int contrastHigh, [MarshalAs(UnmanagedType.LPWStr)] string imageFilename);

        int set_callbacks(
            [MarshalAs(UnmanagedType.FunctionPtr)] BufferCBProc frame24,
            [MarshalAs(UnmanagedType.FunctionPtr)] BufferCBProc frame32,
            [MarshalAs(UnmanagedType.FunctionPtr)] MotionCBProc motion);
    }

    /// <summary>
    /// One effect as the player keeps it (its settings are what the filter gets).
    /// </summary>
    public class VFVideoEffect
    {
        public VFVideoEffectSimple smp;
    }

    /// <summary>
    /// Settings of one video effect. Type is a <c>VFVideoEffectType</c> value; times are in
    /// milliseconds; colors are ARGB.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct VFVideoEffectSimple
    {
        public int ID;
        public int Type;
        public int StartTime;
        public int StopTime;
        public bool Enabled;
        public int AmountI;
        public double AmountD;
        public int MinI;
        public int MaxI;
        public double ScaleD;
        public int TurbulenceI;
        public int SizeI;
        public int SeamI;
        public int FactorI;
        public int InferenceI;
        public int StyleI;
        public byte DeintCAVTThreshold;
        public byte DeintTriangleWeight;
        public byte DenoiseAdaptiveThreshold;
        public byte DenoiseAdaptiveBlurMode;
        public VFDeinterlaceBlendSettings DeintBlend;
        public VFDenoiseCASTSettings DenoiseCAST;
        public VFGraphicalLogoSettings GraphicalLogo;
        public VFTextLogoSettings TextLogo;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct VFDeinterlaceBlendSettings
    {
        public byte BlendThresh1;
        public byte BlendThresh2;
        public double BlendConstants1;
        public double BlendConstants2;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct VFDenoiseCASTSettings
    {
        public byte TemporalDifferenceThreshold;
        public byte NumberOfMotionPixelsThreshold;
        public byte StrongEdgeThreshold;
        public byte BlockWidth;
        public byte BlockHeight;
        public byte EdgePixelWeight;
        public byte NonEdgePixelWeight;
        public byte GaussianThresholdY;
        public byte GaussianThresholdUV;
        public byte HistoryWeight;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct VFGraphicalLogoSettings
    {
        [MarshalAs(UnmanagedType.LPWStr)]
        public string Filename;
        public int HBmp;
        public uint X;
        public uint Y;
        public int ColorKey;
        public bool UseColorKey;
        public int TranspLevel;
        public int StretchMode;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct VFTextLogoSettings
    {
        [MarshalAs(UnmanagedType.LPWStr)]
        public string Text;
        public int X;
        public int Y;
        public int Align;
        public int DrawQuality;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string FontName;
        public int FontSize;
        public int FontColor;
        public bool FontBold;
        public bool FontItalic;
        public bool FontUnderline;
        public bool FontStrikeout;
        public bool TransparentBg;
        public int BGColor;
        public int Antialiasing;
        public bool Vertical;
        public bool RightToLeft;
        public int BorderMode;
        public int InnerBorderColor;
        public int InnerBorderSize;
        public int OuterBorderColor;
        public int OuterBorderSize;
        public bool BGShape;
        public int BGShapeType;
        public int BGShapeX;
        public int BGShapeY;
        public int BGShapeWidth;
        public int BGShapeHeight;
        public int BGShapeColor;
        public bool Gradient;
        public int GradientMode;
        public int GradientColor1;
        public int GradientColor2;
        public int RectWidth;
        public int RectHeight;
        public int RotationMode;
        public int FlipMode;
        public int Transp;
        public bool DateMode;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string DateMask;
    }
}
