using System;
using System.Drawing;
using System.Windows.Forms;

namespace Guna.UI.WinForms
{
    // A TextBox that takes BaseColor as its back colour, and the Focused colours while it has focus.
    [ToolboxBitmap(typeof(TextBox))]
    public class GunaTextBox : TextBox
    {
        private Color baseColor = Color.White;
        private Color foreColor;

        public GunaTextBox()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            BorderStyle = BorderStyle.FixedSingle;
        }

        public Color BaseColor
        {
            get { return baseColor; }
            set { baseColor = value; if (!Focused) BackColor = value; }
        }

        public Color BorderColor { get; set; } = Color.Silver;

        public Color FocusedBaseColor { get; set; } = Color.White;

        public Color FocusedBorderColor { get; set; } = Color.FromArgb(100, 88, 255);

        public Color FocusedForeColor { get; set; } = SystemColors.ControlText;

        public int Radius { get; set; }

        protected override void OnEnter(EventArgs e)
        {
            foreColor = ForeColor;
            BackColor = FocusedBaseColor;
            ForeColor = FocusedForeColor;
            base.OnEnter(e);
        }

        protected override void OnLeave(EventArgs e)
        {
            BackColor = baseColor;
            ForeColor = foreColor;
            base.OnLeave(e);
        }
    }
}
