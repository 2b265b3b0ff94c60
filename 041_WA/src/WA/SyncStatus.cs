/*
 * A read-only status dialog whose public memo box is filled by the caller; focus starts on Close,
 * which closes the form.
 */
using DevExpress.XtraEditors;

using ALROREN.Shared;

namespace WA
{
    public partial class SyncStatus : XtraForm
    {
        public SyncStatus()
        {
            InitializeComponent();
            ActiveControl = btnClose;
        }

        private void btnClose_Click(object sender, System.EventArgs e)
        {
            Close();
        }
    }
}
