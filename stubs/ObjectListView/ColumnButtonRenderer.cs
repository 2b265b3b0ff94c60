// Stand-in for ObjectListView's ColumnButtonRenderer: a cell renderer component that draws a
// cell's text as a push button, with padding around the text.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BrightIdeasSoftware
{
    public class ColumnButtonRenderer : Component
    {
        public Size? ButtonPadding { get; set; }

        /// <summary>Draws text as a button inside bounds, shrunk by ButtonPadding.</summary>
        public void Render(Graphics g, Rectangle bounds, string text, Font font)
        {
            var pad = ButtonPadding ?? Size.Empty;
            var r = Rectangle.Inflate(bounds, -pad.Width / 2, -pad.Height / 2);
            ButtonRenderer.DrawButton(g, r, text, font, false, System.Windows.Forms.VisualStyles.PushButtonState.Normal);
        }
    }
}
