using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Guna.UI.WinForms
{
    // Draws a menu in its own BackColor, with selected items in the Selection colours.
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class GunaToolStripProfessionalRenderer : ToolStripProfessionalRenderer
    {
        public GunaToolStripProfessionalRenderer(ToolStrip toolStrip)
        {
        }

        public Color ArrowColor { get; set; } = Color.Black;

        public Color BorderColor { get; set; } = Color.Gainsboro;

        public new ProfessionalColorTable ColorTable { get; set; }

        public Color SelectionArrowColor { get; set; } = Color.White;

        public Color SelectionBackColor { get; set; } = Color.FromArgb(100, 88, 255);

        public Color SelectionForeColor { get; set; } = Color.White;

        public Color SeparatorColor { get; set; } = Color.Gainsboro;

        public DrawingTextRenderingHint TextRenderingHint { get; set; } = DrawingTextRenderingHint.SystemDefault;

        protected override void OnRenderToolStripBackground(ToolStripRenderEventArgs e)
        {
            using (var brush = new SolidBrush(e.ToolStrip.BackColor))
                e.Graphics.FillRectangle(brush, e.AffectedBounds);
        }

        protected override void OnRenderImageMargin(ToolStripRenderEventArgs e)
        {
        }

        protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
        {
            using (var pen = new Pen(BorderColor))
                e.Graphics.DrawRectangle(pen, 0, 0, e.ToolStrip.Width - 1, e.ToolStrip.Height - 1);
        }

        protected override void OnRenderMenuItemBackground(ToolStripItemRenderEventArgs e)
        {
            if (e.Item.Selected && e.Item.Enabled)
                using (var brush = new SolidBrush(SelectionBackColor))
                    e.Graphics.FillRectangle(brush, 2, 0, e.Item.Width - 4, e.Item.Height);
        }

        protected override void OnRenderItemText(ToolStripItemTextRenderEventArgs e)
        {
            GraphicsHelper.SetTextRenderingHint(e.Graphics, TextRenderingHint);
            if (e.Item.Selected)
                e.TextColor = SelectionForeColor;
            base.OnRenderItemText(e);
        }

        protected override void OnRenderArrow(ToolStripArrowRenderEventArgs e)
        {
            e.ArrowColor = e.Item != null && e.Item.Selected ? SelectionArrowColor : ArrowColor;
            base.OnRenderArrow(e);
        }

        protected override void OnRenderSeparator(ToolStripSeparatorRenderEventArgs e)
        {
            int y = e.Item.Height / 2;
            using (var pen = new Pen(SeparatorColor))
                e.Graphics.DrawLine(pen, 4, y, e.Item.Width - 4, y);
        }
    }
}
