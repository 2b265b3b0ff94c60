namespace ALROREN.Shared
{
	partial class EmailForm
	{
		private System.ComponentModel.IContainer components;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			DevExpress.XtraSpellChecker.OptionsSpelling optionsSpelling1 = new DevExpress.XtraSpellChecker.OptionsSpelling();
			DevExpress.XtraSpellChecker.OptionsSpelling optionsSpelling2 = new DevExpress.XtraSpellChecker.OptionsSpelling();
			this.meBody = new DevExpress.XtraEditors.MemoEdit();
			this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
			this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
			this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
			this.teSubject = new DevExpress.XtraEditors.TextEdit();
			this.beRecipients = new DevExpress.XtraEditors.ButtonEdit();
			this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
			this.btnHelp = new DevExpress.XtraEditors.SimpleButton();
			this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
			this.btnSend = new DevExpress.XtraEditors.SimpleButton();
			this.btnAttach = new DevExpress.XtraEditors.SimpleButton();
			this.btnSpelling = new DevExpress.XtraEditors.SimpleButton();
			this.spellChecker = new DevExpress.XtraSpellChecker.SpellChecker();
			((System.ComponentModel.ISupportInitialize)(this.meBody.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
			this.panelControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.teSubject.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.beRecipients.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
			this.panelControl2.SuspendLayout();
			this.SuspendLayout();
			// 
			// meBody
			// 
			this.meBody.Dock = System.Windows.Forms.DockStyle.Fill;
			this.meBody.Location = new System.Drawing.Point(0, 64);
			this.meBody.Name = "meBody";
			this.spellChecker.SetShowSpellCheckMenu(this.meBody, true);
			this.meBody.Size = new System.Drawing.Size(669, 328);
			this.spellChecker.SetSpellCheckerOptions(this.meBody, optionsSpelling1);
			this.meBody.TabIndex = 1;
			// 
			// panelControl1
			// 
			this.panelControl1.Controls.Add(this.labelControl2);
			this.panelControl1.Controls.Add(this.labelControl1);
			this.panelControl1.Controls.Add(this.teSubject);
			this.panelControl1.Controls.Add(this.beRecipients);
			this.panelControl1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelControl1.Location = new System.Drawing.Point(0, 0);
			this.panelControl1.Name = "panelControl1";
			this.panelControl1.Size = new System.Drawing.Size(669, 64);
			this.panelControl1.TabIndex = 0;
			this.panelControl1.Text = "panelControl1";
			// 
			// labelControl2
			// 
			this.labelControl2.Location = new System.Drawing.Point(17, 41);
			this.labelControl2.Name = "labelControl2";
			this.labelControl2.Size = new System.Drawing.Size(36, 13);
			this.labelControl2.TabIndex = 2;
			this.labelControl2.Text = "Subject";
			// 
			// labelControl1
			// 
			this.labelControl1.Location = new System.Drawing.Point(17, 15);
			this.labelControl1.Name = "labelControl1";
			this.labelControl1.Size = new System.Drawing.Size(49, 13);
			this.labelControl1.TabIndex = 0;
			this.labelControl1.Text = "Recipients";
			// 
			// teSubject
			// 
			this.teSubject.Location = new System.Drawing.Point(90, 38);
			this.teSubject.Name = "teSubject";
			this.spellChecker.SetShowSpellCheckMenu(this.teSubject, true);
			this.teSubject.Size = new System.Drawing.Size(555, 20);
			this.spellChecker.SetSpellCheckerOptions(this.teSubject, optionsSpelling2);
			this.teSubject.TabIndex = 3;
			// 
			// beRecipients
			// 
			this.beRecipients.Location = new System.Drawing.Point(90, 12);
			this.beRecipients.Name = "beRecipients";
			this.beRecipients.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton()});
			this.beRecipients.Properties.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.beRecipientsPropertiesButtonClick);
			this.beRecipients.Size = new System.Drawing.Size(555, 20);
			this.beRecipients.TabIndex = 1;
			// 
			// panelControl2
			// 
			this.panelControl2.Controls.Add(this.btnHelp);
			this.panelControl2.Controls.Add(this.btnCancel);
			this.panelControl2.Controls.Add(this.btnSend);
			this.panelControl2.Controls.Add(this.btnAttach);
			this.panelControl2.Controls.Add(this.btnSpelling);
			this.panelControl2.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelControl2.Location = new System.Drawing.Point(0, 392);
			this.panelControl2.Name = "panelControl2";
			this.panelControl2.Size = new System.Drawing.Size(669, 51);
			this.panelControl2.TabIndex = 2;
			this.panelControl2.Text = "panelControl2";
			// 
			// btnHelp
			// 
			this.btnHelp.Location = new System.Drawing.Point(479, 14);
			this.btnHelp.Name = "btnHelp";
			this.btnHelp.Size = new System.Drawing.Size(75, 25);
			this.btnHelp.TabIndex = 4;
			this.btnHelp.Text = "Help";
			this.btnHelp.Click += new System.EventHandler(this.btnHelpClick);
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(388, 14);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 25);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancelClick);
			// 
			// btnSend
			// 
			this.btnSend.Location = new System.Drawing.Point(297, 14);
			this.btnSend.Name = "btnSend";
			this.btnSend.Size = new System.Drawing.Size(75, 25);
			this.btnSend.TabIndex = 2;
			this.btnSend.Text = "Send";
			this.btnSend.Click += new System.EventHandler(this.btnSendClick);
			// 
			// btnAttach
			// 
			this.btnAttach.Location = new System.Drawing.Point(206, 14);
			this.btnAttach.Name = "btnAttach";
			this.btnAttach.Size = new System.Drawing.Size(75, 25);
			this.btnAttach.TabIndex = 1;
			this.btnAttach.Text = "Attach";
			this.btnAttach.Click += new System.EventHandler(this.btnAttachClick);
			// 
			// btnSpelling
			// 
			this.btnSpelling.Location = new System.Drawing.Point(115, 14);
			this.btnSpelling.Name = "btnSpelling";
			this.btnSpelling.Size = new System.Drawing.Size(75, 25);
			this.btnSpelling.TabIndex = 0;
			this.btnSpelling.Text = "Spelling";
			this.btnSpelling.Click += new System.EventHandler(this.btnSpellingClick);
			// 
			// spellChecker
			// 
			this.spellChecker.Culture = new System.Globalization.CultureInfo("en-US");
			// 
			// EmailForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(669, 443);
			this.Controls.Add(this.meBody);
			this.Controls.Add(this.panelControl2);
			this.Controls.Add(this.panelControl1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "EmailForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Email";
			((System.ComponentModel.ISupportInitialize)(this.meBody.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
			this.panelControl1.ResumeLayout(false);
			this.panelControl1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.teSubject.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.beRecipients.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
			this.panelControl2.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		private DevExpress.XtraEditors.MemoEdit meBody;
		private DevExpress.XtraEditors.PanelControl panelControl1;
		private DevExpress.XtraEditors.PanelControl panelControl2;
		private DevExpress.XtraEditors.LabelControl labelControl2;
		private DevExpress.XtraEditors.LabelControl labelControl1;
		private DevExpress.XtraEditors.TextEdit teSubject;
		private DevExpress.XtraEditors.ButtonEdit beRecipients;
		private DevExpress.XtraEditors.SimpleButton btnHelp;
		private DevExpress.XtraEditors.SimpleButton btnCancel;
		private DevExpress.XtraEditors.SimpleButton btnSend;
		private DevExpress.XtraEditors.SimpleButton btnAttach;
		private DevExpress.XtraEditors.SimpleButton btnSpelling;
		private DevExpress.XtraSpellChecker.SpellChecker spellChecker;
	}
}
