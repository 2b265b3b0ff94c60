namespace Falcon.Windows.Controls.Views
{
    partial class ConnectToDirectDisto3DLaserView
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
            this.USBConnectPB = new System.Windows.Forms.Button();
            this.WirelessConnectPB = new System.Windows.Forms.Button();
            this.TiltAsIsRB = new System.Windows.Forms.RadioButton();
            this.TiltSensitiveRB = new System.Windows.Forms.RadioButton();
            this.TiltRuggedRB = new System.Windows.Forms.RadioButton();
            this.TiltOffRB = new System.Windows.Forms.RadioButton();
            this.TiltSensitivityGB = new System.Windows.Forms.GroupBox();
            this.PreviousInterfaceST = new System.Windows.Forms.Label();
            this.PreviousSSIDST = new System.Windows.Forms.Label();
            this.PreviousInterfaceET = new System.Windows.Forms.TextBox();
            this.PreviousSSIDET = new System.Windows.Forms.TextBox();
            this.ClearPB = new System.Windows.Forms.Button();
            this.TiltSensitivityGB.SuspendLayout();
            this.SuspendLayout();
            // 
            // USBConnectPB
            // 
            this.USBConnectPB.Location = new System.Drawing.Point(34, 145);
            this.USBConnectPB.Name = "USBConnectPB";
            this.USBConnectPB.Size = new System.Drawing.Size(157, 83);
            this.USBConnectPB.TabIndex = 0;
            this.USBConnectPB.Text = "Connect with USB";
            this.USBConnectPB.UseVisualStyleBackColor = true;
            this.USBConnectPB.Click += new System.EventHandler(this.USBConnectPB_Click);
            // 
            // WirelessConnectPB
            // 
            this.WirelessConnectPB.Location = new System.Drawing.Point(236, 145);
            this.WirelessConnectPB.Name = "WirelessConnectPB";
            this.WirelessConnectPB.Size = new System.Drawing.Size(157, 83);
            this.WirelessConnectPB.TabIndex = 1;
            this.WirelessConnectPB.Text = "Connect with Wireless";
            this.WirelessConnectPB.UseVisualStyleBackColor = true;
            this.WirelessConnectPB.Click += new System.EventHandler(this.WirelessConnectPB_Click);
            // 
            // TiltAsIsRB
            // 
            this.TiltAsIsRB.AutoSize = true;
            this.TiltAsIsRB.Location = new System.Drawing.Point(14, 38);
            this.TiltAsIsRB.Name = "TiltAsIsRB";
            this.TiltAsIsRB.Size = new System.Drawing.Size(70, 24);
            this.TiltAsIsRB.TabIndex = 2;
            this.TiltAsIsRB.Text = "As Is";
            this.TiltAsIsRB.UseVisualStyleBackColor = true;
            // 
            // TiltSensitiveRB
            // 
            this.TiltSensitiveRB.AutoSize = true;
            this.TiltSensitiveRB.Location = new System.Drawing.Point(14, 83);
            this.TiltSensitiveRB.Name = "TiltSensitiveRB";
            this.TiltSensitiveRB.Size = new System.Drawing.Size(98, 24);
            this.TiltSensitiveRB.TabIndex = 3;
            this.TiltSensitiveRB.Text = "Sensitive";
            this.TiltSensitiveRB.UseVisualStyleBackColor = true;
            // 
            // TiltRuggedRB
            // 
            this.TiltRuggedRB.AutoSize = true;
            this.TiltRuggedRB.Location = new System.Drawing.Point(216, 38);
            this.TiltRuggedRB.Name = "TiltRuggedRB";
            this.TiltRuggedRB.Size = new System.Drawing.Size(91, 24);
            this.TiltRuggedRB.TabIndex = 4;
            this.TiltRuggedRB.Text = "Rugged";
            this.TiltRuggedRB.UseVisualStyleBackColor = true;
            // 
            // TiltOffRB
            // 
            this.TiltOffRB.AutoSize = true;
            this.TiltOffRB.Checked = true;
            this.TiltOffRB.Location = new System.Drawing.Point(216, 83);
            this.TiltOffRB.Name = "TiltOffRB";
            this.TiltOffRB.Size = new System.Drawing.Size(56, 24);
            this.TiltOffRB.TabIndex = 5;
            this.TiltOffRB.TabStop = true;
            this.TiltOffRB.Text = "Off";
            this.TiltOffRB.UseVisualStyleBackColor = true;
            // 
            // TiltSensitivityGB
            // 
            this.TiltSensitivityGB.Controls.Add(this.TiltRuggedRB);
            this.TiltSensitivityGB.Controls.Add(this.TiltOffRB);
            this.TiltSensitivityGB.Controls.Add(this.TiltAsIsRB);
            this.TiltSensitivityGB.Controls.Add(this.TiltSensitiveRB);
            this.TiltSensitivityGB.Location = new System.Drawing.Point(34, 3);
            this.TiltSensitivityGB.Name = "TiltSensitivityGB";
            this.TiltSensitivityGB.Size = new System.Drawing.Size(359, 127);
            this.TiltSensitivityGB.TabIndex = 6;
            this.TiltSensitivityGB.TabStop = false;
            this.TiltSensitivityGB.Text = "Tilt Sensitivity";
            // 
            // PreviousInterfaceST
            // 
            this.PreviousInterfaceST.Location = new System.Drawing.Point(22, 252);
            this.PreviousInterfaceST.Name = "PreviousInterfaceST";
            this.PreviousInterfaceST.Size = new System.Drawing.Size(208, 23);
            this.PreviousInterfaceST.TabIndex = 7;
            this.PreviousInterfaceST.Text = "Previous Interface:";
            this.PreviousInterfaceST.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // PreviousSSIDST
            // 
            this.PreviousSSIDST.Location = new System.Drawing.Point(18, 285);
            this.PreviousSSIDST.Name = "PreviousSSIDST";
            this.PreviousSSIDST.Size = new System.Drawing.Size(212, 20);
            this.PreviousSSIDST.TabIndex = 8;
            this.PreviousSSIDST.Text = "Previous SSID:";
            this.PreviousSSIDST.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // PreviousInterfaceET
            // 
            this.PreviousInterfaceET.Location = new System.Drawing.Point(236, 250);
            this.PreviousInterfaceET.Name = "PreviousInterfaceET";
            this.PreviousInterfaceET.ReadOnly = true;
            this.PreviousInterfaceET.Size = new System.Drawing.Size(274, 26);
            this.PreviousInterfaceET.TabIndex = 9;
            // 
            // PreviousSSIDET
            // 
            this.PreviousSSIDET.Location = new System.Drawing.Point(236, 282);
            this.PreviousSSIDET.Name = "PreviousSSIDET";
            this.PreviousSSIDET.ReadOnly = true;
            this.PreviousSSIDET.Size = new System.Drawing.Size(274, 26);
            this.PreviousSSIDET.TabIndex = 10;
            // 
            // ClearPB
            // 
            this.ClearPB.Location = new System.Drawing.Point(516, 252);
            this.ClearPB.Name = "ClearPB";
            this.ClearPB.Size = new System.Drawing.Size(75, 58);
            this.ClearPB.TabIndex = 11;
            this.ClearPB.Text = "Clear";
            this.ClearPB.UseVisualStyleBackColor = true;
            this.ClearPB.Click += new System.EventHandler(this.ClearPB_Click);
            // 
            // ConnectToDirectDisto3DLaserView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ClearPB);
            this.Controls.Add(this.PreviousSSIDET);
            this.Controls.Add(this.PreviousInterfaceET);
            this.Controls.Add(this.PreviousSSIDST);
            this.Controls.Add(this.PreviousInterfaceST);
            this.Controls.Add(this.TiltSensitivityGB);
            this.Controls.Add(this.WirelessConnectPB);
            this.Controls.Add(this.USBConnectPB);
            this.Name = "ConnectToDirectDisto3DLaserView";
            this.Size = new System.Drawing.Size(607, 341);
            this.TiltSensitivityGB.ResumeLayout(false);
            this.TiltSensitivityGB.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
