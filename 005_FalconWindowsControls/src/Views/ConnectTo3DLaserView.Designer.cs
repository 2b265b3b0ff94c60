namespace Falcon.Windows.Controls.Views
{
    partial class ConnectTo3DLaserView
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
            this.LaserComPortST = new System.Windows.Forms.Label();
            this.EncoderComPortST = new System.Windows.Forms.Label();
            this.LaserComPortCB = new System.Windows.Forms.ComboBox();
            this.EncoderComPortCB = new System.Windows.Forms.ComboBox();
            this.ConnectPB = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // LaserComPortST
            // 
            this.LaserComPortST.Location = new System.Drawing.Point(22, 14);
            this.LaserComPortST.Name = "LaserComPortST";
            this.LaserComPortST.Size = new System.Drawing.Size(125, 13);
            this.LaserComPortST.TabIndex = 0;
            this.LaserComPortST.Text = "Laser COM Port:";
            this.LaserComPortST.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // EncoderComPortST
            // 
            this.EncoderComPortST.Location = new System.Drawing.Point(22, 41);
            this.EncoderComPortST.Name = "EncoderComPortST";
            this.EncoderComPortST.Size = new System.Drawing.Size(125, 13);
            this.EncoderComPortST.TabIndex = 1;
            this.EncoderComPortST.Text = "Encoder COM Port:";
            this.EncoderComPortST.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LaserComPortCB
            // 
            this.LaserComPortCB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.LaserComPortCB.FormattingEnabled = true;
            this.LaserComPortCB.Location = new System.Drawing.Point(153, 11);
            this.LaserComPortCB.Name = "LaserComPortCB";
            this.LaserComPortCB.Size = new System.Drawing.Size(121, 21);
            this.LaserComPortCB.TabIndex = 2;
            this.LaserComPortCB.SelectedIndexChanged += new System.EventHandler(this.LaserComPortCB_SelectedIndexChanged);
            // 
            // EncoderComPortCB
            // 
            this.EncoderComPortCB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.EncoderComPortCB.FormattingEnabled = true;
            this.EncoderComPortCB.Location = new System.Drawing.Point(153, 38);
            this.EncoderComPortCB.Name = "EncoderComPortCB";
            this.EncoderComPortCB.Size = new System.Drawing.Size(121, 21);
            this.EncoderComPortCB.TabIndex = 3;
            this.EncoderComPortCB.SelectedIndexChanged += new System.EventHandler(this.EncoderComPortCB_SelectedIndexChanged);
            // 
            // ConnectPB
            // 
            this.ConnectPB.Location = new System.Drawing.Point(199, 65);
            this.ConnectPB.Name = "ConnectPB";
            this.ConnectPB.Size = new System.Drawing.Size(75, 23);
            this.ConnectPB.TabIndex = 4;
            this.ConnectPB.Text = "Connect";
            this.ConnectPB.UseVisualStyleBackColor = true;
            this.ConnectPB.Click += new System.EventHandler(this.ConnectPB_Click);
            // 
            // ConnectTo3DLaserView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ConnectPB);
            this.Controls.Add(this.EncoderComPortCB);
            this.Controls.Add(this.LaserComPortCB);
            this.Controls.Add(this.EncoderComPortST);
            this.Controls.Add(this.LaserComPortST);
            this.Name = "ConnectTo3DLaserView";
            this.Size = new System.Drawing.Size(741, 396);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label LaserComPortST;
        private System.Windows.Forms.Label EncoderComPortST;
        private System.Windows.Forms.ComboBox LaserComPortCB;
        private System.Windows.Forms.ComboBox EncoderComPortCB;
        private System.Windows.Forms.Button ConnectPB;
    }
}
