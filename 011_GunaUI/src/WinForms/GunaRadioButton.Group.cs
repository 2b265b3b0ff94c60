using System.Windows.Forms;

namespace Guna.UI.WinForms
{
    public partial class GunaRadioButton
    {
        // Radio buttons that share a parent form one group: checking one unchecks the others that are checked.
        private void UncheckOthers()
        {
            if (Parent == null)
                return;
            foreach (Control control in Parent.Controls)
            {
                if (control != this && control is GunaRadioButton other && other.Checked)
                    other.Checked = false;
            }
        }
    }
}
