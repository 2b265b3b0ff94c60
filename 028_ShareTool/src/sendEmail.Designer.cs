namespace ShareTool
{
    [Microsoft.VisualBasic.CompilerServices.DesignerGenerated]
    public partial class sendEmail
    {
        private System.ComponentModel.IContainer components;

        internal Guna.UI.WinForms.GunaLabel lblTo;
        internal Guna.UI.WinForms.GunaTextBox txtTo;
        internal Guna.UI.WinForms.GunaLabel lblSubject;
        internal Guna.UI.WinForms.GunaTextBox txtSubject;
        internal Guna.UI.WinForms.GunaLabel lblMessage;
        internal Guna.UI.WinForms.GunaTextBox txtMessage;
        internal Guna.UI.WinForms.GunaButton btnSend;
        internal Guna.UI.WinForms.GunaButton btnCancel;

        [System.Diagnostics.DebuggerNonUserCode]
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && components != null)
                {
                    components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        [System.Diagnostics.DebuggerStepThrough]
        private void InitializeComponent()
        {
            this.lblTo = new Guna.UI.WinForms.GunaLabel();
            this.txtTo = new Guna.UI.WinForms.GunaTextBox();
            this.lblSubject = new Guna.UI.WinForms.GunaLabel();
            this.txtSubject = new Guna.UI.WinForms.GunaTextBox();
            this.lblMessage = new Guna.UI.WinForms.GunaLabel();
            this.txtMessage = new Guna.UI.WinForms.GunaTextBox();
            this.btnSend = new Guna.UI.WinForms.GunaButton();
            this.btnCancel = new Guna.UI.WinForms.GunaButton();
            this.SuspendLayout();
            //
            // lblTo
            //
            this.lblTo.AutoSize = true;
            this.lblTo.Font = new System.Drawing.Font("Segoe UI", 9f);
            this.lblTo.ForeColor = System.Drawing.Color.White;
            this.lblTo.Location = new System.Drawing.Point(12, 19);
            this.lblTo.Name = "lblTo";
            this.lblTo.Text = "To:";
            //
            // txtTo
            //
            this.txtTo.BaseColor = System.Drawing.Color.White;
            this.txtTo.Font = new System.Drawing.Font("Segoe UI", 9f);
            this.txtTo.Location = new System.Drawing.Point(80, 15);
            this.txtTo.Name = "txtTo";
            this.txtTo.Size = new System.Drawing.Size(360, 23);
            this.txtTo.TabIndex = 0;
            //
            // lblSubject
            //
            this.lblSubject.AutoSize = true;
            this.lblSubject.Font = new System.Drawing.Font("Segoe UI", 9f);
            this.lblSubject.ForeColor = System.Drawing.Color.White;
            this.lblSubject.Location = new System.Drawing.Point(12, 52);
            this.lblSubject.Name = "lblSubject";
            this.lblSubject.Text = "Subject:";
            //
            // txtSubject
            //
            this.txtSubject.BaseColor = System.Drawing.Color.White;
            this.txtSubject.Font = new System.Drawing.Font("Segoe UI", 9f);
            this.txtSubject.Location = new System.Drawing.Point(80, 48);
            this.txtSubject.Name = "txtSubject";
            this.txtSubject.Size = new System.Drawing.Size(360, 23);
            this.txtSubject.TabIndex = 1;
            //
            // lblMessage
            //
            this.lblMessage.AutoSize = true;
            this.lblMessage.Font = new System.Drawing.Font("Segoe UI", 9f);
            this.lblMessage.ForeColor = System.Drawing.Color.White;
            this.lblMessage.Location = new System.Drawing.Point(12, 85);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Text = "Message:";
            //
            // txtMessage
            //
            this.txtMessage.BaseColor = System.Drawing.Color.White;
            this.txtMessage.Font = new System.Drawing.Font("Segoe UI", 9f);
            this.txtMessage.Location = new System.Drawing.Point(80, 81);
            this.txtMessage.Multiline = true;
            this.txtMessage.Name = "txtMessage";
            this.txtMessage.Size = new System.Drawing.Size(360, 120);
            this.txtMessage.TabIndex = 2;
            //
            // btnSend
            //
            this.btnSend.BaseColor = System.Drawing.Color.FromArgb(55, 54, 90);
            this.btnSend.Font = new System.Drawing.Font("Segoe UI", 9f);
            this.btnSend.ForeColor = System.Drawing.Color.White;
            this.btnSend.Image = My.Resources.Resources.send_email_32;
            this.btnSend.ImageSize = new System.Drawing.Size(26, 26);
            this.btnSend.Location = new System.Drawing.Point(234, 213);
            this.btnSend.Name = "btnSend";
            this.btnSend.OnHoverBaseColor = System.Drawing.Color.FromArgb(65, 64, 98);
            this.btnSend.OnPressedColor = System.Drawing.Color.FromArgb(15, 14, 70);
            this.btnSend.Radius = 3;
            this.btnSend.Size = new System.Drawing.Size(100, 35);
            this.btnSend.TabIndex = 3;
            this.btnSend.Text = "Send";
            this.btnSend.Click += new System.EventHandler(this.btnSend_Click);
            //
            // btnCancel
            //
            this.btnCancel.BaseColor = System.Drawing.Color.FromArgb(55, 54, 90);
            this.btnCancel.Font = new System.Drawing.Font("Segoe UI", 9f);
            this.btnCancel.ForeColor = System.Drawing.Color.White;
            this.btnCancel.Location = new System.Drawing.Point(340, 213);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.OnHoverBaseColor = System.Drawing.Color.FromArgb(65, 64, 98);
            this.btnCancel.OnPressedColor = System.Drawing.Color.FromArgb(15, 14, 70);
            this.btnCancel.Radius = 3;
            this.btnCancel.Size = new System.Drawing.Size(100, 35);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            //
            // sendEmail
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(15, 14, 45);
            this.ClientSize = new System.Drawing.Size(454, 262);
            this.Controls.Add(this.lblTo);
            this.Controls.Add(this.txtTo);
            this.Controls.Add(this.lblSubject);
            this.Controls.Add(this.txtSubject);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.txtMessage);
            this.Controls.Add(this.btnSend);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "sendEmail";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Send File via Email";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
