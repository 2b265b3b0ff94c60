namespace ShareTool
{
    [Microsoft.VisualBasic.CompilerServices.DesignerGenerated]
    public partial class Form1
    {
        private System.ComponentModel.IContainer components;

        internal System.Windows.Forms.PictureBox PictureBox1;
        internal Guna.UI.WinForms.GunaElipsePanel GunaElipsePanel1;
        internal Guna.UI.WinForms.GunaGroupBox GunaGroupBox1;
        internal Guna.UI.WinForms.GunaGroupBox GunaGroupBox2;
        internal Guna.UI.WinForms.GunaButton btnSignIn;
        internal Guna.UI.WinForms.GunaButton btnSignOut;
        internal Guna.UI.WinForms.GunaButton btnCopyURL;
        internal Guna.UI.WinForms.GunaButton btnRefresh;
        internal Guna.UI.WinForms.GunaButton btnSendEmail;
        internal Guna.UI.WinForms.GunaButton btnDeleteFile;
        internal Guna.UI.WinForms.GunaButton btnGetStorageInfo;
        internal System.Windows.Forms.ListView ListView1;
        internal System.Windows.Forms.ColumnHeader colName;
        internal System.Windows.Forms.ColumnHeader colDateAdded;
        internal System.Windows.Forms.ColumnHeader colSize;
        internal Guna.UI.WinForms.GunaButton btnUpload;
        internal Guna.UI.WinForms.GunaButton btnBrowse;
        internal Guna.UI.WinForms.GunaTextBox txtFilePath;
        internal Guna.UI.WinForms.GunaLabel lblFile;
        internal Guna.UI.WinForms.GunaProgressBar ProgressBar1;
        internal System.ComponentModel.BackgroundWorker bgWorker;
        internal System.Windows.Forms.OpenFileDialog OpenFileDialog1;
        internal Guna.UI.WinForms.GunaLabel lblProfile;
        internal Guna.UI.WinForms.GunaContextMenuStrip GunaContextMenuStrip1;
        internal System.Windows.Forms.ToolStripMenuItem CopyShareURLToolStripMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem SendFileViaEmailToolStripMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem DeleteSelectedFileToolStripMenuItem;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.GunaElipsePanel1 = new Guna.UI.WinForms.GunaElipsePanel();
            this.ListView1 = new System.Windows.Forms.ListView();
            this.colName = new System.Windows.Forms.ColumnHeader();
            this.colDateAdded = new System.Windows.Forms.ColumnHeader();
            this.colSize = new System.Windows.Forms.ColumnHeader();
            this.GunaContextMenuStrip1 = new Guna.UI.WinForms.GunaContextMenuStrip();
            this.CopyShareURLToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SendFileViaEmailToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DeleteSelectedFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.GunaGroupBox1 = new Guna.UI.WinForms.GunaGroupBox();
            this.btnGetStorageInfo = new Guna.UI.WinForms.GunaButton();
            this.btnDeleteFile = new Guna.UI.WinForms.GunaButton();
            this.btnSendEmail = new Guna.UI.WinForms.GunaButton();
            this.btnCopyURL = new Guna.UI.WinForms.GunaButton();
            this.btnRefresh = new Guna.UI.WinForms.GunaButton();
            this.GunaGroupBox2 = new Guna.UI.WinForms.GunaGroupBox();
            this.ProgressBar1 = new Guna.UI.WinForms.GunaProgressBar();
            this.lblFile = new Guna.UI.WinForms.GunaLabel();
            this.txtFilePath = new Guna.UI.WinForms.GunaTextBox();
            this.btnUpload = new Guna.UI.WinForms.GunaButton();
            this.btnBrowse = new Guna.UI.WinForms.GunaButton();
            this.bgWorker = new System.ComponentModel.BackgroundWorker();
            this.OpenFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.lblProfile = new Guna.UI.WinForms.GunaLabel();
            this.btnSignIn = new Guna.UI.WinForms.GunaButton();
            this.btnSignOut = new Guna.UI.WinForms.GunaButton();
            this.PictureBox1 = new System.Windows.Forms.PictureBox();
            this.GunaElipsePanel1.SuspendLayout();
            this.GunaContextMenuStrip1.SuspendLayout();
            this.GunaGroupBox1.SuspendLayout();
            this.GunaGroupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBox1)).BeginInit();
            this.SuspendLayout();
            //
            // GunaElipsePanel1
            //
            this.GunaElipsePanel1.BackColor = System.Drawing.Color.Transparent;
            this.GunaElipsePanel1.BaseColor = System.Drawing.Color.FromArgb(35, 34, 75);
            this.GunaElipsePanel1.Controls.Add(this.ListView1);
            this.GunaElipsePanel1.Location = new System.Drawing.Point(191, 72);
            this.GunaElipsePanel1.Name = "GunaElipsePanel1";
            this.GunaElipsePanel1.Size = new System.Drawing.Size(428, 259);
            this.GunaElipsePanel1.TabIndex = 1;
            //
            // ListView1
            //
            this.ListView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.colName, this.colDateAdded, this.colSize });
            this.ListView1.ContextMenuStrip = this.GunaContextMenuStrip1;
            this.ListView1.Enabled = false;
            this.ListView1.HideSelection = false;
            this.ListView1.Location = new System.Drawing.Point(4, 4);
            this.ListView1.MultiSelect = false;
            this.ListView1.Name = "ListView1";
            this.ListView1.Size = new System.Drawing.Size(421, 252);
            this.ListView1.TabIndex = 4;
            this.ListView1.UseCompatibleStateImageBehavior = false;
            this.ListView1.View = System.Windows.Forms.View.Details;
            //
            // colName
            //
            this.colName.Text = "Name";
            this.colName.Width = 220;
            //
            // colDateAdded
            //
            this.colDateAdded.Text = "Date Added";
            this.colDateAdded.Width = 120;
            //
            // colSize
            //
            this.colSize.Text = "Size";
            this.colSize.Width = 70;
            //
            // GunaContextMenuStrip1
            //
            this.GunaContextMenuStrip1.BackColor = System.Drawing.Color.FromArgb(85, 84, 135);
            this.GunaContextMenuStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.GunaContextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.CopyShareURLToolStripMenuItem, this.SendFileViaEmailToolStripMenuItem, this.DeleteSelectedFileToolStripMenuItem });
            this.GunaContextMenuStrip1.Margin = new System.Windows.Forms.Padding(5);
            this.GunaContextMenuStrip1.Name = "GunaContextMenuStrip1";
            this.GunaContextMenuStrip1.RenderStyle.ArrowColor = System.Drawing.Color.FromArgb(151, 143, 255);
            this.GunaContextMenuStrip1.RenderStyle.BorderColor = System.Drawing.Color.Gainsboro;
            this.GunaContextMenuStrip1.RenderStyle.ColorTable = null;
            this.GunaContextMenuStrip1.RenderStyle.RoundedEdges = true;
            this.GunaContextMenuStrip1.RenderStyle.SelectionArrowColor = System.Drawing.Color.White;
            this.GunaContextMenuStrip1.RenderStyle.SelectionBackColor = System.Drawing.Color.FromArgb(100, 88, 255);
            this.GunaContextMenuStrip1.RenderStyle.SelectionForeColor = System.Drawing.Color.White;
            this.GunaContextMenuStrip1.RenderStyle.SeparatorColor = System.Drawing.Color.Gainsboro;
            this.GunaContextMenuStrip1.RenderStyle.TextRenderingHint = Guna.UI.WinForms.DrawingTextRenderingHint.ClearTypeGridFit;
            this.GunaContextMenuStrip1.Size = new System.Drawing.Size(183, 82);
            //
            // CopyShareURLToolStripMenuItem
            //
            this.CopyShareURLToolStripMenuItem.ForeColor = System.Drawing.Color.White;
            this.CopyShareURLToolStripMenuItem.Image = My.Resources.Resources.clipboard_32;
            this.CopyShareURLToolStripMenuItem.Name = "CopyShareURLToolStripMenuItem";
            this.CopyShareURLToolStripMenuItem.Size = new System.Drawing.Size(182, 26);
            this.CopyShareURLToolStripMenuItem.Text = " Copy Share URL";
            this.CopyShareURLToolStripMenuItem.Click += new System.EventHandler(this.CopyShareURLToolStripMenuItem_Click);
            //
            // SendFileViaEmailToolStripMenuItem
            //
            this.SendFileViaEmailToolStripMenuItem.ForeColor = System.Drawing.Color.White;
            this.SendFileViaEmailToolStripMenuItem.Image = My.Resources.Resources.send_email_32;
            this.SendFileViaEmailToolStripMenuItem.Name = "SendFileViaEmailToolStripMenuItem";
            this.SendFileViaEmailToolStripMenuItem.Size = new System.Drawing.Size(182, 26);
            this.SendFileViaEmailToolStripMenuItem.Text = " Send File via Email";
            this.SendFileViaEmailToolStripMenuItem.Click += new System.EventHandler(this.SendFileViaEmailToolStripMenuItem_Click);
            //
            // DeleteSelectedFileToolStripMenuItem
            //
            this.DeleteSelectedFileToolStripMenuItem.ForeColor = System.Drawing.Color.White;
            this.DeleteSelectedFileToolStripMenuItem.Image = My.Resources.Resources.trash_32;
            this.DeleteSelectedFileToolStripMenuItem.Name = "DeleteSelectedFileToolStripMenuItem";
            this.DeleteSelectedFileToolStripMenuItem.Size = new System.Drawing.Size(182, 26);
            this.DeleteSelectedFileToolStripMenuItem.Text = " Delete Selected File";
            this.DeleteSelectedFileToolStripMenuItem.Click += new System.EventHandler(this.DeleteSelectedFileToolStripMenuItem_Click);
            //
            // GunaGroupBox1
            //
            this.GunaGroupBox1.BackColor = System.Drawing.Color.Transparent;
            this.GunaGroupBox1.BaseColor = System.Drawing.Color.FromArgb(35, 34, 75);
            this.GunaGroupBox1.BorderColor = System.Drawing.Color.FromArgb(25, 24, 65);
            this.GunaGroupBox1.Controls.Add(this.btnGetStorageInfo);
            this.GunaGroupBox1.Controls.Add(this.btnDeleteFile);
            this.GunaGroupBox1.Controls.Add(this.btnSendEmail);
            this.GunaGroupBox1.Controls.Add(this.btnCopyURL);
            this.GunaGroupBox1.Controls.Add(this.btnRefresh);
            this.GunaGroupBox1.Font = new System.Drawing.Font("Segoe UI", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.GunaGroupBox1.ForeColor = System.Drawing.Color.White;
            this.GunaGroupBox1.LineColor = System.Drawing.Color.FromArgb(85, 84, 135);
            this.GunaGroupBox1.Location = new System.Drawing.Point(9, 72);
            this.GunaGroupBox1.Name = "GunaGroupBox1";
            this.GunaGroupBox1.Radius = 6;
            this.GunaGroupBox1.Size = new System.Drawing.Size(173, 259);
            this.GunaGroupBox1.TabIndex = 2;
            this.GunaGroupBox1.Text = "Actions";
            this.GunaGroupBox1.TextLocation = new System.Drawing.Point(10, 8);
            //
            // btnGetStorageInfo
            //
            this.btnGetStorageInfo.AnimationHoverSpeed = 0.07f;
            this.btnGetStorageInfo.AnimationSpeed = 0.03f;
            this.btnGetStorageInfo.BackColor = System.Drawing.Color.Transparent;
            this.btnGetStorageInfo.BaseColor = System.Drawing.Color.FromArgb(55, 54, 90);
            this.btnGetStorageInfo.BorderColor = System.Drawing.Color.Black;
            this.btnGetStorageInfo.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnGetStorageInfo.FocusedColor = System.Drawing.Color.Empty;
            this.btnGetStorageInfo.Font = new System.Drawing.Font("Segoe UI", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnGetStorageInfo.ForeColor = System.Drawing.Color.White;
            this.btnGetStorageInfo.Image = My.Resources.Resources.accountinfo_32;
            this.btnGetStorageInfo.ImageSize = new System.Drawing.Size(26, 26);
            this.btnGetStorageInfo.Location = new System.Drawing.Point(9, 211);
            this.btnGetStorageInfo.Name = "btnGetStorageInfo";
            this.btnGetStorageInfo.OnHoverBaseColor = System.Drawing.Color.FromArgb(65, 64, 98);
            this.btnGetStorageInfo.OnHoverBorderColor = System.Drawing.Color.Black;
            this.btnGetStorageInfo.OnHoverForeColor = System.Drawing.Color.White;
            this.btnGetStorageInfo.OnHoverImage = null;
            this.btnGetStorageInfo.OnPressedColor = System.Drawing.Color.FromArgb(15, 14, 70);
            this.btnGetStorageInfo.Radius = 3;
            this.btnGetStorageInfo.Size = new System.Drawing.Size(155, 35);
            this.btnGetStorageInfo.TabIndex = 9;
            this.btnGetStorageInfo.Text = "Get Storage Info";
            this.btnGetStorageInfo.Click += new System.EventHandler(this.btnGetStorageInfo_Click);
            //
            // btnDeleteFile
            //
            this.btnDeleteFile.AnimationHoverSpeed = 0.07f;
            this.btnDeleteFile.AnimationSpeed = 0.03f;
            this.btnDeleteFile.BackColor = System.Drawing.Color.Transparent;
            this.btnDeleteFile.BaseColor = System.Drawing.Color.FromArgb(55, 54, 90);
            this.btnDeleteFile.BorderColor = System.Drawing.Color.Black;
            this.btnDeleteFile.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnDeleteFile.FocusedColor = System.Drawing.Color.Empty;
            this.btnDeleteFile.Font = new System.Drawing.Font("Segoe UI", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDeleteFile.ForeColor = System.Drawing.Color.White;
            this.btnDeleteFile.Image = My.Resources.Resources.trash_32;
            this.btnDeleteFile.ImageSize = new System.Drawing.Size(26, 26);
            this.btnDeleteFile.Location = new System.Drawing.Point(9, 168);
            this.btnDeleteFile.Name = "btnDeleteFile";
            this.btnDeleteFile.OnHoverBaseColor = System.Drawing.Color.FromArgb(65, 64, 98);
            this.btnDeleteFile.OnHoverBorderColor = System.Drawing.Color.Black;
            this.btnDeleteFile.OnHoverForeColor = System.Drawing.Color.White;
            this.btnDeleteFile.OnHoverImage = null;
            this.btnDeleteFile.OnPressedColor = System.Drawing.Color.FromArgb(15, 14, 70);
            this.btnDeleteFile.Radius = 3;
            this.btnDeleteFile.Size = new System.Drawing.Size(155, 35);
            this.btnDeleteFile.TabIndex = 8;
            this.btnDeleteFile.Text = "Delete Selected File";
            this.btnDeleteFile.Click += new System.EventHandler(this.btnDeleteFile_Click);
            //
            // btnSendEmail
            //
            this.btnSendEmail.AnimationHoverSpeed = 0.07f;
            this.btnSendEmail.AnimationSpeed = 0.03f;
            this.btnSendEmail.BackColor = System.Drawing.Color.Transparent;
            this.btnSendEmail.BaseColor = System.Drawing.Color.FromArgb(55, 54, 90);
            this.btnSendEmail.BorderColor = System.Drawing.Color.Black;
            this.btnSendEmail.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnSendEmail.FocusedColor = System.Drawing.Color.Empty;
            this.btnSendEmail.Font = new System.Drawing.Font("Segoe UI", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSendEmail.ForeColor = System.Drawing.Color.White;
            this.btnSendEmail.Image = My.Resources.Resources.send_email_32;
            this.btnSendEmail.ImageSize = new System.Drawing.Size(26, 26);
            this.btnSendEmail.Location = new System.Drawing.Point(9, 125);
            this.btnSendEmail.Name = "btnSendEmail";
            this.btnSendEmail.OnHoverBaseColor = System.Drawing.Color.FromArgb(65, 64, 98);
            this.btnSendEmail.OnHoverBorderColor = System.Drawing.Color.Black;
            this.btnSendEmail.OnHoverForeColor = System.Drawing.Color.White;
            this.btnSendEmail.OnHoverImage = null;
            this.btnSendEmail.OnPressedColor = System.Drawing.Color.FromArgb(15, 14, 70);
            this.btnSendEmail.Radius = 3;
            this.btnSendEmail.Size = new System.Drawing.Size(155, 35);
            this.btnSendEmail.TabIndex = 7;
            this.btnSendEmail.Text = "Send File via Email";
            this.btnSendEmail.Click += new System.EventHandler(this.btnSendEmail_Click);
            //
            // btnCopyURL
            //
            this.btnCopyURL.AnimationHoverSpeed = 0.07f;
            this.btnCopyURL.AnimationSpeed = 0.03f;
            this.btnCopyURL.BackColor = System.Drawing.Color.Transparent;
            this.btnCopyURL.BaseColor = System.Drawing.Color.FromArgb(55, 54, 90);
            this.btnCopyURL.BorderColor = System.Drawing.Color.Black;
            this.btnCopyURL.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnCopyURL.FocusedColor = System.Drawing.Color.Empty;
            this.btnCopyURL.Font = new System.Drawing.Font("Segoe UI", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCopyURL.ForeColor = System.Drawing.Color.White;
            this.btnCopyURL.Image = My.Resources.Resources.clipboard_32;
            this.btnCopyURL.ImageSize = new System.Drawing.Size(26, 26);
            this.btnCopyURL.Location = new System.Drawing.Point(9, 82);
            this.btnCopyURL.Name = "btnCopyURL";
            this.btnCopyURL.OnHoverBaseColor = System.Drawing.Color.FromArgb(65, 64, 98);
            this.btnCopyURL.OnHoverBorderColor = System.Drawing.Color.Black;
            this.btnCopyURL.OnHoverForeColor = System.Drawing.Color.White;
            this.btnCopyURL.OnHoverImage = null;
            this.btnCopyURL.OnPressedColor = System.Drawing.Color.FromArgb(15, 14, 70);
            this.btnCopyURL.Radius = 3;
            this.btnCopyURL.Size = new System.Drawing.Size(155, 35);
            this.btnCopyURL.TabIndex = 6;
            this.btnCopyURL.Text = "Copy Share URL";
            this.btnCopyURL.Click += new System.EventHandler(this.btnCopyURL_Click);
            //
            // btnRefresh
            //
            this.btnRefresh.AnimationHoverSpeed = 0.07f;
            this.btnRefresh.AnimationSpeed = 0.03f;
            this.btnRefresh.BackColor = System.Drawing.Color.Transparent;
            this.btnRefresh.BaseColor = System.Drawing.Color.FromArgb(55, 54, 90);
            this.btnRefresh.BorderColor = System.Drawing.Color.Black;
            this.btnRefresh.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnRefresh.FocusedColor = System.Drawing.Color.Empty;
            this.btnRefresh.Font = new System.Drawing.Font("Segoe UI", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnRefresh.ForeColor = System.Drawing.Color.White;
            this.btnRefresh.Image = My.Resources.Resources.refresh_32;
            this.btnRefresh.ImageSize = new System.Drawing.Size(26, 26);
            this.btnRefresh.Location = new System.Drawing.Point(9, 39);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.OnHoverBaseColor = System.Drawing.Color.FromArgb(65, 64, 98);
            this.btnRefresh.OnHoverBorderColor = System.Drawing.Color.Black;
            this.btnRefresh.OnHoverForeColor = System.Drawing.Color.White;
            this.btnRefresh.OnHoverImage = null;
            this.btnRefresh.OnPressedColor = System.Drawing.Color.FromArgb(15, 14, 70);
            this.btnRefresh.Radius = 3;
            this.btnRefresh.Size = new System.Drawing.Size(155, 35);
            this.btnRefresh.TabIndex = 5;
            this.btnRefresh.Text = "Refresh";
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            //
            // GunaGroupBox2
            //
            this.GunaGroupBox2.BackColor = System.Drawing.Color.Transparent;
            this.GunaGroupBox2.BaseColor = System.Drawing.Color.FromArgb(35, 34, 75);
            this.GunaGroupBox2.BorderColor = System.Drawing.Color.FromArgb(25, 24, 65);
            this.GunaGroupBox2.Controls.Add(this.ProgressBar1);
            this.GunaGroupBox2.Controls.Add(this.lblFile);
            this.GunaGroupBox2.Controls.Add(this.txtFilePath);
            this.GunaGroupBox2.Controls.Add(this.btnUpload);
            this.GunaGroupBox2.Controls.Add(this.btnBrowse);
            this.GunaGroupBox2.Font = new System.Drawing.Font("Segoe UI", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.GunaGroupBox2.ForeColor = System.Drawing.Color.White;
            this.GunaGroupBox2.LineColor = System.Drawing.Color.FromArgb(85, 84, 135);
            this.GunaGroupBox2.Location = new System.Drawing.Point(9, 339);
            this.GunaGroupBox2.Name = "GunaGroupBox2";
            this.GunaGroupBox2.Radius = 6;
            this.GunaGroupBox2.Size = new System.Drawing.Size(610, 112);
            this.GunaGroupBox2.TabIndex = 3;
            this.GunaGroupBox2.Text = "Upload New";
            this.GunaGroupBox2.TextLocation = new System.Drawing.Point(10, 8);
            //
            // ProgressBar1
            //
            this.ProgressBar1.BackColor = System.Drawing.Color.Transparent;
            this.ProgressBar1.BorderColor = System.Drawing.Color.Black;
            this.ProgressBar1.ColorStyle = Guna.UI.WinForms.ColorStyle.Default;
            this.ProgressBar1.IdleColor = System.Drawing.Color.Gainsboro;
            this.ProgressBar1.Location = new System.Drawing.Point(12, 79);
            this.ProgressBar1.Name = "ProgressBar1";
            this.ProgressBar1.ProgressMaxColor = System.Drawing.Color.FromArgb(50, 245, 245);
            this.ProgressBar1.ProgressMinColor = System.Drawing.Color.FromArgb(50, 195, 240);
            this.ProgressBar1.Radius = 3;
            this.ProgressBar1.Size = new System.Drawing.Size(587, 23);
            this.ProgressBar1.TabIndex = 10;
            //
            // lblFile
            //
            this.lblFile.AutoSize = true;
            this.lblFile.Font = new System.Drawing.Font("Segoe UI", 9f);
            this.lblFile.Location = new System.Drawing.Point(9, 49);
            this.lblFile.Name = "lblFile";
            this.lblFile.Size = new System.Drawing.Size(28, 15);
            this.lblFile.TabIndex = 9;
            this.lblFile.Text = "File:";
            //
            // txtFilePath
            //
            this.txtFilePath.AllowDrop = true;
            this.txtFilePath.BackColor = System.Drawing.Color.Transparent;
            this.txtFilePath.BaseColor = System.Drawing.Color.White;
            this.txtFilePath.BorderColor = System.Drawing.Color.Silver;
            this.txtFilePath.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txtFilePath.FocusedBaseColor = System.Drawing.Color.White;
            this.txtFilePath.FocusedBorderColor = System.Drawing.Color.FromArgb(70, 200, 255);
            this.txtFilePath.FocusedForeColor = System.Drawing.SystemColors.ControlText;
            this.txtFilePath.Font = new System.Drawing.Font("Segoe UI", 9f);
            this.txtFilePath.ForeColor = System.Drawing.SystemColors.ControlText;
            this.txtFilePath.Location = new System.Drawing.Point(43, 42);
            this.txtFilePath.Name = "txtFilePath";
            this.txtFilePath.PasswordChar = '\0';
            this.txtFilePath.Radius = 3;
            this.txtFilePath.Size = new System.Drawing.Size(344, 30);
            this.txtFilePath.TabIndex = 8;
            this.txtFilePath.DragEnter += new System.Windows.Forms.DragEventHandler(this.txtFilePath_DragEnter);
            this.txtFilePath.DragDrop += new System.Windows.Forms.DragEventHandler(this.txtFilePath_DragDrop);
            //
            // btnUpload
            //
            this.btnUpload.AnimationHoverSpeed = 0.07f;
            this.btnUpload.AnimationSpeed = 0.03f;
            this.btnUpload.BackColor = System.Drawing.Color.Transparent;
            this.btnUpload.BaseColor = System.Drawing.Color.FromArgb(55, 54, 90);
            this.btnUpload.BorderColor = System.Drawing.Color.Black;
            this.btnUpload.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnUpload.FocusedColor = System.Drawing.Color.Empty;
            this.btnUpload.Font = new System.Drawing.Font("Segoe UI", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnUpload.ForeColor = System.Drawing.Color.White;
            this.btnUpload.Image = My.Resources.Resources.upload_32;
            this.btnUpload.ImageSize = new System.Drawing.Size(26, 26);
            this.btnUpload.Location = new System.Drawing.Point(499, 42);
            this.btnUpload.Name = "btnUpload";
            this.btnUpload.OnHoverBaseColor = System.Drawing.Color.FromArgb(65, 64, 98);
            this.btnUpload.OnHoverBorderColor = System.Drawing.Color.Black;
            this.btnUpload.OnHoverForeColor = System.Drawing.Color.White;
            this.btnUpload.OnHoverImage = null;
            this.btnUpload.OnPressedColor = System.Drawing.Color.FromArgb(15, 14, 70);
            this.btnUpload.Radius = 3;
            this.btnUpload.Size = new System.Drawing.Size(100, 30);
            this.btnUpload.TabIndex = 7;
            this.btnUpload.Text = "Upload";
            this.btnUpload.Click += new System.EventHandler(this.btnUpload_Click);
            //
            // btnBrowse
            //
            this.btnBrowse.AnimationHoverSpeed = 0.07f;
            this.btnBrowse.AnimationSpeed = 0.03f;
            this.btnBrowse.BackColor = System.Drawing.Color.Transparent;
            this.btnBrowse.BaseColor = System.Drawing.Color.FromArgb(55, 54, 90);
            this.btnBrowse.BorderColor = System.Drawing.Color.Black;
            this.btnBrowse.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnBrowse.FocusedColor = System.Drawing.Color.Empty;
            this.btnBrowse.Font = new System.Drawing.Font("Segoe UI", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnBrowse.ForeColor = System.Drawing.Color.White;
            this.btnBrowse.Image = My.Resources.Resources.browse_32;
            this.btnBrowse.ImageSize = new System.Drawing.Size(26, 26);
            this.btnBrowse.Location = new System.Drawing.Point(393, 42);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.OnHoverBaseColor = System.Drawing.Color.FromArgb(65, 64, 98);
            this.btnBrowse.OnHoverBorderColor = System.Drawing.Color.Black;
            this.btnBrowse.OnHoverForeColor = System.Drawing.Color.White;
            this.btnBrowse.OnHoverImage = null;
            this.btnBrowse.OnPressedColor = System.Drawing.Color.FromArgb(15, 14, 70);
            this.btnBrowse.Radius = 3;
            this.btnBrowse.Size = new System.Drawing.Size(100, 30);
            this.btnBrowse.TabIndex = 6;
            this.btnBrowse.Text = "Browse";
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            //
            // bgWorker
            //
            this.bgWorker.WorkerReportsProgress = true;
            this.bgWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgWorker_DoWork);
            this.bgWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgWorker_ProgressChanged);
            this.bgWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgWorker_RunWorkerCompleted);
            //
            // lblProfile
            //
            this.lblProfile.Font = new System.Drawing.Font("Segoe UI", 9f);
            this.lblProfile.ForeColor = System.Drawing.Color.White;
            this.lblProfile.Location = new System.Drawing.Point(353, 5);
            this.lblProfile.Name = "lblProfile";
            this.lblProfile.Size = new System.Drawing.Size(266, 15);
            this.lblProfile.TabIndex = 10;
            this.lblProfile.Text = "Not Signed In";
            this.lblProfile.TextAlign = System.Drawing.ContentAlignment.TopRight;
            //
            // btnSignIn
            //
            this.btnSignIn.AnimationHoverSpeed = 0.07f;
            this.btnSignIn.AnimationSpeed = 0.03f;
            this.btnSignIn.BackColor = System.Drawing.Color.Transparent;
            this.btnSignIn.BaseColor = System.Drawing.Color.FromArgb(55, 54, 90);
            this.btnSignIn.BorderColor = System.Drawing.Color.Black;
            this.btnSignIn.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnSignIn.FocusedColor = System.Drawing.Color.Empty;
            this.btnSignIn.Font = new System.Drawing.Font("Segoe UI", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSignIn.ForeColor = System.Drawing.Color.White;
            this.btnSignIn.Image = My.Resources.Resources.login_32;
            this.btnSignIn.ImageSize = new System.Drawing.Size(26, 26);
            this.btnSignIn.Location = new System.Drawing.Point(506, 26);
            this.btnSignIn.Name = "btnSignIn";
            this.btnSignIn.OnHoverBaseColor = System.Drawing.Color.FromArgb(65, 64, 98);
            this.btnSignIn.OnHoverBorderColor = System.Drawing.Color.Black;
            this.btnSignIn.OnHoverForeColor = System.Drawing.Color.White;
            this.btnSignIn.OnHoverImage = null;
            this.btnSignIn.OnPressedColor = System.Drawing.Color.FromArgb(15, 14, 70);
            this.btnSignIn.Radius = 3;
            this.btnSignIn.Size = new System.Drawing.Size(111, 35);
            this.btnSignIn.TabIndex = 4;
            this.btnSignIn.Text = "Sign In";
            this.btnSignIn.Click += new System.EventHandler(this.btnSignIn_Click);
            //
            // btnSignOut
            //
            this.btnSignOut.AnimationHoverSpeed = 0.07f;
            this.btnSignOut.AnimationSpeed = 0.03f;
            this.btnSignOut.BackColor = System.Drawing.Color.Transparent;
            this.btnSignOut.BaseColor = System.Drawing.Color.FromArgb(55, 54, 90);
            this.btnSignOut.BorderColor = System.Drawing.Color.Black;
            this.btnSignOut.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnSignOut.FocusedColor = System.Drawing.Color.Empty;
            this.btnSignOut.Font = new System.Drawing.Font("Segoe UI", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSignOut.ForeColor = System.Drawing.Color.White;
            this.btnSignOut.Image = My.Resources.Resources.logout_32;
            this.btnSignOut.ImageSize = new System.Drawing.Size(26, 26);
            this.btnSignOut.Location = new System.Drawing.Point(508, 26);
            this.btnSignOut.Name = "btnSignOut";
            this.btnSignOut.OnHoverBaseColor = System.Drawing.Color.FromArgb(65, 64, 98);
            this.btnSignOut.OnHoverBorderColor = System.Drawing.Color.Black;
            this.btnSignOut.OnHoverForeColor = System.Drawing.Color.White;
            this.btnSignOut.OnHoverImage = null;
            this.btnSignOut.OnPressedColor = System.Drawing.Color.FromArgb(15, 14, 70);
            this.btnSignOut.Radius = 3;
            this.btnSignOut.Size = new System.Drawing.Size(111, 35);
            this.btnSignOut.TabIndex = 5;
            this.btnSignOut.Text = "Sign Out";
            this.btnSignOut.Visible = false;
            this.btnSignOut.Click += new System.EventHandler(this.btnSignOut_Click);
            //
            // PictureBox1
            //
            this.PictureBox1.Image = My.Resources.Resources.dorleza_sharetool;
            this.PictureBox1.Location = new System.Drawing.Point(4, 3);
            this.PictureBox1.Name = "PictureBox1";
            this.PictureBox1.Size = new System.Drawing.Size(265, 63);
            this.PictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.PictureBox1.TabIndex = 0;
            this.PictureBox1.TabStop = false;
            //
            // Form1
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(15, 14, 45);
            this.ClientSize = new System.Drawing.Size(634, 461);
            this.Controls.Add(this.lblProfile);
            this.Controls.Add(this.btnSignIn);
            this.Controls.Add(this.btnSignOut);
            this.Controls.Add(this.GunaGroupBox2);
            this.Controls.Add(this.GunaGroupBox1);
            this.Controls.Add(this.GunaElipsePanel1);
            this.Controls.Add(this.PictureBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "Form1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "DorleZa - Share Tool";
            this.GunaElipsePanel1.ResumeLayout(false);
            this.GunaContextMenuStrip1.ResumeLayout(false);
            this.GunaGroupBox1.ResumeLayout(false);
            this.GunaGroupBox2.ResumeLayout(false);
            this.GunaGroupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBox1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
