using System;
using System.Windows.Forms;
using DrabeNex.ClientUpdate.Utility;

namespace DrabeNex.ClientUpdate
{
    /// <summary>
    /// 提示框，选择结果写入 CommonUtil.IsConfirm
    /// </summary>
    public partial class frmMessageBox : Form
    {
        public frmMessageBox(string title, string message)
            : this(title, message, MBoxButtons.OK)
        {
        }

        public frmMessageBox(string title, string message, MBoxButtons buttons)
        {
            InitializeComponent();
            CommonUtil.IsConfirm = false;
            this.Text = title;
            this.lblMessage.Text = message;
            this.btnCancel.Visible = buttons == MBoxButtons.OKCancel;
            if (!this.btnCancel.Visible)
            {
                this.btnOK.Location = this.btnCancel.Location;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            CommonUtil.IsConfirm = true;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            CommonUtil.IsConfirm = false;
            this.Close();
        }
    }

    partial class frmMessageBox
    {
        private void InitializeComponent()
        {
            this.lblMessage = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblMessage
            // 
            this.lblMessage.Location = new System.Drawing.Point(20, 20);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(320, 70);
            this.lblMessage.TabIndex = 0;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(184, 100);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 25);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "确定";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(265, 100);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "取消";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // frmMessageBox
            // 
            this.AcceptButton = this.btnOK;
            this.ClientSize = new System.Drawing.Size(360, 140);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmMessageBox";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label lblMessage;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
