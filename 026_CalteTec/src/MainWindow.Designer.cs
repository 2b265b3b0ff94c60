namespace CalteTec
{
    public partial class MainWindow: global::System.Windows.Forms.Form
    {
        [global::System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            components = new global::System.ComponentModel.Container();
            CBCamera = new global::System.Windows.Forms.ComboBox();
            Btoken = new global::System.Windows.Forms.Button();
            TLuser = new global::System.Windows.Forms.TextBox();
            CBMic = new global::System.Windows.Forms.ComboBox();
            CBout = new global::System.Windows.Forms.ComboBox();
            GVideoInterface = new global::System.Windows.Forms.GroupBox();
            PReceiveImage = new global::System.Windows.Forms.PictureBox();
            TtoCall = new global::System.Windows.Forms.TextBox();
            lstatus = new global::System.Windows.Forms.Label();
            Lbackground = new global::System.Windows.Forms.Label();
            Ldate = new global::System.Windows.Forms.Label();
            LCallerid = new global::System.Windows.Forms.Label();
            ltime = new global::System.Windows.Forms.Label();
            LCallStatus = new global::System.Windows.Forms.Label();
            GLoginBox = new global::System.Windows.Forms.GroupBox();
            Label28 = new global::System.Windows.Forms.Label();
            BDallowed = new global::System.Windows.Forms.Button();
            BVallowed = new global::System.Windows.Forms.Button();
            Baallowed = new global::System.Windows.Forms.Button();
            Label24 = new global::System.Windows.Forms.Label();
            Label30 = new global::System.Windows.Forms.Label();
            Label31 = new global::System.Windows.Forms.Label();
            MtuBox = new global::System.Windows.Forms.TextBox();
            Label19 = new global::System.Windows.Forms.Label();
            TsipServerip = new global::System.Windows.Forms.TextBox();
            Txserverip = new global::System.Windows.Forms.TextBox();
            Label18 = new global::System.Windows.Forms.Label();
            Label17 = new global::System.Windows.Forms.Label();
            Label16 = new global::System.Windows.Forms.Label();
            Label15 = new global::System.Windows.Forms.Label();
            Label14 = new global::System.Windows.Forms.Label();
            Label13 = new global::System.Windows.Forms.Label();
            GFileExplorer = new global::System.Windows.Forms.GroupBox();
            TVRemote = new global::System.Windows.Forms.TreeView();
            IdleTimer = new global::System.Windows.Forms.Timer(components);
            Truser = new global::System.Windows.Forms.TextBox();
            Caudio = new global::System.Windows.Forms.CheckBox();
            CVideo = new global::System.Windows.Forms.CheckBox();
            BHistory = new global::System.Windows.Forms.Button();
            BMessages = new global::System.Windows.Forms.Button();
            GStatusBox = new global::System.Windows.Forms.GroupBox();
            Label32 = new global::System.Windows.Forms.Label();
            Label29 = new global::System.Windows.Forms.Label();
            TSCodec = new global::JCS.ToggleSwitch();
            GAudioStatus = new global::System.Windows.Forms.GroupBox();
            NSperSec = new global::System.Windows.Forms.NumericUpDown();
            Label12 = new global::System.Windows.Forms.Label();
            NASync = new global::System.Windows.Forms.NumericUpDown();
            Label1 = new global::System.Windows.Forms.Label();
            NABuffer = new global::System.Windows.Forms.NumericUpDown();
            Label11 = new global::System.Windows.Forms.Label();
            VideoStats = new global::System.Windows.Forms.GroupBox();
            Nquality = new global::System.Windows.Forms.NumericUpDown();
            Label4 = new global::System.Windows.Forms.Label();
            NFramerate = new global::System.Windows.Forms.NumericUpDown();
            Label8 = new global::System.Windows.Forms.Label();
            Nquesize = new global::System.Windows.Forms.NumericUpDown();
            Label9 = new global::System.Windows.Forms.Label();
            TSyncDiff = new global::System.Windows.Forms.TextBox();
            Label10 = new global::System.Windows.Forms.Label();
            TbadFrames = new global::System.Windows.Forms.TextBox();
            TextBox1 = new global::System.Windows.Forms.TextBox();
            Label5 = new global::System.Windows.Forms.Label();
            Label6 = new global::System.Windows.Forms.Label();
            Label7 = new global::System.Windows.Forms.Label();
            Tframesent = new global::System.Windows.Forms.TextBox();
            TcalledStatus = new global::System.Windows.Forms.TextBox();
            Label2 = new global::System.Windows.Forms.Label();
            Label3 = new global::System.Windows.Forms.Label();
            TCallerStatus = new global::System.Windows.Forms.TextBox();
            BCommand = new global::System.Windows.Forms.Button();
            B1 = new global::System.Windows.Forms.Button();
            B2 = new global::System.Windows.Forms.Button();
            OFD = new global::System.Windows.Forms.OpenFileDialog();
            GPhoneInterface = new global::System.Windows.Forms.GroupBox();
            RingerT = new global::System.Windows.Forms.Timer(components);
            PImage = new global::System.Windows.Forms.PictureBox();
            PDragDrop = new global::System.Windows.Forms.PictureBox();
            PFProgress = new global::System.Windows.Forms.ProgressBar();
            GMessagesI = new global::System.Windows.Forms.GroupBox();
            Tmessage = new global::System.Windows.Forms.TextBox();
            Tto = new global::System.Windows.Forms.TextBox();
            DGMessages = new global::System.Windows.Forms.DataGridView();
            PlayListTitleColumn = new global::System.Windows.Forms.DataGridViewTextBoxColumn();
            MessageImage = new global::System.Windows.Forms.DataGridViewImageColumn();
            PlayListPathColumn = new global::System.Windows.Forms.DataGridViewTextBoxColumn();
            GChatI = new global::System.Windows.Forms.GroupBox();
            TchatTxt = new global::System.Windows.Forms.TextBox();
            DGChat = new global::System.Windows.Forms.DataGridView();
            DataGridViewTextBoxColumn1 = new global::System.Windows.Forms.DataGridViewTextBoxColumn();
            Column1 = new global::System.Windows.Forms.DataGridViewImageColumn();
            DataGridViewTextBoxColumn3 = new global::System.Windows.Forms.DataGridViewTextBoxColumn();
            GPreview = new global::System.Windows.Forms.GroupBox();
            Bmms = new global::System.Windows.Forms.Button();
            cGlocalmodem = new global::System.Windows.Forms.GroupBox();
            LLDerror = new global::System.Windows.Forms.Label();
            LLDReady = new global::System.Windows.Forms.Label();
            LLDBusy = new global::System.Windows.Forms.Label();
            LLDIdle = new global::System.Windows.Forms.Label();
            Label23 = new global::System.Windows.Forms.Label();
            Label22 = new global::System.Windows.Forms.Label();
            Label21 = new global::System.Windows.Forms.Label();
            LMute = new global::System.Windows.Forms.Label();
            Label20 = new global::System.Windows.Forms.Label();
            Bautoanswer = new global::System.Windows.Forms.Button();
            BFileExplorer = new global::System.Windows.Forms.Button();
            ActionButton9 = new global::System.Windows.Forms.Button();
            ActionButton8 = new global::System.Windows.Forms.Button();
            GMediaPlayer = new global::System.Windows.Forms.GroupBox();
            BstopMp3 = new global::System.Windows.Forms.Button();
            Bnextmp3 = new global::System.Windows.Forms.Button();
            Bstartmp3 = new global::System.Windows.Forms.Button();
            LServerMode = new global::System.Windows.Forms.Label();
            TGMusicServer = new global::JCS.ToggleSwitch();
            DGPlayList = new global::System.Windows.Forms.DataGridView();
            DataGridViewTextBoxColumn2 = new global::System.Windows.Forms.DataGridViewTextBoxColumn();
            BVrecord = new global::System.Windows.Forms.Button();
            Button1 = new global::System.Windows.Forms.Button();
            Button2 = new global::System.Windows.Forms.Button();
            GEmojis = new global::System.Windows.Forms.GroupBox();
            EmojiPictureBox13 = new global::System.Windows.Forms.PictureBox();
            EmojiPictureBox12 = new global::System.Windows.Forms.PictureBox();
            EmojiPictureBox11 = new global::System.Windows.Forms.PictureBox();
            EmojiPictureBox10 = new global::System.Windows.Forms.PictureBox();
            EmojiPictureBox9 = new global::System.Windows.Forms.PictureBox();
            EmojiPictureBox8 = new global::System.Windows.Forms.PictureBox();
            EmojiPictureBox7 = new global::System.Windows.Forms.PictureBox();
            EmojiPictureBox6 = new global::System.Windows.Forms.PictureBox();
            EmojiPictureBox5 = new global::System.Windows.Forms.PictureBox();
            EmojiPictureBox4 = new global::System.Windows.Forms.PictureBox();
            EmojiPictureBox3 = new global::System.Windows.Forms.PictureBox();
            EmojiPictureBox2 = new global::System.Windows.Forms.PictureBox();
            EmojiPictureBox1 = new global::System.Windows.Forms.PictureBox();
            EmojiPictureBox0 = new global::System.Windows.Forms.PictureBox();
            Button3 = new global::System.Windows.Forms.Button();
            GHistoryI = new global::System.Windows.Forms.GroupBox();
            DGHistory = new global::System.Windows.Forms.DataGridView();
            Column2 = new global::System.Windows.Forms.DataGridViewTextBoxColumn();
            Column3 = new global::System.Windows.Forms.DataGridViewTextBoxColumn();
            Column4 = new global::System.Windows.Forms.DataGridViewTextBoxColumn();
            Button4 = new global::System.Windows.Forms.Button();
            ColumnButtonRenderer1 = new global::BrightIdeasSoftware.ColumnButtonRenderer();
            GCallServices = new global::System.Windows.Forms.GroupBox();
            LDService = new global::System.Windows.Forms.Label();
            LVService = new global::System.Windows.Forms.Label();
            LAService = new global::System.Windows.Forms.Label();
            Label25 = new global::System.Windows.Forms.Label();
            Label26 = new global::System.Windows.Forms.Label();
            Label27 = new global::System.Windows.Forms.Label();
            Label33 = new global::System.Windows.Forms.Label();
            Label35 = new global::System.Windows.Forms.Label();
            Label34 = new global::System.Windows.Forms.Label();
            Label36 = new global::System.Windows.Forms.Label();
            TGScreen = new global::JCS.ToggleSwitch();
            GVideoInterface.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)PReceiveImage).BeginInit();
            GLoginBox.SuspendLayout();
            GFileExplorer.SuspendLayout();
            GStatusBox.SuspendLayout();
            GAudioStatus.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)NSperSec).BeginInit();
            ((System.ComponentModel.ISupportInitialize)NASync).BeginInit();
            ((System.ComponentModel.ISupportInitialize)NABuffer).BeginInit();
            VideoStats.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)Nquality).BeginInit();
            ((System.ComponentModel.ISupportInitialize)NFramerate).BeginInit();
            ((System.ComponentModel.ISupportInitialize)Nquesize).BeginInit();
            GPhoneInterface.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)PImage).BeginInit();
            ((System.ComponentModel.ISupportInitialize)PDragDrop).BeginInit();
            GMessagesI.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)DGMessages).BeginInit();
            GChatI.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)DGChat).BeginInit();
            GPreview.SuspendLayout();
            cGlocalmodem.SuspendLayout();
            GMediaPlayer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)DGPlayList).BeginInit();
            GEmojis.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)EmojiPictureBox13).BeginInit();
            ((System.ComponentModel.ISupportInitialize)EmojiPictureBox12).BeginInit();
            ((System.ComponentModel.ISupportInitialize)EmojiPictureBox11).BeginInit();
            ((System.ComponentModel.ISupportInitialize)EmojiPictureBox10).BeginInit();
            ((System.ComponentModel.ISupportInitialize)EmojiPictureBox9).BeginInit();
            ((System.ComponentModel.ISupportInitialize)EmojiPictureBox8).BeginInit();
            ((System.ComponentModel.ISupportInitialize)EmojiPictureBox7).BeginInit();
            ((System.ComponentModel.ISupportInitialize)EmojiPictureBox6).BeginInit();
            ((System.ComponentModel.ISupportInitialize)EmojiPictureBox5).BeginInit();
            ((System.ComponentModel.ISupportInitialize)EmojiPictureBox4).BeginInit();
            ((System.ComponentModel.ISupportInitialize)EmojiPictureBox3).BeginInit();
            ((System.ComponentModel.ISupportInitialize)EmojiPictureBox2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)EmojiPictureBox1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)EmojiPictureBox0).BeginInit();
            GHistoryI.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)DGHistory).BeginInit();
            GCallServices.SuspendLayout();
            SuspendLayout();
            // 
            // CBCamera
            // 
            CBCamera.FormattingEnabled = true;
            CBCamera.ItemHeight = 13;
            CBCamera.Location = new global::System.Drawing.Point(125, 36);
            CBCamera.Name = "CBCamera";
            CBCamera.Size = new global::System.Drawing.Size(157, 21);
            CBCamera.TabIndex = 10;
            // 
            // Btoken
            // 
            Btoken.BackColor = global::System.Drawing.Color.DimGray;
            Btoken.FlatStyle = global::System.Windows.Forms.FlatStyle.Flat;
            Btoken.ForeColor = global::System.Drawing.Color.FromArgb(0, 0, 64);
            Btoken.Location = new global::System.Drawing.Point(9, 333);
            Btoken.Name = "Btoken";
            Btoken.Size = new global::System.Drawing.Size(273, 38);
            Btoken.TabIndex = 70;
            Btoken.Text = "LOG IN";
            Btoken.UseVisualStyleBackColor = false;
            // 
            // TLuser
            // 
            TLuser.Location = new global::System.Drawing.Point(125, 13);
            TLuser.Name = "TLuser";
            TLuser.Size = new global::System.Drawing.Size(157, 20);
            TLuser.TabIndex = 1;
            TLuser.TextAlign = global::System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // CBMic
            // 
            CBMic.FormattingEnabled = true;
            CBMic.ItemHeight = 13;
            CBMic.Location = new global::System.Drawing.Point(125, 60);
            CBMic.Name = "CBMic";
            CBMic.Size = new global::System.Drawing.Size(157, 21);
            CBMic.TabIndex = 20;
            // 
            // CBout
            // 
            CBout.FormattingEnabled = true;
            CBout.ItemHeight = 13;
            CBout.Location = new global::System.Drawing.Point(125, 84);
            CBout.Name = "CBout";
            CBout.Size = new global::System.Drawing.Size(157, 21);
            CBout.TabIndex = 30;
            // 
            // GVideoInterface
            // 
            GVideoInterface.BackColor = global::System.Drawing.Color.Black;
            GVideoInterface.Controls.Add(PReceiveImage);
            GVideoInterface.Location = new global::System.Drawing.Point(295, 0);
            GVideoInterface.Name = "GVideoInterface";
            GVideoInterface.Size = new global::System.Drawing.Size(460, 375);
            GVideoInterface.TabIndex = 28;
            GVideoInterface.TabStop = false;
            // 
            // PReceiveImage
            // 
            PReceiveImage.Dock = global::System.Windows.Forms.DockStyle.Fill;
            PReceiveImage.Location = new global::System.Drawing.Point(3, 16);
            PReceiveImage.Name = "PReceiveImage";
            PReceiveImage.Size = new global::System.Drawing.Size(454, 356);
            PReceiveImage.SizeMode = global::System.Windows.Forms.PictureBoxSizeMode.Zoom;
            PReceiveImage.TabIndex = 0;
            PReceiveImage.TabStop = false;
            // 
            // TtoCall
            // 
            TtoCall.BackColor = global::System.Drawing.Color.FromArgb(64, 80, 64);
            TtoCall.BorderStyle = global::System.Windows.Forms.BorderStyle.FixedSingle;
            TtoCall.Font = new global::System.Drawing.Font("Arial", 18f, global::System.Drawing.FontStyle.Bold|global::System.Drawing.FontStyle.Italic, global::System.Drawing.GraphicsUnit.Point, 0);
            TtoCall.Location = new global::System.Drawing.Point(246, 334);
            TtoCall.Name = "TtoCall";
            TtoCall.Size = new global::System.Drawing.Size(214, 35);
            TtoCall.TabIndex = 1039;
            TtoCall.TextAlign = global::System.Windows.Forms.HorizontalAlignment.Center;
            TtoCall.Visible = false;
            // 
            // lstatus
            // 
            lstatus.BackColor = global::System.Drawing.Color.Transparent;
            lstatus.Font = new global::System.Drawing.Font("Cascadia Code SemiBold", 14.25f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, 0);
            lstatus.ForeColor = global::System.Drawing.Color.Black;
            lstatus.Location = new global::System.Drawing.Point(115, 235);
            lstatus.Name = "lstatus";
            lstatus.Size = new global::System.Drawing.Size(236, 35);
            lstatus.TabIndex = 1040;
            lstatus.Text = "xServer Status";
            lstatus.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Lbackground
            // 
            Lbackground.BackColor = global::System.Drawing.Color.Transparent;
            Lbackground.Font = new global::System.Drawing.Font("Cascadia Code SemiBold", 14.25f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, 0);
            Lbackground.ForeColor = global::System.Drawing.Color.Black;
            Lbackground.Location = new global::System.Drawing.Point(6, 342);
            Lbackground.Name = "Lbackground";
            Lbackground.Size = new global::System.Drawing.Size(247, 27);
            Lbackground.TabIndex = 1038;
            Lbackground.Text = "Please Enter xTel ID";
            Lbackground.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
            Lbackground.Visible = false;
            // 
            // Ldate
            // 
            Ldate.Font = new global::System.Drawing.Font("Cascadia Mono", 27.75f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, 0);
            Ldate.ForeColor = global::System.Drawing.Color.Black;
            Ldate.Location = new global::System.Drawing.Point(66, 188);
            Ldate.Name = "Ldate";
            Ldate.Size = new global::System.Drawing.Size(335, 47);
            Ldate.TabIndex = 1037;
            Ldate.Text = "Jan 1, 2020";
            Ldate.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // LCallerid
            // 
            LCallerid.BackColor = global::System.Drawing.Color.Transparent;
            LCallerid.Font = new global::System.Drawing.Font("Cascadia Code SemiBold", 14.25f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, 0);
            LCallerid.ForeColor = global::System.Drawing.Color.Black;
            LCallerid.Location = new global::System.Drawing.Point(2, 9);
            LCallerid.Name = "LCallerid";
            LCallerid.Size = new global::System.Drawing.Size(268, 35);
            LCallerid.TabIndex = 1036;
            LCallerid.Text = "Caller Id";
            LCallerid.TextAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ltime
            // 
            ltime.AutoSize = true;
            ltime.Font = new global::System.Drawing.Font("Cascadia Mono", 48f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, 0);
            ltime.ForeColor = global::System.Drawing.Color.Black;
            ltime.Location = new global::System.Drawing.Point(60, 103);
            ltime.Name = "ltime";
            ltime.Size = new global::System.Drawing.Size(341, 85);
            ltime.TabIndex = 1031;
            ltime.Text = "12:00:00";
            ltime.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // LCallStatus
            // 
            LCallStatus.BackColor = global::System.Drawing.Color.Transparent;
            LCallStatus.Font = new global::System.Drawing.Font("Cascadia Code SemiBold", 14.25f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, 0);
            LCallStatus.ForeColor = global::System.Drawing.Color.Black;
            LCallStatus.Location = new global::System.Drawing.Point(276, 9);
            LCallStatus.Name = "LCallStatus";
            LCallStatus.Size = new global::System.Drawing.Size(143, 35);
            LCallStatus.TabIndex = 19;
            LCallStatus.Text = "Call Status";
            LCallStatus.TextAlign = global::System.Drawing.ContentAlignment.MiddleRight;
            // 
            // GLoginBox
            // 
            GLoginBox.BackColor = global::System.Drawing.Color.FromArgb(0, 0, 64);
            GLoginBox.Controls.Add(Label28);
            GLoginBox.Controls.Add(BDallowed);
            GLoginBox.Controls.Add(BVallowed);
            GLoginBox.Controls.Add(Baallowed);
            GLoginBox.Controls.Add(Label24);
            GLoginBox.Controls.Add(Label30);
            GLoginBox.Controls.Add(Label31);
            GLoginBox.Controls.Add(MtuBox);
            GLoginBox.Controls.Add(Label19);
            GLoginBox.Controls.Add(TsipServerip);
            GLoginBox.Controls.Add(Txserverip);
            GLoginBox.Controls.Add(Label18);
            GLoginBox.Controls.Add(Label17);
            GLoginBox.Controls.Add(Label16);
            GLoginBox.Controls.Add(Label15);
            GLoginBox.Controls.Add(Label14);
            GLoginBox.Controls.Add(Label13);
            GLoginBox.Controls.Add(Btoken);
            GLoginBox.Controls.Add(TLuser);
            GLoginBox.Controls.Add(CBCamera);
            GLoginBox.Controls.Add(CBMic);
            GLoginBox.Controls.Add(CBout);
            GLoginBox.ForeColor = global::System.Drawing.Color.FromArgb(255, 255, 192);
            GLoginBox.Location = new global::System.Drawing.Point(0, 0);
            GLoginBox.Name = "GLoginBox";
            GLoginBox.Size = new global::System.Drawing.Size(288, 380);
            GLoginBox.TabIndex = 8;
            GLoginBox.TabStop = false;
            GLoginBox.Text = "Settings";
            // 
            // Label28
            // 
            Label28.Font = new global::System.Drawing.Font("Verdana", 12f, global::System.Drawing.FontStyle.Italic, global::System.Drawing.GraphicsUnit.Point, 0);
            Label28.Location = new global::System.Drawing.Point(13, 191);
            Label28.Name = "Label28";
            Label28.Size = new global::System.Drawing.Size(106, 40);
            Label28.TabIndex = 1061;
            Label28.Text = "Services Authorized";
            Label28.TextAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // BDallowed
            // 
            BDallowed.BackColor = global::System.Drawing.Color.FromArgb(0, 64, 0);
            BDallowed.FlatStyle = global::System.Windows.Forms.FlatStyle.Flat;
            BDallowed.ForeColor = global::System.Drawing.Color.Silver;
            BDallowed.Location = new global::System.Drawing.Point(235, 213);
            BDallowed.Name = "BDallowed";
            BDallowed.Size = new global::System.Drawing.Size(44, 13);
            BDallowed.TabIndex = 1060;
            BDallowed.UseVisualStyleBackColor = false;
            // 
            // BVallowed
            // 
            BVallowed.BackColor = global::System.Drawing.Color.FromArgb(0, 64, 0);
            BVallowed.FlatStyle = global::System.Windows.Forms.FlatStyle.Flat;
            BVallowed.ForeColor = global::System.Drawing.Color.Silver;
            BVallowed.Location = new global::System.Drawing.Point(185, 213);
            BVallowed.Name = "BVallowed";
            BVallowed.Size = new global::System.Drawing.Size(44, 13);
            BVallowed.TabIndex = 1059;
            BVallowed.UseVisualStyleBackColor = false;
            // 
            // Baallowed
            // 
            Baallowed.BackColor = global::System.Drawing.Color.FromArgb(0, 64, 0);
            Baallowed.FlatStyle = global::System.Windows.Forms.FlatStyle.Flat;
            Baallowed.ForeColor = global::System.Drawing.Color.Silver;
            Baallowed.Location = new global::System.Drawing.Point(135, 213);
            Baallowed.Name = "Baallowed";
            Baallowed.Size = new global::System.Drawing.Size(44, 13);
            Baallowed.TabIndex = 1058;
            Baallowed.UseVisualStyleBackColor = false;
            // 
            // Label24
            // 
            Label24.Location = new global::System.Drawing.Point(180, 197);
            Label24.Name = "Label24";
            Label24.Size = new global::System.Drawing.Size(52, 12);
            Label24.TabIndex = 1057;
            Label24.Text = "Video";
            Label24.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Label30
            // 
            Label30.Location = new global::System.Drawing.Point(235, 197);
            Label30.Name = "Label30";
            Label30.Size = new global::System.Drawing.Size(44, 12);
            Label30.TabIndex = 1056;
            Label30.Text = "Data";
            Label30.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Label31
            // 
            Label31.Location = new global::System.Drawing.Point(132, 197);
            Label31.Name = "Label31";
            Label31.Size = new global::System.Drawing.Size(47, 12);
            Label31.TabIndex = 1055;
            Label31.Text = "Audio";
            Label31.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // MtuBox
            // 
            MtuBox.Location = new global::System.Drawing.Point(185, 162);
            MtuBox.Name = "MtuBox";
            MtuBox.Size = new global::System.Drawing.Size(97, 20);
            MtuBox.TabIndex = 60;
            MtuBox.Text = "1200";
            MtuBox.TextAlign = global::System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // Label19
            // 
            Label19.Font = new global::System.Drawing.Font("Verdana", 12f, global::System.Drawing.FontStyle.Italic, global::System.Drawing.GraphicsUnit.Point, 0);
            Label19.Location = new global::System.Drawing.Point(9, 162);
            Label19.Name = "Label19";
            Label19.Size = new global::System.Drawing.Size(170, 20);
            Label19.TabIndex = 30;
            Label19.Text = "Max Trans Unit";
            Label19.TextAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // TsipServerip
            // 
            TsipServerip.Location = new global::System.Drawing.Point(125, 136);
            TsipServerip.Name = "TsipServerip";
            TsipServerip.Size = new global::System.Drawing.Size(157, 20);
            TsipServerip.TabIndex = 50;
            TsipServerip.Text = "203.0.113.10";
            TsipServerip.TextAlign = global::System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // Txserverip
            // 
            Txserverip.Location = new global::System.Drawing.Point(125, 110);
            Txserverip.Name = "Txserverip";
            Txserverip.Size = new global::System.Drawing.Size(157, 20);
            Txserverip.TabIndex = 40;
            Txserverip.Text = "203.0.113.11";
            Txserverip.TextAlign = global::System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // Label18
            // 
            Label18.Font = new global::System.Drawing.Font("Verdana", 12f, global::System.Drawing.FontStyle.Italic, global::System.Drawing.GraphicsUnit.Point, 0);
            Label18.Location = new global::System.Drawing.Point(9, 136);
            Label18.Name = "Label18";
            Label18.Size = new global::System.Drawing.Size(110, 20);
            Label18.TabIndex = 27;
            Label18.Text = "Sip Server";
            Label18.TextAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Label17
            // 
            Label17.Font = new global::System.Drawing.Font("Verdana", 12f, global::System.Drawing.FontStyle.Italic, global::System.Drawing.GraphicsUnit.Point, 0);
            Label17.Location = new global::System.Drawing.Point(9, 111);
            Label17.Name = "Label17";
            Label17.Size = new global::System.Drawing.Size(110, 20);
            Label17.TabIndex = 26;
            Label17.Text = "XServer";
            Label17.TextAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Label16
            // 
            Label16.Font = new global::System.Drawing.Font("Verdana", 12f, global::System.Drawing.FontStyle.Italic, global::System.Drawing.GraphicsUnit.Point, 0);
            Label16.Location = new global::System.Drawing.Point(9, 87);
            Label16.Name = "Label16";
            Label16.Size = new global::System.Drawing.Size(110, 20);
            Label16.TabIndex = 25;
            Label16.Text = "Speakers";
            Label16.TextAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Label15
            // 
            Label15.Font = new global::System.Drawing.Font("Verdana", 12f, global::System.Drawing.FontStyle.Italic, global::System.Drawing.GraphicsUnit.Point, 0);
            Label15.Location = new global::System.Drawing.Point(9, 63);
            Label15.Name = "Label15";
            Label15.Size = new global::System.Drawing.Size(110, 20);
            Label15.TabIndex = 24;
            Label15.Text = "Microphone";
            Label15.TextAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Label14
            // 
            Label14.Font = new global::System.Drawing.Font("Verdana", 12f, global::System.Drawing.FontStyle.Italic, global::System.Drawing.GraphicsUnit.Point, 0);
            Label14.Location = new global::System.Drawing.Point(9, 37);
            Label14.Name = "Label14";
            Label14.Size = new global::System.Drawing.Size(110, 20);
            Label14.TabIndex = 23;
            Label14.Text = "Web Cam";
            Label14.TextAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Label13
            // 
            Label13.Font = new global::System.Drawing.Font("Verdana", 12f, global::System.Drawing.FontStyle.Italic, global::System.Drawing.GraphicsUnit.Point, 0);
            Label13.Location = new global::System.Drawing.Point(9, 13);
            Label13.Name = "Label13";
            Label13.Size = new global::System.Drawing.Size(110, 20);
            Label13.TabIndex = 22;
            Label13.Text = "User ID";
            Label13.TextAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // GFileExplorer
            // 
            GFileExplorer.BackColor = global::System.Drawing.Color.Black;
            GFileExplorer.Controls.Add(TVRemote);
            GFileExplorer.ForeColor = global::System.Drawing.Color.White;
            GFileExplorer.Location = new global::System.Drawing.Point(775, 385);
            GFileExplorer.Name = "GFileExplorer";
            GFileExplorer.Size = new global::System.Drawing.Size(288, 380);
            GFileExplorer.TabIndex = 71;
            GFileExplorer.TabStop = false;
            GFileExplorer.Text = "File View";
            // 
            // TVRemote
            // 
            TVRemote.BackColor = global::System.Drawing.Color.Black;
            TVRemote.Dock = global::System.Windows.Forms.DockStyle.Fill;
            TVRemote.ForeColor = global::System.Drawing.Color.White;
            TVRemote.LineColor = global::System.Drawing.Color.White;
            TVRemote.Location = new global::System.Drawing.Point(3, 16);
            TVRemote.Name = "TVRemote";
            TVRemote.Size = new global::System.Drawing.Size(282, 361);
            TVRemote.TabIndex = 0;
            // 
            // IdleTimer
            // 
            IdleTimer.Interval = 800;
            // 
            // Truser
            // 
            Truser.BackColor = global::System.Drawing.Color.FromArgb(64, 0, 0);
            Truser.BorderStyle = global::System.Windows.Forms.BorderStyle.None;
            Truser.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 12f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, 0);
            Truser.ForeColor = global::System.Drawing.Color.FromArgb(255, 255, 192);
            Truser.Location = new global::System.Drawing.Point(35, 21);
            Truser.Name = "Truser";
            Truser.Size = new global::System.Drawing.Size(221, 19);
            Truser.TabIndex = 17;
            Truser.Text = "Enter Caller Name";
            Truser.TextAlign = global::System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // Caudio
            // 
            Caudio.Appearance = global::System.Windows.Forms.Appearance.Button;
            Caudio.BackColor = global::System.Drawing.Color.Black;
            Caudio.CheckAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
            Caudio.Checked = true;
            Caudio.CheckState = global::System.Windows.Forms.CheckState.Checked;
            Caudio.FlatStyle = global::System.Windows.Forms.FlatStyle.Flat;
            Caudio.ForeColor = global::System.Drawing.Color.FromArgb(128, 255, 128);
            Caudio.Location = new global::System.Drawing.Point(6, 163);
            Caudio.Name = "Caudio";
            Caudio.Size = new global::System.Drawing.Size(115, 23);
            Caudio.TabIndex = 21;
            Caudio.Text = "Audio On";
            Caudio.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
            Caudio.UseVisualStyleBackColor = false;
            // 
            // CVideo
            // 
            CVideo.Appearance = global::System.Windows.Forms.Appearance.Button;
            CVideo.BackColor = global::System.Drawing.Color.Black;
            CVideo.CheckAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
            CVideo.Checked = true;
            CVideo.CheckState = global::System.Windows.Forms.CheckState.Checked;
            CVideo.FlatStyle = global::System.Windows.Forms.FlatStyle.Flat;
            CVideo.ForeColor = global::System.Drawing.Color.FromArgb(128, 255, 128);
            CVideo.Location = new global::System.Drawing.Point(6, 164);
            CVideo.Name = "CVideo";
            CVideo.Size = new global::System.Drawing.Size(115, 23);
            CVideo.TabIndex = 20;
            CVideo.Text = "Video On";
            CVideo.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
            CVideo.UseVisualStyleBackColor = false;
            // 
            // BHistory
            // 
            BHistory.BackColor = global::System.Drawing.Color.Black;
            BHistory.FlatStyle = global::System.Windows.Forms.FlatStyle.Flat;
            BHistory.Font = new global::System.Drawing.Font("DejaVu Sans", 9.75f, global::System.Drawing.FontStyle.Bold|global::System.Drawing.FontStyle.Italic, global::System.Drawing.GraphicsUnit.Point, 0);
            BHistory.ForeColor = global::System.Drawing.Color.FromArgb(204, 224, 204);
            BHistory.Location = new global::System.Drawing.Point(185, 385);
            BHistory.Name = "BHistory";
            BHistory.Size = new global::System.Drawing.Size(103, 23);
            BHistory.TabIndex = 100;
            BHistory.Text = "History";
            BHistory.UseVisualStyleBackColor = false;
            // 
            // BMessages
            // 
            BMessages.BackColor = global::System.Drawing.Color.Black;
            BMessages.FlatStyle = global::System.Windows.Forms.FlatStyle.Flat;
            BMessages.Font = new global::System.Drawing.Font("DejaVu Sans", 9.75f, global::System.Drawing.FontStyle.Bold|global::System.Drawing.FontStyle.Italic, global::System.Drawing.GraphicsUnit.Point, 0);
            BMessages.ForeColor = global::System.Drawing.Color.FromArgb(204, 224, 204);
            BMessages.Location = new global::System.Drawing.Point(295, 385);
            BMessages.Name = "BMessages";
            BMessages.Size = new global::System.Drawing.Size(102, 23);
            BMessages.TabIndex = 110;
            BMessages.Text = "Messages";
            BMessages.UseVisualStyleBackColor = false;
            // 
            // GStatusBox
            // 
            GStatusBox.BackgroundImage = global::CalteTec.My.Resources.Resources.unsplashbackground;
            GStatusBox.BackgroundImageLayout = global::System.Windows.Forms.ImageLayout.None;
            GStatusBox.CausesValidation = false;
            GStatusBox.Controls.Add(Label34);
            GStatusBox.Controls.Add(Label36);
            GStatusBox.Controls.Add(TGScreen);
            GStatusBox.Controls.Add(Label32);
            GStatusBox.Controls.Add(Label29);
            GStatusBox.Controls.Add(TSCodec);
            GStatusBox.Controls.Add(GAudioStatus);
            GStatusBox.Controls.Add(VideoStats);
            GStatusBox.Controls.Add(Truser);
            GStatusBox.Controls.Add(TSyncDiff);
            GStatusBox.Controls.Add(Label10);
            GStatusBox.Controls.Add(TbadFrames);
            GStatusBox.Controls.Add(TextBox1);
            GStatusBox.Controls.Add(Label5);
            GStatusBox.Controls.Add(Label6);
            GStatusBox.Controls.Add(Label7);
            GStatusBox.Controls.Add(Tframesent);
            GStatusBox.Controls.Add(TcalledStatus);
            GStatusBox.Controls.Add(Label2);
            GStatusBox.Controls.Add(Label3);
            GStatusBox.Controls.Add(TCallerStatus);
            GStatusBox.ForeColor = global::System.Drawing.Color.FromArgb(255, 224, 192);
            GStatusBox.Location = new global::System.Drawing.Point(0, 0);
            GStatusBox.Name = "GStatusBox";
            GStatusBox.Size = new global::System.Drawing.Size(288, 380);
            GStatusBox.TabIndex = 28;
            GStatusBox.TabStop = false;
            GStatusBox.Visible = false;
            // 
            // Label32
            // 
            Label32.BackColor = global::System.Drawing.Color.Transparent;
            Label32.ForeColor = global::System.Drawing.Color.FromArgb(255, 192, 128);
            Label32.Location = new global::System.Drawing.Point(247, 350);
            Label32.Name = "Label32";
            Label32.Size = new global::System.Drawing.Size(35, 13);
            Label32.TabIndex = 45;
            Label32.Text = "Alaw";
            Label32.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Label29
            // 
            Label29.BackColor = global::System.Drawing.Color.Transparent;
            Label29.ForeColor = global::System.Drawing.Color.FromArgb(255, 192, 128);
            Label29.Location = new global::System.Drawing.Point(158, 350);
            Label29.Name = "Label29";
            Label29.Size = new global::System.Drawing.Size(40, 13);
            Label29.TabIndex = 44;
            Label29.Text = "Speex";
            Label29.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // TSCodec
            // 
            TSCodec.Location = new global::System.Drawing.Point(204, 348);
            TSCodec.Name = "TSCodec";
            TSCodec.OffFont = new global::System.Drawing.Font("Microsoft Sans Serif", 8.25f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, 0);
            TSCodec.OnFont = new global::System.Drawing.Font("Microsoft Sans Serif", 8.25f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, 0);
            TSCodec.Size = new global::System.Drawing.Size(41, 20);
            TSCodec.Style = global::JCS.ToggleSwitch.ToggleSwitchStyle.Modern;
            TSCodec.TabIndex = 43;
            // 
            // GAudioStatus
            // 
            GAudioStatus.BackColor = global::System.Drawing.Color.Transparent;
            GAudioStatus.Controls.Add(NSperSec);
            GAudioStatus.Controls.Add(Label12);
            GAudioStatus.Controls.Add(NASync);
            GAudioStatus.Controls.Add(Label1);
            GAudioStatus.Controls.Add(NABuffer);
            GAudioStatus.Controls.Add(Label11);
            GAudioStatus.Controls.Add(Caudio);
            GAudioStatus.Location = new global::System.Drawing.Point(155, 147);
            GAudioStatus.Name = "GAudioStatus";
            GAudioStatus.Size = new global::System.Drawing.Size(127, 192);
            GAudioStatus.TabIndex = 42;
            GAudioStatus.TabStop = false;
            // 
            // NSperSec
            // 
            NSperSec.BackColor = global::System.Drawing.Color.FromArgb(64, 0, 0);
            NSperSec.ForeColor = global::System.Drawing.Color.FromArgb(255, 255, 192);
            NSperSec.Increment = new decimal(new int[] { 200, 0, 0, 0 });
            NSperSec.Location = new global::System.Drawing.Point(20, 111);
            NSperSec.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            NSperSec.Minimum = new decimal(new int[] { 8000, 0, 0, 0 });
            NSperSec.Name = "NSperSec";
            NSperSec.Size = new global::System.Drawing.Size(87, 20);
            NSperSec.TabIndex = 43;
            NSperSec.TextAlign = global::System.Windows.Forms.HorizontalAlignment.Center;
            NSperSec.Value = new decimal(new int[] { 8100, 0, 0, 0 });
            // 
            // Label12
            // 
            Label12.BackColor = global::System.Drawing.Color.Transparent;
            Label12.ForeColor = global::System.Drawing.Color.FromArgb(255, 192, 128);
            Label12.Location = new global::System.Drawing.Point(20, 139);
            Label12.Name = "Label12";
            Label12.Size = new global::System.Drawing.Size(87, 13);
            Label12.TabIndex = 44;
            Label12.Text = "Sample/Sec";
            Label12.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // NASync
            // 
            NASync.BackColor = global::System.Drawing.Color.FromArgb(64, 0, 0);
            NASync.ForeColor = global::System.Drawing.Color.FromArgb(255, 255, 192);
            NASync.Increment = new decimal(new int[] { 5, 0, 0, 0 });
            NASync.Location = new global::System.Drawing.Point(20, 14);
            NASync.Minimum = new decimal(new int[] { 5, 0, 0, 0 });
            NASync.Name = "NASync";
            NASync.Size = new global::System.Drawing.Size(87, 20);
            NASync.TabIndex = 39;
            NASync.TextAlign = global::System.Windows.Forms.HorizontalAlignment.Center;
            NASync.Value = new decimal(new int[] { 75, 0, 0, 0 });
            // 
            // Label1
            // 
            Label1.BackColor = global::System.Drawing.Color.Transparent;
            Label1.ForeColor = global::System.Drawing.Color.FromArgb(255, 192, 128);
            Label1.Location = new global::System.Drawing.Point(20, 42);
            Label1.Name = "Label1";
            Label1.Size = new global::System.Drawing.Size(87, 13);
            Label1.TabIndex = 40;
            Label1.Text = "Sync  ms";
            Label1.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // NABuffer
            // 
            NABuffer.BackColor = global::System.Drawing.Color.FromArgb(64, 0, 0);
            NABuffer.ForeColor = global::System.Drawing.Color.FromArgb(255, 255, 192);
            NABuffer.Increment = new decimal(new int[] { 20, 0, 0, 0 });
            NABuffer.Location = new global::System.Drawing.Point(20, 63);
            NABuffer.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            NABuffer.Minimum = new decimal(new int[] { 100, 0, 0, 0 });
            NABuffer.Name = "NABuffer";
            NABuffer.Size = new global::System.Drawing.Size(87, 20);
            NABuffer.TabIndex = 41;
            NABuffer.TextAlign = global::System.Windows.Forms.HorizontalAlignment.Center;
            NABuffer.Value = new decimal(new int[] { 860, 0, 0, 0 });
            // 
            // Label11
            // 
            Label11.BackColor = global::System.Drawing.Color.Transparent;
            Label11.ForeColor = global::System.Drawing.Color.FromArgb(255, 192, 128);
            Label11.Location = new global::System.Drawing.Point(20, 91);
            Label11.Name = "Label11";
            Label11.Size = new global::System.Drawing.Size(87, 13);
            Label11.TabIndex = 42;
            Label11.Text = "Buffer Size";
            Label11.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // VideoStats
            // 
            VideoStats.BackColor = global::System.Drawing.Color.Transparent;
            VideoStats.Controls.Add(CVideo);
            VideoStats.Controls.Add(Nquality);
            VideoStats.Controls.Add(Label4);
            VideoStats.Controls.Add(NFramerate);
            VideoStats.Controls.Add(Label8);
            VideoStats.Controls.Add(Nquesize);
            VideoStats.Controls.Add(Label9);
            VideoStats.Location = new global::System.Drawing.Point(22, 147);
            VideoStats.Name = "VideoStats";
            VideoStats.Size = new global::System.Drawing.Size(127, 192);
            VideoStats.TabIndex = 41;
            VideoStats.TabStop = false;
            // 
            // Nquality
            // 
            Nquality.BackColor = global::System.Drawing.Color.FromArgb(64, 0, 0);
            Nquality.ForeColor = global::System.Drawing.Color.FromArgb(255, 255, 192);
            Nquality.Location = new global::System.Drawing.Point(20, 14);
            Nquality.Minimum = new decimal(new int[] { 10, 0, 0, 0 });
            Nquality.Name = "Nquality";
            Nquality.Size = new global::System.Drawing.Size(87, 20);
            Nquality.TabIndex = 26;
            Nquality.TextAlign = global::System.Windows.Forms.HorizontalAlignment.Center;
            Nquality.Value = new decimal(new int[] { 50, 0, 0, 0 });
            // 
            // Label4
            // 
            Label4.BackColor = global::System.Drawing.Color.Transparent;
            Label4.ForeColor = global::System.Drawing.Color.FromArgb(255, 192, 128);
            Label4.Location = new global::System.Drawing.Point(20, 42);
            Label4.Name = "Label4";
            Label4.Size = new global::System.Drawing.Size(87, 13);
            Label4.TabIndex = 27;
            Label4.Text = "Video Quality";
            Label4.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // NFramerate
            // 
            NFramerate.BackColor = global::System.Drawing.Color.FromArgb(64, 0, 0);
            NFramerate.ForeColor = global::System.Drawing.Color.FromArgb(255, 255, 192);
            NFramerate.Increment = new decimal(new int[] { 5, 0, 0, 0 });
            NFramerate.Location = new global::System.Drawing.Point(20, 63);
            NFramerate.Maximum = new decimal(new int[] { 500, 0, 0, 0 });
            NFramerate.Minimum = new decimal(new int[] { 10, 0, 0, 0 });
            NFramerate.Name = "NFramerate";
            NFramerate.Size = new global::System.Drawing.Size(87, 20);
            NFramerate.TabIndex = 35;
            NFramerate.TextAlign = global::System.Windows.Forms.HorizontalAlignment.Center;
            NFramerate.Value = new decimal(new int[] { 50, 0, 0, 0 });
            // 
            // Label8
            // 
            Label8.BackColor = global::System.Drawing.Color.Transparent;
            Label8.ForeColor = global::System.Drawing.Color.FromArgb(255, 192, 128);
            Label8.Location = new global::System.Drawing.Point(20, 91);
            Label8.Name = "Label8";
            Label8.Size = new global::System.Drawing.Size(87, 13);
            Label8.TabIndex = 36;
            Label8.Text = "FrameRate";
            Label8.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Nquesize
            // 
            Nquesize.BackColor = global::System.Drawing.Color.FromArgb(64, 0, 0);
            Nquesize.ForeColor = global::System.Drawing.Color.FromArgb(255, 255, 192);
            Nquesize.Location = new global::System.Drawing.Point(20, 112);
            Nquesize.Maximum = new decimal(new int[] { 20, 0, 0, 0 });
            Nquesize.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            Nquesize.Name = "Nquesize";
            Nquesize.Size = new global::System.Drawing.Size(87, 20);
            Nquesize.TabIndex = 37;
            Nquesize.TextAlign = global::System.Windows.Forms.HorizontalAlignment.Center;
            Nquesize.Value = new decimal(new int[] { 2, 0, 0, 0 });
            // 
            // Label9
            // 
            Label9.BackColor = global::System.Drawing.Color.Transparent;
            Label9.ForeColor = global::System.Drawing.Color.FromArgb(255, 192, 128);
            Label9.Location = new global::System.Drawing.Point(20, 140);
            Label9.Name = "Label9";
            Label9.Size = new global::System.Drawing.Size(87, 13);
            Label9.TabIndex = 38;
            Label9.Text = "QueueSize";
            Label9.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // TSyncDiff
            // 
            TSyncDiff.BackColor = global::System.Drawing.Color.FromArgb(64, 0, 0);
            TSyncDiff.ForeColor = global::System.Drawing.Color.FromArgb(255, 255, 192);
            TSyncDiff.Location = new global::System.Drawing.Point(200, 96);
            TSyncDiff.Name = "TSyncDiff";
            TSyncDiff.Size = new global::System.Drawing.Size(67, 20);
            TSyncDiff.TabIndex = 40;
            TSyncDiff.TextAlign = global::System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // Label10
            // 
            Label10.BackColor = global::System.Drawing.Color.Transparent;
            Label10.ForeColor = global::System.Drawing.Color.FromArgb(255, 192, 128);
            Label10.Location = new global::System.Drawing.Point(201, 119);
            Label10.Name = "Label10";
            Label10.Size = new global::System.Drawing.Size(66, 13);
            Label10.TabIndex = 39;
            Label10.Text = "Sync Difference";
            Label10.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // TbadFrames
            // 
            TbadFrames.BackColor = global::System.Drawing.Color.FromArgb(64, 0, 0);
            TbadFrames.ForeColor = global::System.Drawing.Color.FromArgb(255, 255, 192);
            TbadFrames.Location = new global::System.Drawing.Point(116, 97);
            TbadFrames.Name = "TbadFrames";
            TbadFrames.Size = new global::System.Drawing.Size(66, 20);
            TbadFrames.TabIndex = 34;
            TbadFrames.TextAlign = global::System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // TextBox1
            // 
            TextBox1.BackColor = global::System.Drawing.Color.FromArgb(64, 0, 0);
            TextBox1.ForeColor = global::System.Drawing.Color.FromArgb(255, 255, 192);
            TextBox1.Location = new global::System.Drawing.Point(200, 57);
            TextBox1.Name = "TextBox1";
            TextBox1.Size = new global::System.Drawing.Size(66, 20);
            TextBox1.TabIndex = 30;
            TextBox1.TextAlign = global::System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // Label5
            // 
            Label5.AutoSize = true;
            Label5.BackColor = global::System.Drawing.Color.Transparent;
            Label5.ForeColor = global::System.Drawing.Color.FromArgb(255, 192, 128);
            Label5.Location = new global::System.Drawing.Point(119, 120);
            Label5.Name = "Label5";
            Label5.Size = new global::System.Drawing.Size(63, 13);
            Label5.TabIndex = 33;
            Label5.Text = "Bad Frames";
            // 
            // Label6
            // 
            Label6.AutoSize = true;
            Label6.BackColor = global::System.Drawing.Color.Transparent;
            Label6.ForeColor = global::System.Drawing.Color.FromArgb(255, 192, 128);
            Label6.Location = new global::System.Drawing.Point(33, 120);
            Label6.Name = "Label6";
            Label6.Size = new global::System.Drawing.Size(66, 13);
            Label6.TabIndex = 29;
            Label6.Text = "Frames Sent";
            // 
            // Label7
            // 
            Label7.AutoSize = true;
            Label7.BackColor = global::System.Drawing.Color.Transparent;
            Label7.ForeColor = global::System.Drawing.Color.FromArgb(255, 192, 128);
            Label7.Location = new global::System.Drawing.Point(199, 80);
            Label7.Name = "Label7";
            Label7.Size = new global::System.Drawing.Size(67, 13);
            Label7.TabIndex = 31;
            Label7.Text = "Frames Rec.";
            // 
            // Tframesent
            // 
            Tframesent.BackColor = global::System.Drawing.Color.FromArgb(64, 0, 0);
            Tframesent.ForeColor = global::System.Drawing.Color.FromArgb(255, 255, 192);
            Tframesent.Location = new global::System.Drawing.Point(33, 97);
            Tframesent.Name = "Tframesent";
            Tframesent.Size = new global::System.Drawing.Size(66, 20);
            Tframesent.TabIndex = 28;
            Tframesent.TextAlign = global::System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // TcalledStatus
            // 
            TcalledStatus.BackColor = global::System.Drawing.Color.FromArgb(64, 0, 0);
            TcalledStatus.ForeColor = global::System.Drawing.Color.FromArgb(255, 255, 192);
            TcalledStatus.Location = new global::System.Drawing.Point(113, 57);
            TcalledStatus.Name = "TcalledStatus";
            TcalledStatus.Size = new global::System.Drawing.Size(66, 20);
            TcalledStatus.TabIndex = 22;
            TcalledStatus.TextAlign = global::System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // Label2
            // 
            Label2.AutoSize = true;
            Label2.BackColor = global::System.Drawing.Color.Transparent;
            Label2.ForeColor = global::System.Drawing.Color.FromArgb(255, 192, 128);
            Label2.Location = new global::System.Drawing.Point(30, 80);
            Label2.Name = "Label2";
            Label2.Size = new global::System.Drawing.Size(66, 13);
            Label2.TabIndex = 14;
            Label2.Text = "Caller Status";
            // 
            // Label3
            // 
            Label3.AutoSize = true;
            Label3.BackColor = global::System.Drawing.Color.Transparent;
            Label3.ForeColor = global::System.Drawing.Color.FromArgb(255, 192, 128);
            Label3.Location = new global::System.Drawing.Point(113, 80);
            Label3.Name = "Label3";
            Label3.Size = new global::System.Drawing.Size(69, 13);
            Label3.TabIndex = 23;
            Label3.Text = "Called Status";
            // 
            // TCallerStatus
            // 
            TCallerStatus.BackColor = global::System.Drawing.Color.FromArgb(64, 0, 0);
            TCallerStatus.ForeColor = global::System.Drawing.Color.FromArgb(255, 255, 192);
            TCallerStatus.Location = new global::System.Drawing.Point(30, 57);
            TCallerStatus.Name = "TCallerStatus";
            TCallerStatus.Size = new global::System.Drawing.Size(66, 20);
            TCallerStatus.TabIndex = 13;
            TCallerStatus.TextAlign = global::System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // BCommand
            // 
            BCommand.BackColor = global::System.Drawing.Color.FromArgb(64, 0, 0);
            BCommand.FlatStyle = global::System.Windows.Forms.FlatStyle.Flat;
            BCommand.Font = new global::System.Drawing.Font("DejaVu Sans", 9.75f, global::System.Drawing.FontStyle.Bold|global::System.Drawing.FontStyle.Italic, global::System.Drawing.GraphicsUnit.Point, 0);
            BCommand.ForeColor = global::System.Drawing.Color.FromArgb(204, 224, 204);
            BCommand.Location = new global::System.Drawing.Point(619, 385);
            BCommand.Name = "BCommand";
            BCommand.Size = new global::System.Drawing.Size(134, 23);
            BCommand.TabIndex = 140;
            BCommand.Text = "Make Call";
            BCommand.UseVisualStyleBackColor = false;
            // 
            // B1
            // 
            B1.BackColor = global::System.Drawing.Color.Black;
            B1.FlatStyle = global::System.Windows.Forms.FlatStyle.Flat;
            B1.Font = new global::System.Drawing.Font("DejaVu Sans", 9.75f, global::System.Drawing.FontStyle.Bold|global::System.Drawing.FontStyle.Italic, global::System.Drawing.GraphicsUnit.Point, 0);
            B1.ForeColor = global::System.Drawing.Color.FromArgb(204, 224, 204);
            B1.Location = new global::System.Drawing.Point(-1, 385);
            B1.Name = "B1";
            B1.Size = new global::System.Drawing.Size(84, 23);
            B1.TabIndex = 80;
            B1.Text = "Preview";
            B1.UseVisualStyleBackColor = false;
            // 
            // B2
            // 
            B2.BackColor = global::System.Drawing.Color.Black;
            B2.FlatStyle = global::System.Windows.Forms.FlatStyle.Flat;
            B2.Font = new global::System.Drawing.Font("DejaVu Sans", 9.75f, global::System.Drawing.FontStyle.Bold|global::System.Drawing.FontStyle.Italic, global::System.Drawing.GraphicsUnit.Point, 0);
            B2.ForeColor = global::System.Drawing.Color.FromArgb(204, 224, 204);
            B2.Location = new global::System.Drawing.Point(89, 385);
            B2.Name = "B2";
            B2.Size = new global::System.Drawing.Size(90, 23);
            B2.TabIndex = 90;
            B2.Text = "Status";
            B2.UseVisualStyleBackColor = false;
            // 
            // OFD
            // 
            OFD.DefaultExt = "*";
            OFD.FileName = "*";
            // 
            // GPhoneInterface
            // 
            GPhoneInterface.BackColor = global::System.Drawing.Color.FromArgb(64, 80, 64);
            GPhoneInterface.Controls.Add(TtoCall);
            GPhoneInterface.Controls.Add(Lbackground);
            GPhoneInterface.Controls.Add(Ldate);
            GPhoneInterface.Controls.Add(LCallStatus);
            GPhoneInterface.Controls.Add(lstatus);
            GPhoneInterface.Controls.Add(ltime);
            GPhoneInterface.Controls.Add(LCallerid);
            GPhoneInterface.Location = new global::System.Drawing.Point(295, 0);
            GPhoneInterface.Name = "GPhoneInterface";
            GPhoneInterface.Size = new global::System.Drawing.Size(460, 372);
            GPhoneInterface.TabIndex = 1042;
            GPhoneInterface.TabStop = false;
            // 
            // RingerT
            // 
            RingerT.Interval = 2000;
            // 
            // PImage
            // 
            PImage.BackColor = global::System.Drawing.Color.Black;
            PImage.Dock = global::System.Windows.Forms.DockStyle.Top;
            PImage.ErrorImage = global::CalteTec.My.Resources.Resources.LavaLogo;
            PImage.Image = global::CalteTec.My.Resources.Resources.LavaLogo;
            PImage.InitialImage = global::CalteTec.My.Resources.Resources.LavaLogo;
            PImage.Location = new global::System.Drawing.Point(3, 13);
            PImage.Name = "PImage";
            PImage.Size = new global::System.Drawing.Size(282, 158);
            PImage.SizeMode = global::System.Windows.Forms.PictureBoxSizeMode.Zoom;
            PImage.TabIndex = 7;
            PImage.TabStop = false;
            // 
            // PDragDrop
            // 
            PDragDrop.Anchor = global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Left;
            PDragDrop.BackColor = global::System.Drawing.Color.Black;
            PDragDrop.InitialImage = null;
            PDragDrop.Location = new global::System.Drawing.Point(3, 177);
            PDragDrop.Name = "PDragDrop";
            PDragDrop.Size = new global::System.Drawing.Size(282, 179);
            PDragDrop.SizeMode = global::System.Windows.Forms.PictureBoxSizeMode.Zoom;
            PDragDrop.TabIndex = 8;
            PDragDrop.TabStop = false;
            // 
            // PFProgress
            // 
            PFProgress.ForeColor = global::System.Drawing.Color.Navy;
            PFProgress.Location = new global::System.Drawing.Point(0, 362);
            PFProgress.Name = "PFProgress";
            PFProgress.Size = new global::System.Drawing.Size(282, 18);
            PFProgress.TabIndex = 1041;
            PFProgress.Visible = false;
            // 
            // GMessagesI
            // 
            GMessagesI.BackColor = global::System.Drawing.Color.FromArgb(64, 84, 64);
            GMessagesI.Controls.Add(Tmessage);
            GMessagesI.Controls.Add(Tto);
            GMessagesI.Controls.Add(DGMessages);
            GMessagesI.Location = new global::System.Drawing.Point(0, 0);
            GMessagesI.Name = "GMessagesI";
            GMessagesI.Size = new global::System.Drawing.Size(755, 379);
            GMessagesI.TabIndex = 1042;
            GMessagesI.TabStop = false;
            GMessagesI.Visible = false;
            // 
            // Tmessage
            // 
            Tmessage.BackColor = global::System.Drawing.Color.FromArgb(64, 84, 64);
            Tmessage.BorderStyle = global::System.Windows.Forms.BorderStyle.FixedSingle;
            Tmessage.Font = new global::System.Drawing.Font("Sitka Text", 12f, global::System.Drawing.FontStyle.Italic, global::System.Drawing.GraphicsUnit.Point, 0);
            Tmessage.ForeColor = global::System.Drawing.Color.FromArgb(204, 224, 204);
            Tmessage.Location = new global::System.Drawing.Point(140, 344);
            Tmessage.Name = "Tmessage";
            Tmessage.Size = new global::System.Drawing.Size(610, 28);
            Tmessage.TabIndex = 2;
            // 
            // Tto
            // 
            Tto.BackColor = global::System.Drawing.Color.FromArgb(64, 84, 64);
            Tto.BorderStyle = global::System.Windows.Forms.BorderStyle.FixedSingle;
            Tto.Font = new global::System.Drawing.Font("Sitka Text", 12f, global::System.Drawing.FontStyle.Italic, global::System.Drawing.GraphicsUnit.Point, 0);
            Tto.ForeColor = global::System.Drawing.Color.FromArgb(204, 224, 204);
            Tto.Location = new global::System.Drawing.Point(3, 344);
            Tto.Name = "Tto";
            Tto.Size = new global::System.Drawing.Size(131, 28);
            Tto.TabIndex = 1;
            // 
            // DGMessages
            // 
            DGMessages.AllowUserToAddRows = false;
            DGMessages.AllowUserToDeleteRows = false;
            DGMessages.AllowUserToResizeColumns = false;
            DGMessages.AllowUserToResizeRows = false;
            DGMessages.AutoSizeRowsMode = global::System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            DGMessages.BackgroundColor = global::System.Drawing.Color.FromArgb(64, 84, 64);
            DGMessages.CellBorderStyle = global::System.Windows.Forms.DataGridViewCellBorderStyle.None;
            DGMessages.ColumnHeadersBorderStyle = global::System.Windows.Forms.DataGridViewHeaderBorderStyle.Sunken;
            var resources1 = new global::System.Windows.Forms.DataGridViewCellStyle();
            resources1.Alignment = global::System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            resources1.BackColor = global::System.Drawing.Color.FromArgb(255, 192, 192);
            resources1.Font = new global::System.Drawing.Font("Consolas", 12f, global::System.Drawing.FontStyle.Bold|global::System.Drawing.FontStyle.Italic, global::System.Drawing.GraphicsUnit.Point, 0);
            resources1.ForeColor = global::System.Drawing.Color.FromArgb(255, 255, 192);
            resources1.SelectionBackColor = global::System.Drawing.Color.FromArgb(255, 128, 128);
            resources1.SelectionForeColor = global::System.Drawing.Color.White;
            resources1.WrapMode = global::System.Windows.Forms.DataGridViewTriState.True;
            DGMessages.ColumnHeadersDefaultCellStyle = resources1;
            DGMessages.ColumnHeadersHeightSizeMode = global::System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            DGMessages.ColumnHeadersVisible = false;
            DGMessages.Columns.AddRange(new global::System.Windows.Forms.DataGridViewColumn[] { PlayListTitleColumn, MessageImage, PlayListPathColumn });
            var resources2 = new global::System.Windows.Forms.DataGridViewCellStyle();
            resources2.Alignment = global::System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            resources2.BackColor = global::System.Drawing.Color.FromArgb(64, 84, 64);
            resources2.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 8.25f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, 0);
            resources2.ForeColor = global::System.Drawing.SystemColors.ControlText;
            resources2.SelectionBackColor = global::System.Drawing.Color.FromArgb(0, 64, 0);
            resources2.SelectionForeColor = global::System.Drawing.SystemColors.HighlightText;
            resources2.WrapMode = global::System.Windows.Forms.DataGridViewTriState.True;
            DGMessages.DefaultCellStyle = resources2;
            DGMessages.Dock = global::System.Windows.Forms.DockStyle.Top;
            DGMessages.Location = new global::System.Drawing.Point(3, 16);
            DGMessages.Name = "DGMessages";
            var resources3 = new global::System.Windows.Forms.DataGridViewCellStyle();
            resources3.Alignment = global::System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            resources3.BackColor = global::System.Drawing.Color.FromArgb(64, 84, 64);
            resources3.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 8.25f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, 0);
            resources3.ForeColor = global::System.Drawing.SystemColors.WindowText;
            resources3.SelectionBackColor = global::System.Drawing.SystemColors.Highlight;
            resources3.SelectionForeColor = global::System.Drawing.SystemColors.HighlightText;
            resources3.WrapMode = global::System.Windows.Forms.DataGridViewTriState.True;
            DGMessages.RowHeadersDefaultCellStyle = resources3;
            DGMessages.RowHeadersVisible = false;
            DGMessages.RowTemplate.DefaultCellStyle.WrapMode = global::System.Windows.Forms.DataGridViewTriState.True;
            DGMessages.RowTemplate.Resizable = global::System.Windows.Forms.DataGridViewTriState.True;
            DGMessages.Size = new global::System.Drawing.Size(749, 322);
            DGMessages.TabIndex = 0;
            // 
            // PlayListTitleColumn
            // 
            var resources4 = new global::System.Windows.Forms.DataGridViewCellStyle();
            resources4.BackColor = global::System.Drawing.Color.FromArgb(64, 84, 64);
            resources4.ForeColor = global::System.Drawing.Color.FromArgb(255, 255, 192);
            PlayListTitleColumn.DefaultCellStyle = resources4;
            PlayListTitleColumn.HeaderText = "From";
            PlayListTitleColumn.Name = "PlayListTitleColumn";
            PlayListTitleColumn.Resizable = global::System.Windows.Forms.DataGridViewTriState.False;
            PlayListTitleColumn.Width = 80;
            // 
            // MessageImage
            // 
            var resources5 = new global::System.Windows.Forms.DataGridViewCellStyle();
            resources5.Alignment = global::System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            resources5.NullValue = null;
            resources5.Padding = new global::System.Windows.Forms.Padding(0, 2, 0, 2);
            MessageImage.DefaultCellStyle = resources5;
            MessageImage.HeaderText = "Message";
            MessageImage.Name = "MessageImage";
            MessageImage.Resizable = global::System.Windows.Forms.DataGridViewTriState.True;
            MessageImage.SortMode = global::System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            MessageImage.Width = 540;
            // 
            // PlayListPathColumn
            // 
            var resources6 = new global::System.Windows.Forms.DataGridViewCellStyle();
            resources6.BackColor = global::System.Drawing.Color.FromArgb(64, 84, 64);
            resources6.ForeColor = global::System.Drawing.Color.White;
            PlayListPathColumn.DefaultCellStyle = resources6;
            PlayListPathColumn.HeaderText = "Date";
            PlayListPathColumn.Name = "PlayListPathColumn";
            PlayListPathColumn.Width = 125;
            // 
            // GChatI
            // 
            GChatI.BackColor = global::System.Drawing.Color.FromArgb(64, 84, 64);
            GChatI.Controls.Add(TchatTxt);
            GChatI.Controls.Add(DGChat);
            GChatI.Location = new global::System.Drawing.Point(0, 0);
            GChatI.Name = "GChatI";
            GChatI.Size = new global::System.Drawing.Size(755, 379);
            GChatI.TabIndex = 1043;
            GChatI.TabStop = false;
            GChatI.Visible = false;
            // 
            // TchatTxt
            // 
            TchatTxt.BackColor = global::System.Drawing.Color.FromArgb(64, 84, 64);
            TchatTxt.BorderStyle = global::System.Windows.Forms.BorderStyle.FixedSingle;
            TchatTxt.Font = new global::System.Drawing.Font("Sitka Text", 12f, global::System.Drawing.FontStyle.Italic, global::System.Drawing.GraphicsUnit.Point, 0);
            TchatTxt.ForeColor = global::System.Drawing.Color.FromArgb(204, 224, 204);
            TchatTxt.Location = new global::System.Drawing.Point(3, 344);
            TchatTxt.Name = "TchatTxt";
            TchatTxt.Size = new global::System.Drawing.Size(746, 28);
            TchatTxt.TabIndex = 2;
            // 
            // DGChat
            // 
            DGChat.AllowUserToAddRows = false;
            DGChat.AutoSizeRowsMode = global::System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            DGChat.BackgroundColor = global::System.Drawing.Color.FromArgb(64, 84, 64);
            DGChat.CellBorderStyle = global::System.Windows.Forms.DataGridViewCellBorderStyle.None;
            DGChat.ColumnHeadersBorderStyle = global::System.Windows.Forms.DataGridViewHeaderBorderStyle.Sunken;
            var resources7 = new global::System.Windows.Forms.DataGridViewCellStyle();
            resources7.Alignment = global::System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            resources7.BackColor = global::System.Drawing.Color.FromArgb(255, 192, 192);
            resources7.Font = new global::System.Drawing.Font("Consolas", 12f, global::System.Drawing.FontStyle.Bold|global::System.Drawing.FontStyle.Italic, global::System.Drawing.GraphicsUnit.Point, 0);
            resources7.ForeColor = global::System.Drawing.Color.FromArgb(255, 255, 192);
            resources7.SelectionBackColor = global::System.Drawing.Color.FromArgb(255, 128, 128);
            resources7.SelectionForeColor = global::System.Drawing.Color.White;
            resources7.WrapMode = global::System.Windows.Forms.DataGridViewTriState.True;
            DGChat.ColumnHeadersDefaultCellStyle = resources7;
            DGChat.ColumnHeadersHeightSizeMode = global::System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            DGChat.ColumnHeadersVisible = false;
            DGChat.Columns.AddRange(new global::System.Windows.Forms.DataGridViewColumn[] { DataGridViewTextBoxColumn1, Column1, DataGridViewTextBoxColumn3 });
            var resources8 = new global::System.Windows.Forms.DataGridViewCellStyle();
            resources8.Alignment = global::System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            resources8.BackColor = global::System.Drawing.Color.FromArgb(64, 84, 64);
            resources8.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 8.25f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, 0);
            resources8.ForeColor = global::System.Drawing.SystemColors.ControlText;
            resources8.SelectionBackColor = global::System.Drawing.Color.FromArgb(0, 64, 0);
            resources8.SelectionForeColor = global::System.Drawing.SystemColors.HighlightText;
            resources8.WrapMode = global::System.Windows.Forms.DataGridViewTriState.False;
            DGChat.DefaultCellStyle = resources8;
            DGChat.Dock = global::System.Windows.Forms.DockStyle.Top;
            DGChat.Location = new global::System.Drawing.Point(3, 16);
            DGChat.Name = "DGChat";
            var resources9 = new global::System.Windows.Forms.DataGridViewCellStyle();
            resources9.Alignment = global::System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            resources9.BackColor = global::System.Drawing.Color.FromArgb(64, 84, 64);
            resources9.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 8.25f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, 0);
            resources9.ForeColor = global::System.Drawing.SystemColors.WindowText;
            resources9.SelectionBackColor = global::System.Drawing.SystemColors.Highlight;
            resources9.SelectionForeColor = global::System.Drawing.SystemColors.HighlightText;
            resources9.WrapMode = global::System.Windows.Forms.DataGridViewTriState.True;
            DGChat.RowHeadersDefaultCellStyle = resources9;
            DGChat.RowHeadersVisible = false;
            DGChat.RowTemplate.Resizable = global::System.Windows.Forms.DataGridViewTriState.True;
            DGChat.Size = new global::System.Drawing.Size(749, 323);
            DGChat.TabIndex = 0;
            // 
            // DataGridViewTextBoxColumn1
            // 
            var resources10 = new global::System.Windows.Forms.DataGridViewCellStyle();
            resources10.BackColor = global::System.Drawing.Color.FromArgb(64, 84, 64);
            resources10.ForeColor = global::System.Drawing.Color.FromArgb(255, 255, 192);
            DataGridViewTextBoxColumn1.DefaultCellStyle = resources10;
            DataGridViewTextBoxColumn1.HeaderText = "From";
            DataGridViewTextBoxColumn1.Name = "DataGridViewTextBoxColumn1";
            DataGridViewTextBoxColumn1.Resizable = global::System.Windows.Forms.DataGridViewTriState.True;
            DataGridViewTextBoxColumn1.Width = 80;
            // 
            // Column1
            // 
            var resources11 = new global::System.Windows.Forms.DataGridViewCellStyle();
            resources11.Alignment = global::System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            resources11.NullValue = null;
            resources11.Padding = new global::System.Windows.Forms.Padding(0, 2, 0, 2);
            Column1.DefaultCellStyle = resources11;
            Column1.HeaderText = "Message";
            Column1.Name = "Column1";
            Column1.Resizable = global::System.Windows.Forms.DataGridViewTriState.True;
            Column1.SortMode = global::System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            Column1.Width = 540;
            // 
            // DataGridViewTextBoxColumn3
            // 
            var resources12 = new global::System.Windows.Forms.DataGridViewCellStyle();
            resources12.BackColor = global::System.Drawing.Color.FromArgb(64, 84, 64);
            resources12.ForeColor = global::System.Drawing.Color.White;
            DataGridViewTextBoxColumn3.DefaultCellStyle = resources12;
            DataGridViewTextBoxColumn3.HeaderText = "Date";
            DataGridViewTextBoxColumn3.Name = "DataGridViewTextBoxColumn3";
            DataGridViewTextBoxColumn3.Width = 125;
            // 
            // GPreview
            // 
            GPreview.BackColor = global::System.Drawing.Color.Black;
            GPreview.Controls.Add(PFProgress);
            GPreview.Controls.Add(PDragDrop);
            GPreview.Controls.Add(PImage);
            GPreview.Location = new global::System.Drawing.Point(0, 0);
            GPreview.Margin = new global::System.Windows.Forms.Padding(0);
            GPreview.Name = "GPreview";
            GPreview.Padding = new global::System.Windows.Forms.Padding(3, 0, 3, 6);
            GPreview.Size = new global::System.Drawing.Size(288, 380);
            GPreview.TabIndex = 8;
            GPreview.TabStop = false;
            GPreview.Visible = false;
            // 
            // Bmms
            // 
            Bmms.BackColor = global::System.Drawing.Color.Black;
            Bmms.FlatStyle = global::System.Windows.Forms.FlatStyle.Flat;
            Bmms.Font = new global::System.Drawing.Font("DejaVu Sans", 9.75f, global::System.Drawing.FontStyle.Bold|global::System.Drawing.FontStyle.Italic, global::System.Drawing.GraphicsUnit.Point, 0);
            Bmms.ForeColor = global::System.Drawing.Color.FromArgb(204, 224, 204);
            Bmms.Location = new global::System.Drawing.Point(401, 385);
            Bmms.Name = "Bmms";
            Bmms.Size = new global::System.Drawing.Size(103, 23);
            Bmms.TabIndex = 130;
            Bmms.Text = "MMS";
            Bmms.UseVisualStyleBackColor = false;
            // 
            // cGlocalmodem
            // 
            cGlocalmodem.Controls.Add(LLDerror);
            cGlocalmodem.Controls.Add(LLDReady);
            cGlocalmodem.Controls.Add(LLDBusy);
            cGlocalmodem.Controls.Add(LLDIdle);
            cGlocalmodem.Controls.Add(Label23);
            cGlocalmodem.Controls.Add(Label22);
            cGlocalmodem.Controls.Add(Label21);
            cGlocalmodem.Controls.Add(LMute);
            cGlocalmodem.Controls.Add(Label20);
            cGlocalmodem.ForeColor = global::System.Drawing.Color.Silver;
            cGlocalmodem.Location = new global::System.Drawing.Point(293, 410);
            cGlocalmodem.Name = "cGlocalmodem";
            cGlocalmodem.Size = new global::System.Drawing.Size(272, 59);
            cGlocalmodem.TabIndex = 1;
            cGlocalmodem.TabStop = false;
            // 
            // LLDerror
            // 
            LLDerror.BackColor = global::System.Drawing.Color.Black;
            LLDerror.Location = new global::System.Drawing.Point(223, 32);
            LLDerror.Name = "LLDerror";
            LLDerror.Size = new global::System.Drawing.Size(30, 10);
            LLDerror.TabIndex = 7;
            LLDerror.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // LLDReady
            // 
            LLDReady.BackColor = global::System.Drawing.Color.Black;
            LLDReady.Location = new global::System.Drawing.Point(154, 32);
            LLDReady.Name = "LLDReady";
            LLDReady.Size = new global::System.Drawing.Size(30, 10);
            LLDReady.TabIndex = 6;
            LLDReady.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // LLDBusy
            // 
            LLDBusy.BackColor = global::System.Drawing.Color.Black;
            LLDBusy.Location = new global::System.Drawing.Point(86, 32);
            LLDBusy.Name = "LLDBusy";
            LLDBusy.Size = new global::System.Drawing.Size(30, 10);
            LLDBusy.TabIndex = 5;
            LLDBusy.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // LLDIdle
            // 
            LLDIdle.BackColor = global::System.Drawing.Color.Green;
            LLDIdle.Location = new global::System.Drawing.Point(21, 32);
            LLDIdle.Name = "LLDIdle";
            LLDIdle.Size = new global::System.Drawing.Size(30, 10);
            LLDIdle.TabIndex = 4;
            LLDIdle.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Label23
            // 
            Label23.Location = new global::System.Drawing.Point(71, 12);
            Label23.Name = "Label23";
            Label23.Size = new global::System.Drawing.Size(65, 12);
            Label23.TabIndex = 3;
            Label23.Text = "Data Busy";
            Label23.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Label22
            // 
            Label22.Location = new global::System.Drawing.Point(138, 12);
            Label22.Name = "Label22";
            Label22.Size = new global::System.Drawing.Size(65, 12);
            Label22.TabIndex = 2;
            Label22.Text = "Data Ready";
            Label22.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Label21
            // 
            Label21.Location = new global::System.Drawing.Point(205, 12);
            Label21.Name = "Label21";
            Label21.Size = new global::System.Drawing.Size(65, 12);
            Label21.TabIndex = 1;
            Label21.Text = "Data Error";
            Label21.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // LMute
            // 
            LMute.BackColor = global::System.Drawing.Color.Black;
            LMute.Location = new global::System.Drawing.Point(3, 46);
            LMute.Name = "LMute";
            LMute.Size = new global::System.Drawing.Size(265, 10);
            LMute.TabIndex = 1048;
            LMute.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Label20
            // 
            Label20.Location = new global::System.Drawing.Point(4, 12);
            Label20.Name = "Label20";
            Label20.Size = new global::System.Drawing.Size(65, 12);
            Label20.TabIndex = 0;
            Label20.Text = "Data Idle";
            Label20.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Bautoanswer
            // 
            Bautoanswer.BackColor = global::System.Drawing.Color.Black;
            Bautoanswer.FlatStyle = global::System.Windows.Forms.FlatStyle.Flat;
            Bautoanswer.Font = new global::System.Drawing.Font("DejaVu Sans", 8.25f, global::System.Drawing.FontStyle.Bold|global::System.Drawing.FontStyle.Italic, global::System.Drawing.GraphicsUnit.Point, 0);
            Bautoanswer.ForeColor = global::System.Drawing.Color.FromArgb(204, 224, 204);
            Bautoanswer.Location = new global::System.Drawing.Point(508, 385);
            Bautoanswer.Name = "Bautoanswer";
            Bautoanswer.Size = new global::System.Drawing.Size(107, 23);
            Bautoanswer.TabIndex = 1047;
            Bautoanswer.Text = "Auto Answer";
            Bautoanswer.UseVisualStyleBackColor = false;
            // 
            // BFileExplorer
            // 
            BFileExplorer.BackColor = global::System.Drawing.Color.Black;
            BFileExplorer.FlatStyle = global::System.Windows.Forms.FlatStyle.Flat;
            BFileExplorer.Font = new global::System.Drawing.Font("DejaVu Sans", 8.25f, global::System.Drawing.FontStyle.Bold|global::System.Drawing.FontStyle.Italic, global::System.Drawing.GraphicsUnit.Point, 0);
            BFileExplorer.ForeColor = global::System.Drawing.Color.FromArgb(204, 224, 204);
            BFileExplorer.Location = new global::System.Drawing.Point(88, 445);
            BFileExplorer.Name = "BFileExplorer";
            BFileExplorer.Size = new global::System.Drawing.Size(92, 25);
            BFileExplorer.TabIndex = 1046;
            BFileExplorer.Text = "Get File";
            BFileExplorer.UseVisualStyleBackColor = false;
            // 
            // ActionButton9
            // 
            ActionButton9.BackColor = global::System.Drawing.Color.Black;
            ActionButton9.FlatStyle = global::System.Windows.Forms.FlatStyle.Flat;
            ActionButton9.Font = new global::System.Drawing.Font("DejaVu Sans", 8.25f, global::System.Drawing.FontStyle.Bold|global::System.Drawing.FontStyle.Italic, global::System.Drawing.GraphicsUnit.Point, 0);
            ActionButton9.ForeColor = global::System.Drawing.Color.FromArgb(204, 224, 204);
            ActionButton9.Location = new global::System.Drawing.Point(0, 445);
            ActionButton9.Name = "ActionButton9";
            ActionButton9.Size = new global::System.Drawing.Size(83, 25);
            ActionButton9.TabIndex = 1045;
            ActionButton9.Text = "Pictures";
            ActionButton9.UseVisualStyleBackColor = false;
            // 
            // ActionButton8
            // 
            ActionButton8.BackColor = global::System.Drawing.Color.Black;
            ActionButton8.FlatStyle = global::System.Windows.Forms.FlatStyle.Flat;
            ActionButton8.Font = new global::System.Drawing.Font("DejaVu Sans", 8.25f, global::System.Drawing.FontStyle.Bold|global::System.Drawing.FontStyle.Italic, global::System.Drawing.GraphicsUnit.Point, 0);
            ActionButton8.ForeColor = global::System.Drawing.Color.FromArgb(204, 224, 204);
            ActionButton8.Location = new global::System.Drawing.Point(186, 414);
            ActionButton8.Name = "ActionButton8";
            ActionButton8.Size = new global::System.Drawing.Size(102, 25);
            ActionButton8.TabIndex = 1044;
            ActionButton8.Text = "Music";
            ActionButton8.UseVisualStyleBackColor = false;
            // 
            // GMediaPlayer
            // 
            GMediaPlayer.Controls.Add(BstopMp3);
            GMediaPlayer.Controls.Add(Bnextmp3);
            GMediaPlayer.Controls.Add(Bstartmp3);
            GMediaPlayer.Controls.Add(LServerMode);
            GMediaPlayer.Controls.Add(TGMusicServer);
            GMediaPlayer.Controls.Add(DGPlayList);
            GMediaPlayer.Location = new global::System.Drawing.Point(295, 0);
            GMediaPlayer.Name = "GMediaPlayer";
            GMediaPlayer.Size = new global::System.Drawing.Size(460, 375);
            GMediaPlayer.TabIndex = 1;
            GMediaPlayer.TabStop = false;
            GMediaPlayer.Text = "MediaPlayer";
            GMediaPlayer.Visible = false;
            // 
            // BstopMp3
            // 
            BstopMp3.Location = new global::System.Drawing.Point(157, 348);
            BstopMp3.Name = "BstopMp3";
            BstopMp3.Size = new global::System.Drawing.Size(67, 23);
            BstopMp3.TabIndex = 8;
            BstopMp3.Text = "Stop";
            BstopMp3.UseVisualStyleBackColor = true;
            // 
            // Bnextmp3
            // 
            Bnextmp3.Location = new global::System.Drawing.Point(84, 348);
            Bnextmp3.Name = "Bnextmp3";
            Bnextmp3.Size = new global::System.Drawing.Size(67, 23);
            Bnextmp3.TabIndex = 7;
            Bnextmp3.Text = "Next";
            Bnextmp3.UseVisualStyleBackColor = true;
            // 
            // Bstartmp3
            // 
            Bstartmp3.Location = new global::System.Drawing.Point(11, 348);
            Bstartmp3.Name = "Bstartmp3";
            Bstartmp3.Size = new global::System.Drawing.Size(67, 23);
            Bstartmp3.TabIndex = 6;
            Bstartmp3.Text = "Start";
            Bstartmp3.UseVisualStyleBackColor = true;
            // 
            // LServerMode
            // 
            LServerMode.AutoSize = true;
            LServerMode.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 14.25f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, 0);
            LServerMode.ForeColor = global::System.Drawing.Color.FromArgb(255, 128, 128);
            LServerMode.Location = new global::System.Drawing.Point(224, 348);
            LServerMode.Name = "LServerMode";
            LServerMode.Size = new global::System.Drawing.Size(160, 24);
            LServerMode.TabIndex = 5;
            LServerMode.Text = "SERVER MODE";
            // 
            // TGMusicServer
            // 
            TGMusicServer.Location = new global::System.Drawing.Point(390, 350);
            TGMusicServer.Name = "TGMusicServer";
            TGMusicServer.OffFont = new global::System.Drawing.Font("Microsoft Sans Serif", 8.25f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, 0);
            TGMusicServer.OnFont = new global::System.Drawing.Font("Microsoft Sans Serif", 8.25f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, 0);
            TGMusicServer.Size = new global::System.Drawing.Size(62, 19);
            TGMusicServer.TabIndex = 4;
            // 
            // DGPlayList
            // 
            DGPlayList.BackgroundColor = global::System.Drawing.Color.FromArgb(64, 64, 64);
            DGPlayList.ColumnHeadersHeightSizeMode = global::System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            DGPlayList.Columns.AddRange(new global::System.Windows.Forms.DataGridViewColumn[] { DataGridViewTextBoxColumn2 });
            DGPlayList.Location = new global::System.Drawing.Point(-2, 13);
            DGPlayList.Name = "DGPlayList";
            DGPlayList.RowHeadersVisible = false;
            DGPlayList.Size = new global::System.Drawing.Size(459, 331);
            DGPlayList.TabIndex = 3;
            // 
            // DataGridViewTextBoxColumn2
            // 
            DataGridViewTextBoxColumn2.HeaderText = "Play List";
            DataGridViewTextBoxColumn2.Name = "DataGridViewTextBoxColumn2";
            DataGridViewTextBoxColumn2.Width = 500;
            // 
            // BVrecord
            // 
            BVrecord.BackColor = global::System.Drawing.Color.Black;
            BVrecord.FlatStyle = global::System.Windows.Forms.FlatStyle.Flat;
            BVrecord.Font = new global::System.Drawing.Font("DejaVu Sans", 8.25f, global::System.Drawing.FontStyle.Bold|global::System.Drawing.FontStyle.Italic, global::System.Drawing.GraphicsUnit.Point, 0);
            BVrecord.ForeColor = global::System.Drawing.Color.FromArgb(204, 224, 204);
            BVrecord.Location = new global::System.Drawing.Point(463, 558);
            BVrecord.Name = "BVrecord";
            BVrecord.Size = new global::System.Drawing.Size(102, 25);
            BVrecord.TabIndex = 1049;
            BVrecord.Text = "Record Video";
            BVrecord.UseVisualStyleBackColor = false;
            // 
            // Button1
            // 
            Button1.BackColor = global::System.Drawing.Color.Black;
            Button1.FlatStyle = global::System.Windows.Forms.FlatStyle.Flat;
            Button1.Font = new global::System.Drawing.Font("DejaVu Sans", 8.25f, global::System.Drawing.FontStyle.Bold|global::System.Drawing.FontStyle.Italic, global::System.Drawing.GraphicsUnit.Point, 0);
            Button1.ForeColor = global::System.Drawing.Color.FromArgb(204, 224, 204);
            Button1.Location = new global::System.Drawing.Point(593, 553);
            Button1.Name = "Button1";
            Button1.Size = new global::System.Drawing.Size(102, 25);
            Button1.TabIndex = 1050;
            Button1.Text = "PlayBack";
            Button1.UseVisualStyleBackColor = false;
            // 
            // Button2
            // 
            Button2.BackColor = global::System.Drawing.Color.Black;
            Button2.FlatStyle = global::System.Windows.Forms.FlatStyle.Flat;
            Button2.Font = new global::System.Drawing.Font("DejaVu Sans", 8.25f, global::System.Drawing.FontStyle.Bold|global::System.Drawing.FontStyle.Italic, global::System.Drawing.GraphicsUnit.Point, 0);
            Button2.ForeColor = global::System.Drawing.Color.FromArgb(204, 224, 204);
            Button2.Location = new global::System.Drawing.Point(186, 445);
            Button2.Name = "Button2";
            Button2.Size = new global::System.Drawing.Size(102, 25);
            Button2.TabIndex = 1051;
            Button2.Text = "Send File";
            Button2.UseVisualStyleBackColor = false;
            // 
            // GEmojis
            // 
            GEmojis.BackColor = global::System.Drawing.Color.Black;
            GEmojis.Controls.Add(EmojiPictureBox13);
            GEmojis.Controls.Add(EmojiPictureBox12);
            GEmojis.Controls.Add(EmojiPictureBox11);
            GEmojis.Controls.Add(EmojiPictureBox10);
            GEmojis.Controls.Add(EmojiPictureBox9);
            GEmojis.Controls.Add(EmojiPictureBox8);
            GEmojis.Controls.Add(EmojiPictureBox7);
            GEmojis.Controls.Add(EmojiPictureBox6);
            GEmojis.Controls.Add(EmojiPictureBox5);
            GEmojis.Controls.Add(EmojiPictureBox4);
            GEmojis.Controls.Add(EmojiPictureBox3);
            GEmojis.Controls.Add(EmojiPictureBox2);
            GEmojis.Controls.Add(EmojiPictureBox1);
            GEmojis.Controls.Add(EmojiPictureBox0);
            GEmojis.Location = new global::System.Drawing.Point(3, 474);
            GEmojis.Name = "GEmojis";
            GEmojis.Size = new global::System.Drawing.Size(750, 51);
            GEmojis.TabIndex = 8;
            GEmojis.TabStop = false;
            // 
            // EmojiPictureBox13
            // 
            EmojiPictureBox13.Location = new global::System.Drawing.Point(698, 11);
            EmojiPictureBox13.Name = "EmojiPictureBox13";
            EmojiPictureBox13.Size = new global::System.Drawing.Size(47, 34);
            EmojiPictureBox13.SizeMode = global::System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            EmojiPictureBox13.TabIndex = 13;
            EmojiPictureBox13.TabStop = false;
            // 
            // EmojiPictureBox12
            // 
            EmojiPictureBox12.Location = new global::System.Drawing.Point(645, 11);
            EmojiPictureBox12.Name = "EmojiPictureBox12";
            EmojiPictureBox12.Size = new global::System.Drawing.Size(47, 34);
            EmojiPictureBox12.SizeMode = global::System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            EmojiPictureBox12.TabIndex = 12;
            EmojiPictureBox12.TabStop = false;
            // 
            // EmojiPictureBox11
            // 
            EmojiPictureBox11.Location = new global::System.Drawing.Point(592, 11);
            EmojiPictureBox11.Name = "EmojiPictureBox11";
            EmojiPictureBox11.Size = new global::System.Drawing.Size(47, 34);
            EmojiPictureBox11.SizeMode = global::System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            EmojiPictureBox11.TabIndex = 11;
            EmojiPictureBox11.TabStop = false;
            // 
            // EmojiPictureBox10
            // 
            EmojiPictureBox10.Location = new global::System.Drawing.Point(535, 11);
            EmojiPictureBox10.Name = "EmojiPictureBox10";
            EmojiPictureBox10.Size = new global::System.Drawing.Size(47, 34);
            EmojiPictureBox10.SizeMode = global::System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            EmojiPictureBox10.TabIndex = 10;
            EmojiPictureBox10.TabStop = false;
            // 
            // EmojiPictureBox9
            // 
            EmojiPictureBox9.Location = new global::System.Drawing.Point(482, 11);
            EmojiPictureBox9.Name = "EmojiPictureBox9";
            EmojiPictureBox9.Size = new global::System.Drawing.Size(47, 34);
            EmojiPictureBox9.SizeMode = global::System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            EmojiPictureBox9.TabIndex = 9;
            EmojiPictureBox9.TabStop = false;
            // 
            // EmojiPictureBox8
            // 
            EmojiPictureBox8.Location = new global::System.Drawing.Point(429, 11);
            EmojiPictureBox8.Name = "EmojiPictureBox8";
            EmojiPictureBox8.Size = new global::System.Drawing.Size(47, 34);
            EmojiPictureBox8.SizeMode = global::System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            EmojiPictureBox8.TabIndex = 8;
            EmojiPictureBox8.TabStop = false;
            // 
            // EmojiPictureBox7
            // 
            EmojiPictureBox7.Location = new global::System.Drawing.Point(376, 11);
            EmojiPictureBox7.Name = "EmojiPictureBox7";
            EmojiPictureBox7.Size = new global::System.Drawing.Size(47, 34);
            EmojiPictureBox7.SizeMode = global::System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            EmojiPictureBox7.TabIndex = 7;
            EmojiPictureBox7.TabStop = false;
            // 
            // EmojiPictureBox6
            // 
            EmojiPictureBox6.Location = new global::System.Drawing.Point(323, 11);
            EmojiPictureBox6.Name = "EmojiPictureBox6";
            EmojiPictureBox6.Size = new global::System.Drawing.Size(47, 34);
            EmojiPictureBox6.SizeMode = global::System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            EmojiPictureBox6.TabIndex = 6;
            EmojiPictureBox6.TabStop = false;
            // 
            // EmojiPictureBox5
            // 
            EmojiPictureBox5.Location = new global::System.Drawing.Point(270, 11);
            EmojiPictureBox5.Name = "EmojiPictureBox5";
            EmojiPictureBox5.Size = new global::System.Drawing.Size(47, 34);
            EmojiPictureBox5.SizeMode = global::System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            EmojiPictureBox5.TabIndex = 5;
            EmojiPictureBox5.TabStop = false;
            // 
            // EmojiPictureBox4
            // 
            EmojiPictureBox4.Location = new global::System.Drawing.Point(217, 11);
            EmojiPictureBox4.Name = "EmojiPictureBox4";
            EmojiPictureBox4.Size = new global::System.Drawing.Size(47, 34);
            EmojiPictureBox4.SizeMode = global::System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            EmojiPictureBox4.TabIndex = 4;
            EmojiPictureBox4.TabStop = false;
            // 
            // EmojiPictureBox3
            // 
            EmojiPictureBox3.Location = new global::System.Drawing.Point(164, 11);
            EmojiPictureBox3.Name = "EmojiPictureBox3";
            EmojiPictureBox3.Size = new global::System.Drawing.Size(47, 34);
            EmojiPictureBox3.SizeMode = global::System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            EmojiPictureBox3.TabIndex = 3;
            EmojiPictureBox3.TabStop = false;
            // 
            // EmojiPictureBox2
            // 
            EmojiPictureBox2.Location = new global::System.Drawing.Point(111, 11);
            EmojiPictureBox2.Name = "EmojiPictureBox2";
            EmojiPictureBox2.Size = new global::System.Drawing.Size(47, 34);
            EmojiPictureBox2.SizeMode = global::System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            EmojiPictureBox2.TabIndex = 2;
            EmojiPictureBox2.TabStop = false;
            // 
            // EmojiPictureBox1
            // 
            EmojiPictureBox1.Location = new global::System.Drawing.Point(58, 11);
            EmojiPictureBox1.Name = "EmojiPictureBox1";
            EmojiPictureBox1.Size = new global::System.Drawing.Size(47, 34);
            EmojiPictureBox1.SizeMode = global::System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            EmojiPictureBox1.TabIndex = 1;
            EmojiPictureBox1.TabStop = false;
            // 
            // EmojiPictureBox0
            // 
            EmojiPictureBox0.Location = new global::System.Drawing.Point(5, 11);
            EmojiPictureBox0.Name = "EmojiPictureBox0";
            EmojiPictureBox0.Size = new global::System.Drawing.Size(47, 34);
            EmojiPictureBox0.SizeMode = global::System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            EmojiPictureBox0.TabIndex = 0;
            EmojiPictureBox0.TabStop = false;
            // 
            // Button3
            // 
            Button3.BackColor = global::System.Drawing.Color.Black;
            Button3.FlatStyle = global::System.Windows.Forms.FlatStyle.Flat;
            Button3.Font = new global::System.Drawing.Font("DejaVu Sans", 8.25f, global::System.Drawing.FontStyle.Bold|global::System.Drawing.FontStyle.Italic, global::System.Drawing.GraphicsUnit.Point, 0);
            Button3.ForeColor = global::System.Drawing.Color.FromArgb(204, 224, 204);
            Button3.Location = new global::System.Drawing.Point(-1, 414);
            Button3.Name = "Button3";
            Button3.Size = new global::System.Drawing.Size(84, 25);
            Button3.TabIndex = 1052;
            Button3.Text = "Settings";
            Button3.UseVisualStyleBackColor = false;
            // 
            // GHistoryI
            // 
            GHistoryI.Controls.Add(DGHistory);
            GHistoryI.Location = new global::System.Drawing.Point(0, 0);
            GHistoryI.Name = "GHistoryI";
            GHistoryI.Size = new global::System.Drawing.Size(288, 380);
            GHistoryI.TabIndex = 3;
            GHistoryI.TabStop = false;
            GHistoryI.Text = "History";
            // 
            // DGHistory
            // 
            DGHistory.ColumnHeadersHeightSizeMode = global::System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            DGHistory.Columns.AddRange(new global::System.Windows.Forms.DataGridViewColumn[] { Column2, Column3, Column4 });
            DGHistory.Dock = global::System.Windows.Forms.DockStyle.Fill;
            DGHistory.Location = new global::System.Drawing.Point(3, 16);
            DGHistory.Name = "DGHistory";
            DGHistory.RowHeadersVisible = false;
            DGHistory.Size = new global::System.Drawing.Size(282, 361);
            DGHistory.TabIndex = 0;
            // 
            // Column2
            // 
            Column2.HeaderText = "Call";
            Column2.Name = "Column2";
            Column2.Width = 50;
            // 
            // Column3
            // 
            Column3.HeaderText = "From/To";
            Column3.Name = "Column3";
            Column3.Width = 125;
            // 
            // Column4
            // 
            Column4.HeaderText = "Date";
            Column4.Name = "Column4";
            // 
            // Button4
            // 
            Button4.BackColor = global::System.Drawing.Color.Black;
            Button4.FlatStyle = global::System.Windows.Forms.FlatStyle.Flat;
            Button4.Font = new global::System.Drawing.Font("DejaVu Sans", 8.25f, global::System.Drawing.FontStyle.Bold|global::System.Drawing.FontStyle.Italic, global::System.Drawing.GraphicsUnit.Point, 0);
            Button4.ForeColor = global::System.Drawing.Color.FromArgb(204, 224, 204);
            Button4.Location = new global::System.Drawing.Point(88, 414);
            Button4.Name = "Button4";
            Button4.Size = new global::System.Drawing.Size(92, 25);
            Button4.TabIndex = 1053;
            Button4.Text = "Contacts";
            Button4.UseVisualStyleBackColor = false;
            // 
            // ColumnButtonRenderer1
            // 
            ColumnButtonRenderer1.ButtonPadding = (global::System.Drawing.Size?)new global::System.Drawing.Size(10, 10);
            // 
            // GCallServices
            // 
            GCallServices.Controls.Add(LDService);
            GCallServices.Controls.Add(LVService);
            GCallServices.Controls.Add(LAService);
            GCallServices.Controls.Add(Label25);
            GCallServices.Controls.Add(Label26);
            GCallServices.Controls.Add(Label27);
            GCallServices.Controls.Add(Label33);
            GCallServices.Controls.Add(Label35);
            GCallServices.ForeColor = global::System.Drawing.Color.Silver;
            GCallServices.Location = new global::System.Drawing.Point(567, 409);
            GCallServices.Name = "GCallServices";
            GCallServices.Size = new global::System.Drawing.Size(186, 59);
            GCallServices.TabIndex = 1055;
            GCallServices.TabStop = false;
            // 
            // LDService
            // 
            LDService.BackColor = global::System.Drawing.Color.Black;
            LDService.Location = new global::System.Drawing.Point(138, 34);
            LDService.Name = "LDService";
            LDService.Size = new global::System.Drawing.Size(30, 10);
            LDService.TabIndex = 1051;
            LDService.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // LVService
            // 
            LVService.BackColor = global::System.Drawing.Color.Black;
            LVService.Location = new global::System.Drawing.Point(76, 34);
            LVService.Name = "LVService";
            LVService.Size = new global::System.Drawing.Size(30, 10);
            LVService.TabIndex = 1050;
            LVService.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // LAService
            // 
            LAService.BackColor = global::System.Drawing.Color.Black;
            LAService.Location = new global::System.Drawing.Point(16, 34);
            LAService.Name = "LAService";
            LAService.Size = new global::System.Drawing.Size(30, 10);
            LAService.TabIndex = 1049;
            LAService.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Label25
            // 
            Label25.BackColor = global::System.Drawing.Color.Black;
            Label25.Location = new global::System.Drawing.Point(223, 32);
            Label25.Name = "Label25";
            Label25.Size = new global::System.Drawing.Size(30, 10);
            Label25.TabIndex = 7;
            Label25.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Label26
            // 
            Label26.Location = new global::System.Drawing.Point(64, 14);
            Label26.Name = "Label26";
            Label26.Size = new global::System.Drawing.Size(52, 12);
            Label26.TabIndex = 3;
            Label26.Text = "Video";
            Label26.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Label27
            // 
            Label27.Location = new global::System.Drawing.Point(124, 14);
            Label27.Name = "Label27";
            Label27.Size = new global::System.Drawing.Size(56, 12);
            Label27.TabIndex = 2;
            Label27.Text = "Data";
            Label27.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Label33
            // 
            Label33.Location = new global::System.Drawing.Point(205, 12);
            Label33.Name = "Label33";
            Label33.Size = new global::System.Drawing.Size(65, 12);
            Label33.TabIndex = 1;
            Label33.Text = "Data Error";
            Label33.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Label35
            // 
            Label35.Location = new global::System.Drawing.Point(6, 14);
            Label35.Name = "Label35";
            Label35.Size = new global::System.Drawing.Size(47, 12);
            Label35.TabIndex = 0;
            Label35.Text = "Audio";
            Label35.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Label34
            // 
            Label34.BackColor = global::System.Drawing.Color.Transparent;
            Label34.ForeColor = global::System.Drawing.Color.FromArgb(255, 192, 128);
            Label34.Location = new global::System.Drawing.Point(104, 351);
            Label34.Name = "Label34";
            Label34.Size = new global::System.Drawing.Size(41, 13);
            Label34.TabIndex = 48;
            Label34.Text = "Screen";
            Label34.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Label36
            // 
            Label36.BackColor = global::System.Drawing.Color.Transparent;
            Label36.ForeColor = global::System.Drawing.Color.FromArgb(255, 192, 128);
            Label36.Location = new global::System.Drawing.Point(17, 351);
            Label36.Name = "Label36";
            Label36.Size = new global::System.Drawing.Size(40, 13);
            Label36.TabIndex = 47;
            Label36.Text = "Cam";
            Label36.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // TGScreen
            // 
            TGScreen.Location = new global::System.Drawing.Point(57, 347);
            TGScreen.Name = "TGScreen";
            TGScreen.OffFont = new global::System.Drawing.Font("Microsoft Sans Serif", 8.25f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, 0);
            TGScreen.OnFont = new global::System.Drawing.Font("Microsoft Sans Serif", 8.25f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, 0);
            TGScreen.Size = new global::System.Drawing.Size(41, 20);
            TGScreen.Style = global::JCS.ToggleSwitch.ToggleSwitchStyle.Modern;
            TGScreen.TabIndex = 46;
            // 
            // MainWindow
            // 
            AllowDrop = true;
            AutoScaleDimensions = new global::System.Drawing.SizeF(6f, 13f);
            AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
            BackColor = global::System.Drawing.Color.FromArgb(64, 64, 64);
            ClientSize = new global::System.Drawing.Size(759, 531);
            Controls.Add(GCallServices);
            Controls.Add(Button4);
            Controls.Add(GHistoryI);
            Controls.Add(Button3);
            Controls.Add(GEmojis);
            Controls.Add(Button2);
            Controls.Add(Button1);
            Controls.Add(BVrecord);
            Controls.Add(GMediaPlayer);
            Controls.Add(GFileExplorer);
            Controls.Add(BFileExplorer);
            Controls.Add(Bautoanswer);
            Controls.Add(ActionButton9);
            Controls.Add(ActionButton8);
            Controls.Add(cGlocalmodem);
            Controls.Add(GLoginBox);
            Controls.Add(GChatI);
            Controls.Add(Bmms);
            Controls.Add(GMessagesI);
            Controls.Add(GPhoneInterface);
            Controls.Add(GPreview);
            Controls.Add(B2);
            Controls.Add(GVideoInterface);
            Controls.Add(B1);
            Controls.Add(BCommand);
            Controls.Add(GStatusBox);
            Controls.Add(BMessages);
            Controls.Add(BHistory);
            FormBorderStyle = global::System.Windows.Forms.FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            Name = "MainWindow";
            Padding = new global::System.Windows.Forms.Padding(200, 0, 0, 0);
            Text = "RENVOTEC CLIENT";
            GVideoInterface.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)PReceiveImage).EndInit();
            GLoginBox.ResumeLayout(false);
            GLoginBox.PerformLayout();
            GFileExplorer.ResumeLayout(false);
            GStatusBox.ResumeLayout(false);
            GStatusBox.PerformLayout();
            GAudioStatus.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)NSperSec).EndInit();
            ((System.ComponentModel.ISupportInitialize)NASync).EndInit();
            ((System.ComponentModel.ISupportInitialize)NABuffer).EndInit();
            VideoStats.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)Nquality).EndInit();
            ((System.ComponentModel.ISupportInitialize)NFramerate).EndInit();
            ((System.ComponentModel.ISupportInitialize)Nquesize).EndInit();
            GPhoneInterface.ResumeLayout(false);
            GPhoneInterface.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)PImage).EndInit();
            ((System.ComponentModel.ISupportInitialize)PDragDrop).EndInit();
            GMessagesI.ResumeLayout(false);
            GMessagesI.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)DGMessages).EndInit();
            GChatI.ResumeLayout(false);
            GChatI.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)DGChat).EndInit();
            GPreview.ResumeLayout(false);
            cGlocalmodem.ResumeLayout(false);
            GMediaPlayer.ResumeLayout(false);
            GMediaPlayer.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)DGPlayList).EndInit();
            GEmojis.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)EmojiPictureBox13).EndInit();
            ((System.ComponentModel.ISupportInitialize)EmojiPictureBox12).EndInit();
            ((System.ComponentModel.ISupportInitialize)EmojiPictureBox11).EndInit();
            ((System.ComponentModel.ISupportInitialize)EmojiPictureBox10).EndInit();
            ((System.ComponentModel.ISupportInitialize)EmojiPictureBox9).EndInit();
            ((System.ComponentModel.ISupportInitialize)EmojiPictureBox8).EndInit();
            ((System.ComponentModel.ISupportInitialize)EmojiPictureBox7).EndInit();
            ((System.ComponentModel.ISupportInitialize)EmojiPictureBox6).EndInit();
            ((System.ComponentModel.ISupportInitialize)EmojiPictureBox5).EndInit();
            ((System.ComponentModel.ISupportInitialize)EmojiPictureBox4).EndInit();
            ((System.ComponentModel.ISupportInitialize)EmojiPictureBox3).EndInit();
            ((System.ComponentModel.ISupportInitialize)EmojiPictureBox2).EndInit();
            ((System.ComponentModel.ISupportInitialize)EmojiPictureBox1).EndInit();
            ((System.ComponentModel.ISupportInitialize)EmojiPictureBox0).EndInit();
            GHistoryI.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)DGHistory).EndInit();
            GCallServices.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
