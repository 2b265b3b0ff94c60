/*
 * Shows a modal evaluation dialog telling the user which day of the 30-day trial they are on; the
 * private constructor means ShowDemoForm is the only way to open it. Evaluate closes the dialog,
 * while Purchase and Tutorial open topics in WA.chm and leave it open.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace ALROREN.Shared {
    public partial class DemoForm : XtraForm {
        private DemoForm() {
            InitializeComponent();
            DevExHelper.CheckDialogFormProperties(this);
            lblTitle.Text = "Worship Assistant";
            lblInfoText.Text = lblInfoText.Text.Replace("Worship Assistant", "Worship Assistant");
            // The +1 makes an EvaluationDays value of 0 display as "day 1", 1 as "day 2", and so
            // on.
            lblEvaluationDays.Text = string.Format("You are on day {0} of your 30 day evaluation period", Registration.EvaluationDays + 1);
        }

        protected override void OnLoad(EventArgs e) {
            base.OnLoad(e);
            Text = "Worship Assistant";
        }

        private void btnEvaluateClick(object sender, EventArgs e) {
            Close();
        }

        private void btnPurchaseClick(object sender, EventArgs e) {
            Help.ShowHelp(this, "WA.chm", HelpNavigator.TopicId, "5");
        }

        private void btnTutorialClick(object sender, EventArgs e) {
            Help.ShowHelp(this, "WA.chm", HelpNavigator.TopicId, "50");
        }

        public static void ShowDemoForm() {
            var demo = new DemoForm();
            demo.ShowDialog();
        }
    }
}
