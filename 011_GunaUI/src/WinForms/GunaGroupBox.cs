using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Guna.UI.WinForms
{
    // A GroupBox drawn as a rounded block of BaseColor with its caption at TextLocation above a LineColor rule.
    [ToolboxBitmap(typeof(GroupBox))]
    public class GunaGroupBox : GroupBox
    {
        private Color baseColor = Color.White;
        private Color borderColor = Color.Gainsboro;
        private Color lineColor = Color.Gainsboro;
        private int radius;
        private Point textLocation = new Point(10, 8);

        public GunaGroupBox()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
        }

        public Color BaseColor
        {
            get { return baseColor; }
            set { baseColor = value; Invalidate(); }
        }

        public Color BorderColor
        {
            get { return borderColor; }
            set { borderColor = value; Invalidate(); }
        }

        public Color LineColor
        {
            get { return lineColor; }
            set { lineColor = value; Invalidate(); }
        }

        public int Radius
        {
            get { return radius; }
            set { radius = value; Invalidate(); }
        }

        public Point TextLocation
        {
            get { return textLocation; }
            set { textLocation = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics graphics = e.Graphics;
            graphics.SmoothingMode = SmoothingMode.AntiAlias;
            Rectangle bounds = new Rectangle(0, 0, Width - 1, Height - 1);
            using (GraphicsPath path = radius > 0 ? Lib.GraphicsHelper.RoundRect(bounds, radius * 2) : new GraphicsPath())
            {
                if (radius <= 0)
                    path.AddRectangle(bounds);
                using (var brush = new SolidBrush(baseColor))
                    graphics.FillPath(brush, path);
                using (var pen = new Pen(borderColor))
                    graphics.DrawPath(pen, path);
            }

            // The rule sits under the caption, as far below it as the caption is below the top.
            Size textSize = TextRenderer.MeasureText(graphics, Text, Font);
            int lineY = textLocation.Y * 2 + textSize.Height;
            using (var pen = new Pen(lineColor))
                graphics.DrawLine(pen, 1, lineY, Width - 2, lineY);
            TextRenderer.DrawText(graphics, Text, Font, textLocation, ForeColor);
        }
    }
}
