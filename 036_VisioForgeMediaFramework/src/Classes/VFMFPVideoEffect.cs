namespace VisioForge.MediaFramework.Classes
{
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Drawing.Text;

    using VisioForge.Shared.MFP;
    using VisioForge.Types;

    /// <summary>
    /// One in-place video effect of the slave engine, kept by ID: its type, time span (ms, 0 and 0:
    /// always), generic values (a start and a stop value each) and the settings of the effect kinds
    /// that need more (logos, deinterlace, denoise, pan, zoom).
    /// </summary>
    public partial class VFMFPVideoEffect
    {
        public int ID;

        public VFVideoEffectType Type;

        public bool Enabled;

        public long StartTime;

        public long StopTime;

        public int ValueI1;

        public int ValueI1Stop;

        public int ValueI2;

        public int ValueI2Stop;

        public double ValueD1;

        public double ValueD1Stop;

        public bool Value3B;

        public VFDeinterlaceBlendSettings DeintBlend;

        public VFDenoiseCASTSettings DenoiseCAST;

        public VFPan Pan;

        public VFZoom Zoom;

        public ImageLogoSettings ImageLogo = new ImageLogoSettings();

        public TextLogoSettings TextLogo = new TextLogoSettings();

        /// <summary>
        /// An image logo: from a file, or a bitmap copied to unmanaged memory (the caller's).
        /// </summary>
        public class ImageLogoSettings
        {
            public int X;

            public int Y;

            public string Filename;

            public VFVideoEffectStretchMode StretchMode;

            public IntPtr Bitmap;

            public int BitmapWidth;

            public int BitmapHeight;

            /// <summary>
            /// Bytes a pixel of <see cref="Bitmap"/> (3 or 4).
            /// </summary>
            public int BitmapDepth;

            public int TranspLevel;

            public bool UseColorKey;

            public Color ColorKey;

            /// <summary>
            /// The logo changed and is to be drawn anew.
            /// </summary>
            public bool Update;
        }

        /// <summary>
        /// A text logo with its font, colours, background shape, border, gradient and date mode.
        /// </summary>
        public class TextLogoSettings
        {
            public string Text;

            public int X;

            public int Y;

            public Font Font;

            public Color FontColor;

            public StringFormat StringFormat;

            public InterpolationMode DrawQuality;

            public TextRenderingHint Antialiasing;

            public bool TransparentBg;

            public Color BGColor;

            public int RectWidth;

            public int RectHeight;

            public VFTextRotationMode RotationMode;

            public VFTextFlipMode FlipMode;

            public int Transp;

            public bool Gradient;

            public VFTextGradientMode GradientMode;

            public Color GradientColor1;

            public Color GradientColor2;

            public VFTextEffectMode BorderMode;

            public Color InnerBorderColor;

            public int InnerBorderSize;

            public Color OuterBorderColor;

            public int OuterBorderSize;

            public bool BGShape;

            public VFTextShapeType BGShapeType;

            public int BGShapeX;

            public int BGShapeY;

            public int BGShapeWidth;

            public int BGShapeHeight;

            public Color BGShapeColor;

            /// <summary>
            /// Shows the date and time in <see cref="DateMask"/> instead of the text.
            /// </summary>
            public bool DateMode;

            public string DateMask;

            public bool Update;
        }
    }
}
