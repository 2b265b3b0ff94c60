using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

namespace VisioForge.Types.VideoEffects
{
    /// <summary>
    /// Video text logo effect interface
    /// </summary>
    public interface IVFVideoEffectTextLogo : IVFVideoEffect
    {
        /// <summary>
        /// Left position coordinate
        /// </summary>
        int Left  { get; set; }

        /// <summary>
        /// Top position coordinate
        /// </summary>
        int Top  { get; set; }

        /// <summary>
        /// Background transparency
        /// </summary>
        bool BackgroundTransparent { get; set; }

        /// <summary>
        /// Img font
        /// </summary>
        Font Font { get; set; }

        /// <summary>
        /// Font color
        /// </summary>
        Color FontColor { get; set; }

        /// <summary>
        /// Background color
        /// </summary>
        Color BackgroundColor { get; set; }

        /// <summary>
        ///  String formatting. Read GDI+ documentation
        /// </summary>
        StringFormat StringFormat { get; set; }

        /// <summary>
        /// Draw quality – read GDI+ documentation
        /// </summary>
        InterpolationMode DrawQuality { get; set; }

        /// <summary>
        /// Text antialiasing – read GDI+ documentation
        /// </summary>
        TextRenderingHint Antialiasing { get; set; }

        /// <summary>
        /// Text overlay rectangle width
        /// </summary>
        int RectWidth { get; set; }

        /// <summary>
        /// Text overlay rectangle height
        /// </summary>
        int RectHeight { get; set; }

        /// <summary>
        /// Text rotation mode
        /// </summary>
        VFTextRotationMode RotationMode { get; set; }

        /// <summary>
        /// Text flip mode
        /// </summary>
        VFTextFlipMode FlipMode { get; set; }

        /// <summary>
        /// Transparency level (0-255)
        /// </summary>
        int TransparencyLevel { get; set; }

        /// <summary>
        /// Gradient enabled
        /// </summary>
        bool GradientEnabled { get; set; }

        /// <summary>
        /// Gradient mode
        /// </summary>
        VFTextGradientMode GradientMode { get; set; }

        /// <summary>
        /// Gradient color 1
        /// </summary>
        Color GradientColor1 { get; set; }

        /// <summary>
        /// Gradient color 2
        /// </summary>
        Color GradientColor2 { get; set; }

        /// <summary>
        /// Border effect mode
        /// </summary>
        VFTextEffectMode BorderMode { get; set; }

        /// <summary>
        /// Border inner color
        /// </summary>
        Color BorderInnerColor { get; set; }

        /// <summary>
        /// Border outer color
        /// </summary>
        Color BorderOuterColor { get; set; }

        /// <summary>
        /// Border inner thickness
        /// </summary>
        int BorderInnerSize { get; set; }

        /// <summary>
        /// Border outer thickness
        /// </summary>
        int BorderOuterSize { get; set; }

        /// <summary>
        /// Shape enabled
        /// </summary>
        bool Shape { get; set; }

        /// <summary>
        /// Shape type
        /// </summary>
        VFTextShapeType ShapeType { get; set; }

        /// <summary>
        /// Shape left position
        /// </summary>
        int ShapeLeft { get; set; }

        /// <summary>
        /// Shape top position
        /// </summary>
        int ShapeTop { get; set; }

        /// <summary>
        /// Shape with
        /// </summary>
        int ShapeWidth { get; set; }

        /// <summary>
        /// Shape height
        /// </summary>
        int ShapeHeight { get; set; }

        /// <summary>
        /// Shape color
        /// </summary>
        Color ShapeColor { get; set; }

        /// <summary>
        /// Text to display if TXTMode = TxtmText
        /// </summary>
        string Text { get; set; }

        /// <summary>
        /// Mode for text display
        /// </summary>
        TextLogoMode Mode { get; set; }

        /// <summary>
        /// Date time mask - read DateTime help how to format it. Used if TXTMode = TxtmDateTime
        /// </summary>
        string DateTimeMask { get; set; }

        /// <summary>
        /// TimeStamp mask
        /// </summary>
        string TimeStampMask { get; set; }

        /// <summary>
        /// Update effect (after text changing, e.g.)
        /// </summary>
        void Update();
    }
}
