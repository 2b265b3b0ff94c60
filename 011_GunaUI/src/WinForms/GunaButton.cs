using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Guna.UI.WinForms
{
    // A Button painted as a rounded block of BaseColor with its image at the left; hover and press change the colours.
    [ToolboxBitmap(typeof(Button))]
    public class GunaButton : Button
    {
        private bool hover;
        private bool pressed;
        private Color baseColor = Color.FromArgb(100, 88, 255);
        private Color onHoverBaseColor = Color.FromArgb(151, 143, 255);
        private Color onPressedColor = Color.Black;
        private Color onHoverForeColor = Color.White;
        private Image onHoverImage;
        private Size imageSize = new Size(20, 20);
        private int radius;

        public GunaButton()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
            ForeColor = Color.White;
        }

        public float AnimationHoverSpeed { get; set; } = 0.07f;

        public float AnimationSpeed { get; set; } = 0.03f;

        public Color BorderColor { get; set; } = Color.Black;

        public Color OnHoverBorderColor { get; set; } = Color.Black;

        public Color FocusedColor { get; set; }

        public Color BaseColor
        {
            get { return baseColor; }
            set { baseColor = value; Invalidate(); }
        }

        public Color OnHoverBaseColor
        {
            get { return onHoverBaseColor; }
            set { onHoverBaseColor = value; Invalidate(); }
        }

        public Color OnPressedColor
        {
            get { return onPressedColor; }
            set { onPressedColor = value; Invalidate(); }
        }

        public Color OnHoverForeColor
        {
            get { return onHoverForeColor; }
            set { onHoverForeColor = value; Invalidate(); }
        }

        public Image OnHoverImage
        {
            get { return onHoverImage; }
            set { onHoverImage = value; Invalidate(); }
        }

        public Size ImageSize
        {
            get { return imageSize; }
            set { imageSize = value; Invalidate(); }
        }

        [DefaultValue(0)]
        public int Radius
        {
            get { return radius; }
            set { radius = value; Invalidate(); }
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            hover = true;
            Invalidate();
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            hover = false;
            pressed = false;
            Invalidate();
            base.OnMouseLeave(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            pressed = true;
            Invalidate();
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            pressed = false;
            Invalidate();
            base.OnMouseUp(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics graphics = e.Graphics;
            graphics.SmoothingMode = SmoothingMode.AntiAlias;
            Color fill = pressed ? onPressedColor : (hover ? onHoverBaseColor : baseColor);
            Rectangle bounds = new Rectangle(0, 0, Width - 1, Height - 1);
            using (GraphicsPath path = radius > 0 ? Lib.GraphicsHelper.RoundRect(bounds, radius * 2) : new GraphicsPath())
            {
                if (radius <= 0)
                    path.AddRectangle(bounds);
                using (var brush = new SolidBrush(fill))
                    graphics.FillPath(brush, path);
                if (!Enabled)
                    using (var brush = new SolidBrush(GraphicsHelper.DisabledColor))
                        graphics.FillPath(brush, path);
            }

            Image image = hover && onHoverImage != null ? onHoverImage : Image;
            int textLeft = 0;
            if (image != null)
            {
                Rectangle imageBounds = new Rectangle(9, (Height - imageSize.Height) / 2, imageSize.Width, imageSize.Height);
                graphics.DrawImage(image, imageBounds);
                textLeft = imageBounds.Right + 6;
            }

            TextFormatFlags flags = TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | (image != null ? TextFormatFlags.Left : TextFormatFlags.HorizontalCenter);
            Color fore = Enabled ? (hover ? onHoverForeColor : ForeColor) : GraphicsHelper.DisabledColor;
            TextRenderer.DrawText(graphics, Text, Font, new Rectangle(textLeft, 0, Width - textLeft, Height), fore, flags);
        }
    }
}
