namespace Falcon.Windows.Controls.Views
{
    partial class ConnectTo3DLELaserView
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.EncoderComPortST = new System.Windows.Forms.Label();
            this.EncoderComPortCB = new System.Windows.Forms.ComboBox();
            this.ConnectPB = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // EncoderComPortST
            // 
            this.EncoderComPortST.Location = new System.Drawing.Point(33, 21);
            this.EncoderComPortST.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.EncoderComPortST.Name = "EncoderComPortST";
            this.EncoderComPortST.Size = new System.Drawing.Size(188, 20);
            this.EncoderComPortST.TabIndex = 1;
            this.EncoderComPortST.Text = "Encoder COM Port:";
            this.EncoderComPortST.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // EncoderComPortCB
            // 
            this.EncoderComPortCB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.EncoderComPortCB.FormattingEnabled = true;
            this.EncoderComPortCB.Location = new System.Drawing.Point(230, 16);
            this.EncoderComPortCB.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.EncoderComPortCB.Name = "EncoderComPortCB";
            this.EncoderComPortCB.Size = new System.Drawing.Size(180, 28);
            this.EncoderComPortCB.TabIndex = 3;
            this.EncoderComPortCB.SelectedIndexChanged += new System.EventHandler(this.EncoderComPortCB_SelectedIndexChanged);
            // 
            // ConnectPB
            // 
            this.ConnectPB.Location = new System.Drawing.Point(298, 58);
            this.ConnectPB.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.ConnectPB.Name = "ConnectPB";
            this.ConnectPB.Size = new System.Drawing.Size(112, 35);
            this.ConnectPB.TabIndex = 4;
            this.ConnectPB.Text = "Connect";
            this.ConnectPB.UseVisualStyleBackColor = true;
            this.ConnectPB.Click += new System.EventHandler(this.ConnectPB_Click);
            // 
            // ConnectTo3DLELaserView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ConnectPB);
            this.Controls.Add(this.EncoderComPortCB);
            this.Controls.Add(this.EncoderComPortST);
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "ConnectTo3DLELaserView";
            this.Size = new System.Drawing.Size(1112, 609);
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.Label EncoderComPortST;
        private System.Windows.Forms.ComboBox EncoderComPortCB;
        private System.Windows.Forms.Button ConnectPB;
    }
}
