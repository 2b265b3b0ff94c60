// Stand-in for JCS.ToggleSwitch: an on/off switch control drawn by itself; a click flips it.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace JCS
{
    public class ToggleSwitch : Control
    {
        public enum ToggleSwitchStyle { Metro, Android, IOS5, BrushedMetal, OSX, Carbon, Iphone, Fancy, Modern, PlainAndSimpel }

        public delegate void CheckedChangedDelegate(object sender, EventArgs e);
        public event CheckedChangedDelegate CheckedChanged;

        private bool _checked;

        public ToggleSwitch()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            Size = new Size(50, 19);
        }

        public ToggleSwitchStyle Style { get; set; } = ToggleSwitchStyle.Metro;
        public Font OnFont { get; set; }
        public Font OffFont { get; set; }

        public bool Checked
        {
            get { return _checked; }
            set
            {
                if (_checked == value) return;
                _checked = value;
                Invalidate();
                CheckedChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        protected override void OnClick(EventArgs e)
        {
            Checked = !Checked;
            base.OnClick(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            var g = e.Graphics;
            var r = new Rectangle(0, 0, Width - 1, Height - 1);
            using (var back = new SolidBrush(_checked ? Color.FromArgb(70, 160, 70) : Color.FromArgb(90, 90, 90)))
                g.FillRectangle(back, r);
            int knob = Math.Max(4, Height - 4);
            int x = _checked ? Width - knob - 2 : 2;
            g.FillRectangle(Brushes.WhiteSmoke, x, 2, knob, knob);
            var f = (_checked ? OnFont : OffFont) ?? Font;
            TextRenderer.DrawText(g, _checked ? "ON" : "OFF", f,
                _checked ? new Rectangle(0, 0, Width - knob - 2, Height) : new Rectangle(knob + 2, 0, Width - knob - 2, Height),
                Color.White, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            g.DrawRectangle(Pens.Gray, r);
        }
    }
}
