using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Guna.UI.WinForms
{
    // A ProgressBar drawn as a rounded IdleColor track filled, up to Value, with a ProgressMinColor to ProgressMaxColor blend.
    [ToolboxBitmap(typeof(ProgressBar))]
    public class GunaProgressBar : ProgressBar
    {
        private Color idleColor = Color.Gainsboro;
        private Color progressMinColor = Color.FromArgb(100, 88, 255);
        private Color progressMaxColor = Color.FromArgb(151, 143, 255);
        private Color borderColor = Color.Black;
        private ColorStyle colorStyle = ColorStyle.Default;
        private int radius;

        public GunaProgressBar()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
        }

        public Color IdleColor
        {
            get { return idleColor; }
            set { idleColor = value; Invalidate(); }
        }

        public Color ProgressMinColor
        {
            get { return progressMinColor; }
            set { progressMinColor = value; Invalidate(); }
        }

        public Color ProgressMaxColor
        {
            get { return progressMaxColor; }
            set { progressMaxColor = value; Invalidate(); }
        }

        public Color BorderColor
        {
            get { return borderColor; }
            set { borderColor = value; Invalidate(); }
        }

        public ColorStyle ColorStyle
        {
            get { return colorStyle; }
            set { colorStyle = value; Invalidate(); }
        }

        public int Radius
        {
            get { return radius; }
            set { radius = value; Invalidate(); }
        }

        public new int Value
        {
            get { return base.Value; }
            set { base.Value = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics graphics = e.Graphics;
            graphics.SmoothingMode = SmoothingMode.AntiAlias;
            Rectangle bounds = new Rectangle(0, 0, Width - 1, Height - 1);
            using (var brush = new SolidBrush(idleColor))
                Fill(graphics, brush, bounds);

            int range = Maximum - Minimum;
            int width = range > 0 ? (int)((long)bounds.Width * (base.Value - Minimum) / range) : 0;
            if (width > 0)
            {
                Rectangle done = new Rectangle(0, 0, width, bounds.Height);
                using (var brush = new LinearGradientBrush(new Rectangle(0, 0, bounds.Width + 1, bounds.Height + 1), progressMinColor, progressMaxColor, LinearGradientMode.Horizontal))
                    Fill(graphics, brush, done);
            }
        }

        private void Fill(Graphics graphics, Brush brush, Rectangle rect)
        {
            if (radius > 0 && rect.Width > radius * 2)
                using (GraphicsPath path = Lib.GraphicsHelper.RoundRect(rect, radius * 2))
                    graphics.FillPath(brush, path);
            else
                graphics.FillRectangle(brush, rect);
        }
    }
}
