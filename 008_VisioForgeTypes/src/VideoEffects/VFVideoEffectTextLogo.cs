using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

namespace VisioForge.Types.VideoEffects
{
    /// <summary>
    /// Video text logo effect: a text (or the date, time or time stamp after its mask) drawn over the video.
    /// </summary>
    public class VFVideoEffectTextLogo : IVFVideoEffectTextLogo
    {
        public VFVideoEffectTextLogo(bool enabled, string name, int left, int top)
        {
            Enabled = enabled;
            Name = name;
            Stream = VFVideoStreamType.Video; // the frames the capture core applies its effects to
            Left = left;
            Top = top;
        }

        public long StartTime { get; set; }

        public long StopTime { get; set; }

        public string Name { get; set; }

        public bool Enabled { get; set; }

        public VFVideoStreamType Stream { get; set; }

        public int Left { get; set; }

        public int Top { get; set; }

        public bool BackgroundTransparent { get; set; }

        public Font Font { get; set; }

        public Color FontColor { get; set; }

        public Color BackgroundColor { get; set; }

        public StringFormat StringFormat { get; set; }

        public InterpolationMode DrawQuality { get; set; }

        public TextRenderingHint Antialiasing { get; set; }

        public int RectWidth { get; set; }

        public int RectHeight { get; set; }

        public VFTextRotationMode RotationMode { get; set; }

        public VFTextFlipMode FlipMode { get; set; }

        public int TransparencyLevel { get; set; }

        public bool GradientEnabled { get; set; }

        public VFTextGradientMode GradientMode { get; set; }

        public Color GradientColor1 { get; set; }

        public Color GradientColor2 { get; set; }

        public VFTextEffectMode BorderMode { get; set; }

        public Color BorderInnerColor { get; set; }

        public Color BorderOuterColor { get; set; }

        public int BorderInnerSize { get; set; }

        public int BorderOuterSize { get; set; }

        public bool Shape { get; set; }

        public VFTextShapeType ShapeType { get; set; }

        public int ShapeLeft { get; set; }

        public int ShapeTop { get; set; }

        public int ShapeWidth { get; set; }

        public int ShapeHeight { get; set; }

        public Color ShapeColor { get; set; }

        public string Text { get; set; }

        public TextLogoMode Mode { get; set; }

        public string DateTimeMask { get; set; }

        public string TimeStampMask { get; set; }

        /// <summary>
        /// Set by <see cref="Update"/>; the renderer that draws the text into its cached layer clears it.
        /// </summary>
        public bool NeedUpdate { get; set; }

        public VFVideoEffectType GetEffectType()
        {
            return VFVideoEffectType.TextLogo;
        }

        public void Update()
        {
            NeedUpdate = true;
        }
    }
}
