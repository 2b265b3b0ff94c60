using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Guna.UI.WinForms
{
    // A Panel whose area is a rounded block of BaseColor.
    [ToolboxBitmap(typeof(Panel))]
    public class GunaElipsePanel : Panel
    {
        private Color baseColor = Color.White;
        private int radius = 10;

        public GunaElipsePanel()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
        }

        public Color BaseColor
        {
            get { return baseColor; }
            set { baseColor = value; Invalidate(); }
        }

        public int Radius
        {
            get { return radius; }
            set { radius = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            using (GraphicsPath path = Lib.GraphicsHelper.RoundRect(new Rectangle(0, 0, Width - 1, Height - 1), radius * 2))
            using (var brush = new SolidBrush(baseColor))
                e.Graphics.FillPath(brush, path);
            base.OnPaint(e);
        }
    }
}
