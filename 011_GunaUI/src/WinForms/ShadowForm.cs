using System;
using System.Drawing;
using System.Windows.Forms;

namespace Guna.UI.WinForms
{
    // A dark, half transparent borderless form that follows a form, offset down and right, as its drop shadow.
    public class ShadowForm : Form
    {
        private readonly Form form;

        public ShadowForm(Form form)
        {
            this.form = form;
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.Manual;
            ShowInTaskbar = false;
            BackColor = Color.Black;
            Opacity = 0.3;
            // An owned form always stays in front of its owner, so the shadow stays behind the form.
            form.Owner = this;
            form.LocationChanged += Follow;
            form.SizeChanged += Follow;
            form.VisibleChanged += (s, e) => { Follow(s, e); Visible = form.Visible; };
            form.FormClosed += (s, e) => Close();
        }

        private void Follow(object sender, EventArgs e)
        {
            Bounds = new Rectangle(form.Left + 5, form.Top + 5, form.Width, form.Height);
        }
    }
}
