namespace Falcon.Windows.Controls.Views.Controls
{
    public partial class CameraCaptureView
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.CameraSplitControl = new System.Windows.Forms.SplitContainer();
            this.TakePicturePB = new System.Windows.Forms.Button();
            this.StartPB = new System.Windows.Forms.Button();
            this.FramerateCB = new System.Windows.Forms.ComboBox();
            this.FrameRateST = new System.Windows.Forms.Label();
            this.ResolutionCB = new System.Windows.Forms.ComboBox();
            this.CameraCB = new System.Windows.Forms.ComboBox();
            this.ResolutionST = new System.Windows.Forms.Label();
            this.CameraST = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.CameraSplitControl)).BeginInit();
            this.CameraSplitControl.Panel2.SuspendLayout();
            this.CameraSplitControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // CameraSplitControl
            // 
            this.CameraSplitControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CameraSplitControl.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.CameraSplitControl.Location = new System.Drawing.Point(0, 0);
            this.CameraSplitControl.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.CameraSplitControl.Name = "CameraSplitControl";
            // 
            // CameraSplitControl.Panel2
            // 
            this.CameraSplitControl.Panel2.Controls.Add(this.TakePicturePB);
            this.CameraSplitControl.Panel2.Controls.Add(this.StartPB);
            this.CameraSplitControl.Panel2.Controls.Add(this.FramerateCB);
            this.CameraSplitControl.Panel2.Controls.Add(this.FrameRateST);
            this.CameraSplitControl.Panel2.Controls.Add(this.ResolutionCB);
            this.CameraSplitControl.Panel2.Controls.Add(this.CameraCB);
            this.CameraSplitControl.Panel2.Controls.Add(this.ResolutionST);
            this.CameraSplitControl.Panel2.Controls.Add(this.CameraST);
            this.CameraSplitControl.Size = new System.Drawing.Size(1044, 726);
            this.CameraSplitControl.SplitterDistance = 849;
            this.CameraSplitControl.SplitterWidth = 6;
            this.CameraSplitControl.TabIndex = 0;
            // 
            // TakePicturePB
            // 
            this.TakePicturePB.Location = new System.Drawing.Point(14, 288);
            this.TakePicturePB.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.TakePicturePB.Name = "TakePicturePB";
            this.TakePicturePB.Size = new System.Drawing.Size(112, 35);
            this.TakePicturePB.TabIndex = 7;
            this.TakePicturePB.Text = "Take Image";
            this.TakePicturePB.UseVisualStyleBackColor = true;
            this.TakePicturePB.Click += new System.EventHandler(this.TakePicturePB_Click);
            // 
            // StartPB
            // 
            this.StartPB.Location = new System.Drawing.Point(14, 243);
            this.StartPB.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.StartPB.Name = "StartPB";
            this.StartPB.Size = new System.Drawing.Size(112, 35);
            this.StartPB.TabIndex = 6;
            this.StartPB.Text = "Start";
            this.StartPB.UseVisualStyleBackColor = true;
            this.StartPB.Click += new System.EventHandler(this.StartPB_Click);
            // 
            // FramerateCB
            // 
            this.FramerateCB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.FramerateCB.FormattingEnabled = true;
            this.FramerateCB.Location = new System.Drawing.Point(14, 175);
            this.FramerateCB.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.FramerateCB.Name = "FramerateCB";
            this.FramerateCB.Size = new System.Drawing.Size(264, 28);
            this.FramerateCB.TabIndex = 5;
            this.FramerateCB.SelectedIndexChanged += new System.EventHandler(this.FramerateCB_SelectedIndexChanged);
            // 
            // FrameRateST
            // 
            this.FrameRateST.AutoSize = true;
            this.FrameRateST.Location = new System.Drawing.Point(9, 151);
            this.FrameRateST.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.FrameRateST.Name = "FrameRateST";
            this.FrameRateST.Size = new System.Drawing.Size(94, 20);
            this.FrameRateST.TabIndex = 4;
            this.FrameRateST.Text = "Frame Rate";
            // 
            // ResolutionCB
            // 
            this.ResolutionCB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ResolutionCB.FormattingEnabled = true;
            this.ResolutionCB.Location = new System.Drawing.Point(14, 105);
            this.ResolutionCB.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.ResolutionCB.Name = "ResolutionCB";
            this.ResolutionCB.Size = new System.Drawing.Size(264, 28);
            this.ResolutionCB.TabIndex = 3;
            this.ResolutionCB.SelectedIndexChanged += new System.EventHandler(this.ResolutionCB_SelectedIndexChanged);
            // 
            // CameraCB
            // 
            this.CameraCB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CameraCB.FormattingEnabled = true;
            this.CameraCB.Location = new System.Drawing.Point(14, 34);
            this.CameraCB.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.CameraCB.Name = "CameraCB";
            this.CameraCB.Size = new System.Drawing.Size(264, 28);
            this.CameraCB.TabIndex = 2;
            this.CameraCB.SelectedIndexChanged += new System.EventHandler(this.CameraCB_SelectedIndexChanged);
            // 
            // ResolutionST
            // 
            this.ResolutionST.AutoSize = true;
            this.ResolutionST.Location = new System.Drawing.Point(9, 80);
            this.ResolutionST.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.ResolutionST.Name = "ResolutionST";
            this.ResolutionST.Size = new System.Drawing.Size(85, 20);
            this.ResolutionST.TabIndex = 1;
            this.ResolutionST.Text = "Resolution";
            // 
            // CameraST
            // 
            this.CameraST.AutoSize = true;
            this.CameraST.Location = new System.Drawing.Point(4, 8);
            this.CameraST.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.CameraST.Name = "CameraST";
            this.CameraST.Size = new System.Drawing.Size(69, 20);
            this.CameraST.TabIndex = 0;
            this.CameraST.Text = "Camera:";
            // 
            // CameraCaptureView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.CameraSplitControl);
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "CameraCaptureView";
            this.Size = new System.Drawing.Size(1044, 726);
            this.CameraSplitControl.Panel2.ResumeLayout(false);
            this.CameraSplitControl.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.CameraSplitControl)).EndInit();
            this.CameraSplitControl.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.SplitContainer CameraSplitControl;
        private System.Windows.Forms.ComboBox ResolutionCB;
        private System.Windows.Forms.ComboBox CameraCB;
        private System.Windows.Forms.Label ResolutionST;
        private System.Windows.Forms.Label CameraST;
        private System.Windows.Forms.ComboBox FramerateCB;
        private System.Windows.Forms.Label FrameRateST;
        private System.Windows.Forms.Button TakePicturePB;
        private System.Windows.Forms.Button StartPB;
    }
}
