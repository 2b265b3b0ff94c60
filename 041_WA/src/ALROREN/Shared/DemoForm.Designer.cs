using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;

namespace ALROREN.Shared {
    partial class DemoForm {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        private LabelControl lblEvaluationDays;
        private SimpleButton btnEvaluate;
        private SimpleButton btnPurchase;
        private SimpleButton btnTutorial;
        private LabelControl lblTitle;
        private LabelControl lblInfoText;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DemoForm));
            this.lblEvaluationDays = new DevExpress.XtraEditors.LabelControl();
            this.btnEvaluate = new DevExpress.XtraEditors.SimpleButton();
            this.btnPurchase = new DevExpress.XtraEditors.SimpleButton();
            this.btnTutorial = new DevExpress.XtraEditors.SimpleButton();
            this.lblTitle = new DevExpress.XtraEditors.LabelControl();
            this.lblInfoText = new DevExpress.XtraEditors.LabelControl();
            this.SuspendLayout();

            // 
            // lblEvaluationDays
            // 
            this.lblEvaluationDays.Appearance.ForeColor = Color.Red;
            this.lblEvaluationDays.Location = new Point(211, 129);
            this.lblEvaluationDays.Name = "lblEvaluationDays";
            this.lblEvaluationDays.Size = new Size(247, 13);
            this.lblEvaluationDays.TabIndex = 0;
            this.lblEvaluationDays.Text = "You are on day % of your 30 day evaluation period";

            // 
            // btnEvaluate
            // 
            this.btnEvaluate.Location = new Point(199, 161);
            this.btnEvaluate.Name = "btnEvaluate";
            this.btnEvaluate.Size = new Size(75, 23);
            this.btnEvaluate.TabIndex = 3;
            this.btnEvaluate.Text = "&Evaluate";
            this.btnEvaluate.Click += this.btnEvaluateClick;

            // 
            // btnPurchase
            // 
            this.btnPurchase.Location = new Point(297, 161);
            this.btnPurchase.Name = "btnPurchase";
            this.btnPurchase.Size = new Size(75, 23);
            this.btnPurchase.TabIndex = 4;
            this.btnPurchase.Text = "&Purchase";
            this.btnPurchase.Click += this.btnPurchaseClick;

            // 
            // btnTutorial
            // 
            this.btnTutorial.Location = new Point(395, 161);
            this.btnTutorial.Name = "btnTutorial";
            this.btnTutorial.Size = new Size(75, 23);
            this.btnTutorial.TabIndex = 5;
            this.btnTutorial.Text = "&Tutorial";
            this.btnTutorial.Click += this.btnTutorialClick;

            // 
            // lblTitle
            // 
            this.lblTitle.Appearance.Font = new Font("Tahoma", 18F, FontStyle.Regular, GraphicsUnit.Point, ((byte) (0)));
            this.lblTitle.Appearance.ForeColor = Color.Red;
            this.lblTitle.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            this.lblTitle.Location = new Point(240, 12);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new Size(188, 29);
            this.lblTitle.TabIndex = 1;
            this.lblTitle.Text = "Worship Assistant";

            // 
            // lblInfoText
            // 
            this.lblInfoText.Appearance.TextOptions.Trimming = Trimming.None;
            this.lblInfoText.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            this.lblInfoText.AutoSizeMode = LabelAutoSizeMode.None;
            this.lblInfoText.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.lblInfoText.Location = new Point(12, 47);
            this.lblInfoText.Name = "lblInfoText";
            this.lblInfoText.Padding = new Padding(3);
            this.lblInfoText.Size = new Size(644, 65);
            this.lblInfoText.TabIndex = 2;
            this.lblInfoText.Text = resources.GetString("lblInfoText.Text");

            // 
            // DemoForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(668, 197);
            this.Controls.Add(this.lblInfoText);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.btnTutorial);
            this.Controls.Add(this.btnPurchase);
            this.Controls.Add(this.btnEvaluate);
            this.Controls.Add(this.lblEvaluationDays);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DemoForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Worship Assistant";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

    }
}
