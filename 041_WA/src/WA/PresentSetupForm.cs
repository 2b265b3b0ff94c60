using System;
using System.Drawing;
using System.Windows.Forms;

using System.Resources;
using System.ComponentModel;
using DevExpress.XtraEditors;
using ALROREN.Shared;

namespace WA
{
    /// <summary>
    /// Summary description for PresentSetupForm.
    /// </summary>
    public class PresentSetupForm : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Edited by the lyric font button and by a Shift-click on Restore Defaults; OK stores a
        /// clone of it in PresentSettings.LyricFont, so the field itself is never handed out.
        /// </summary>
        private readonly FontSetup tempLyricFont;
        private readonly FontSetup tempCopyFont;
        private IContainer components;

        /// <summary>
        /// InitializeComponent must run first, because every statement after it writes into
        /// controls that it creates.
        /// </summary>
        public PresentSetupForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            //
            // Restore the last used dialog size
            //
            DevExHelper.CheckDialogFormProperties(this);

            // get all settings
            tempLyricFont = PresentSettings.LyricFont.Clone();
            tempCopyFont = PresentSettings.FooterFont.Clone();

            btnLyricFont.Text = tempLyricFont.ToString();
            btnCopyFont.Text = tempCopyFont.ToString();
            // The alignment radio items have values 0, 1 and 2 in that order, so the enum's
            // integer value and the item position match.
            rgTextAlign.SelectedIndex = (int)(PresentSettings.TextAlign);

            this.edTopMargin.Text = PresentSettings.TopMargin.ToString();
            this.edLeftMargin.Text = PresentSettings.LeftMargin.ToString();
            this.edRightMargin.Text = PresentSettings.RightMargin.ToString();

            cbUseMultiMonitors.Checked = PresentSettings.UseMultipleMonitors;
            // Adds one entry per screen in Screen.AllScreens order with a 1-based label. With two
            // screens where the second is primary, the list reads "Secondary (1)", "Primary (2)",
            // and list position 1 means AllScreens[1].
            for(int i = 0; i < Screen.AllScreens.Length; i++)
            {
                if(Screen.AllScreens[i].Primary)
                    cbMonitor.Properties.Items.Add("Primary (" + (i+1) + ")");
                else
                    cbMonitor.Properties.Items.Add("Secondary (" + (i+1) + ")");
            }
            cbMonitor.SelectedIndex = PresentSettings.MonitorNr;
            edBackground.Text = PresentSettings.Bitmap;
            edBackColor.Properties.Appearance.BackColor = PresentSettings.BackgroundColor;
            cbUseBitmap.Checked = PresentSettings.UseBitmap;
            rgPosition.SelectedIndex = PresentSettings.BitmapPosition;
            cbCenterVertically.Checked = PresentSettings.CenterVertically;
            rgTextFontStyle.SelectedIndex = (int) PresentSettings.FontStyle;
            // Depths and margins are shown as text and are only turned back into integers by the
            // parsing in btnOKClick.
            teShadowDepth.Text = PresentSettings.ShadowDepth.ToString();
            teOutlineDepth.Text = PresentSettings.OutlineDepth.ToString();
            edDarkColor.Properties.Appearance.BackColor = PresentSettings.DarkColor;
            edLightColor.Properties.Appearance.BackColor = PresentSettings.LightColor;
            ceShowImmediately.Checked = PresentSettings.ShowImmediately;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Only a Dispose(true) call frees the designer's component container; the base class
            // is always called.
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.gcBackground = new DevExpress.XtraEditors.GroupControl();
            this.edBackColor = new DevExpress.XtraEditors.ButtonEdit();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.gcPosition = new DevExpress.XtraEditors.GroupControl();
            this.rgPosition = new DevExpress.XtraEditors.RadioGroup();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.cbUseBitmap = new DevExpress.XtraEditors.CheckEdit();
            this.edBackground = new DevExpress.XtraEditors.ButtonEdit();
            this.btnLyricFont = new DevExpress.XtraEditors.SimpleButton();
            this.btnCopyFont = new DevExpress.XtraEditors.SimpleButton();
            this.edTopMargin = new DevExpress.XtraEditors.TextEdit();
            this.edLeftMargin = new DevExpress.XtraEditors.TextEdit();
            this.edRightMargin = new DevExpress.XtraEditors.TextEdit();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.cbCenterVertically = new DevExpress.XtraEditors.CheckEdit();
            this.gcTextSettings = new DevExpress.XtraEditors.GroupControl();
            this.labelControl11 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl10 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl9 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl8 = new DevExpress.XtraEditors.LabelControl();
            this.teOutlineDepth = new DevExpress.XtraEditors.TextEdit();
            this.teShadowDepth = new DevExpress.XtraEditors.TextEdit();
            this.edDarkColor = new DevExpress.XtraEditors.ButtonEdit();
            this.edLightColor = new DevExpress.XtraEditors.ButtonEdit();
            this.btnDefault = new DevExpress.XtraEditors.SimpleButton();
            this.gcMultiMonitors = new DevExpress.XtraEditors.GroupControl();
            this.cbMonitor = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.cbUseMultiMonitors = new DevExpress.XtraEditors.CheckEdit();
            this.gcTextFontStyle = new DevExpress.XtraEditors.GroupControl();
            this.rgTextFontStyle = new DevExpress.XtraEditors.RadioGroup();
            this.gcTextAlign = new DevExpress.XtraEditors.GroupControl();
            this.rgTextAlign = new DevExpress.XtraEditors.RadioGroup();
            this.labelControl12 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl13 = new DevExpress.XtraEditors.LabelControl();
            this.btnOK = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.btnHelp = new DevExpress.XtraEditors.SimpleButton();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.fontDialog = new System.Windows.Forms.FontDialog();
            this.colorDialog = new System.Windows.Forms.ColorDialog();
            this.ceShowImmediately = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.gcBackground)).BeginInit();
            this.gcBackground.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edBackColor.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcPosition)).BeginInit();
            this.gcPosition.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rgPosition.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbUseBitmap.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edBackground.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edTopMargin.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edLeftMargin.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edRightMargin.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbCenterVertically.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcTextSettings)).BeginInit();
            this.gcTextSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.teOutlineDepth.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.teShadowDepth.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDarkColor.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edLightColor.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcMultiMonitors)).BeginInit();
            this.gcMultiMonitors.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbMonitor.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbUseMultiMonitors.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcTextFontStyle)).BeginInit();
            this.gcTextFontStyle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rgTextFontStyle.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcTextAlign)).BeginInit();
            this.gcTextAlign.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rgTextAlign.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceShowImmediately.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // gcBackground
            // 
            this.gcBackground.Controls.Add(this.edBackColor);
            this.gcBackground.Controls.Add(this.labelControl2);
            this.gcBackground.Controls.Add(this.gcPosition);
            this.gcBackground.Controls.Add(this.labelControl1);
            this.gcBackground.Controls.Add(this.cbUseBitmap);
            this.gcBackground.Controls.Add(this.edBackground);
            this.gcBackground.Location = new System.Drawing.Point(12, 12);
            this.gcBackground.Name = "gcBackground";
            this.gcBackground.Size = new System.Drawing.Size(318, 183);
            this.gcBackground.TabIndex = 0;
            this.gcBackground.Text = "Default Background (Picture or Video)";
            // 
            // edBackColor
            // 
            this.edBackColor.Location = new System.Drawing.Point(95, 148);
            this.edBackColor.Name = "edBackColor";
            this.edBackColor.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.edBackColor.Size = new System.Drawing.Size(209, 20);
            this.edBackColor.TabIndex = 5;
            this.edBackColor.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.edColorButtonClick);
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(7, 151);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(82, 13);
            this.labelControl2.TabIndex = 4;
            this.labelControl2.Text = "Background color";
            // 
            // gcPosition
            // 
            this.gcPosition.Controls.Add(this.rgPosition);
            this.gcPosition.Location = new System.Drawing.Point(7, 80);
            this.gcPosition.Name = "gcPosition";
            this.gcPosition.Size = new System.Drawing.Size(295, 52);
            this.gcPosition.TabIndex = 3;
            this.gcPosition.Text = "Picture position";
            // 
            // rgPosition
            // 
            this.rgPosition.Location = new System.Drawing.Point(4, 24);
            this.rgPosition.Name = "rgPosition";
            this.rgPosition.Properties.Columns = 3;
            this.rgPosition.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(0, "Stretch"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(1, "Center"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(2, "Tile")});
            this.rgPosition.Size = new System.Drawing.Size(285, 24);
            this.rgPosition.TabIndex = 0;
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(7, 52);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(45, 13);
            this.labelControl1.TabIndex = 1;
            this.labelControl1.Text = "File name";
            // 
            // cbUseBitmap
            // 
            this.cbUseBitmap.Location = new System.Drawing.Point(5, 24);
            this.cbUseBitmap.Name = "cbUseBitmap";
            this.cbUseBitmap.Properties.Caption = "Use default background";
            this.cbUseBitmap.Size = new System.Drawing.Size(148, 19);
            this.cbUseBitmap.TabIndex = 0;
            // 
            // edBackground
            // 
            this.edBackground.Location = new System.Drawing.Point(58, 49);
            this.edBackground.Name = "edBackground";
            this.edBackground.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.edBackground.Size = new System.Drawing.Size(246, 20);
            this.edBackground.TabIndex = 2;
            this.edBackground.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.edBackgroundButtonClick);
            // 
            // btnLyricFont
            // 
            this.btnLyricFont.Location = new System.Drawing.Point(492, 216);
            this.btnLyricFont.Name = "btnLyricFont";
            this.btnLyricFont.Size = new System.Drawing.Size(161, 23);
            this.btnLyricFont.TabIndex = 11;
            this.btnLyricFont.Text = "simpleButton1";
            this.btnLyricFont.Click += new System.EventHandler(this.btnLyricsFontClick);
            // 
            // btnCopyFont
            // 
            this.btnCopyFont.Location = new System.Drawing.Point(492, 245);
            this.btnCopyFont.Name = "btnCopyFont";
            this.btnCopyFont.Size = new System.Drawing.Size(161, 23);
            this.btnCopyFont.TabIndex = 13;
            this.btnCopyFont.Text = "simpleButton2";
            this.btnCopyFont.Click += new System.EventHandler(this.btnCopyFontClick);
            // 
            // edTopMargin
            // 
            this.edTopMargin.Location = new System.Drawing.Point(596, 12);
            this.edTopMargin.Name = "edTopMargin";
            this.edTopMargin.Size = new System.Drawing.Size(60, 20);
            this.edTopMargin.TabIndex = 2;
            // 
            // edLeftMargin
            // 
            this.edLeftMargin.Location = new System.Drawing.Point(596, 36);
            this.edLeftMargin.Name = "edLeftMargin";
            this.edLeftMargin.Size = new System.Drawing.Size(60, 20);
            this.edLeftMargin.TabIndex = 4;
            // 
            // edRightMargin
            // 
            this.edRightMargin.Location = new System.Drawing.Point(596, 62);
            this.edRightMargin.Name = "edRightMargin";
            this.edRightMargin.Size = new System.Drawing.Size(60, 20);
            this.edRightMargin.TabIndex = 6;
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(464, 15);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(85, 13);
            this.labelControl3.TabIndex = 1;
            this.labelControl3.Text = "Top margin (lines)";
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new System.Drawing.Point(464, 39);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(116, 13);
            this.labelControl4.TabIndex = 3;
            this.labelControl4.Text = "Left margin (characters)";
            // 
            // labelControl5
            // 
            this.labelControl5.Location = new System.Drawing.Point(464, 65);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(122, 13);
            this.labelControl5.TabIndex = 5;
            this.labelControl5.Text = "Right margin (characters)";
            // 
            // cbCenterVertically
            // 
            this.cbCenterVertically.Location = new System.Drawing.Point(459, 161);
            this.cbCenterVertically.Name = "cbCenterVertically";
            this.cbCenterVertically.Properties.Caption = "Center lyrics vertically";
            this.cbCenterVertically.Size = new System.Drawing.Size(194, 19);
            this.cbCenterVertically.TabIndex = 8;
            // 
            // gcTextSettings
            // 
            this.gcTextSettings.Controls.Add(this.labelControl11);
            this.gcTextSettings.Controls.Add(this.labelControl10);
            this.gcTextSettings.Controls.Add(this.labelControl9);
            this.gcTextSettings.Controls.Add(this.labelControl8);
            this.gcTextSettings.Controls.Add(this.teOutlineDepth);
            this.gcTextSettings.Controls.Add(this.teShadowDepth);
            this.gcTextSettings.Controls.Add(this.edDarkColor);
            this.gcTextSettings.Controls.Add(this.edLightColor);
            this.gcTextSettings.Controls.Add(this.btnDefault);
            this.gcTextSettings.Location = new System.Drawing.Point(287, 335);
            this.gcTextSettings.Name = "gcTextSettings";
            this.gcTextSettings.Size = new System.Drawing.Size(364, 126);
            this.gcTextSettings.TabIndex = 16;
            this.gcTextSettings.Text = "Text Font Style Settings";
            // 
            // labelControl11
            // 
            this.labelControl11.Location = new System.Drawing.Point(195, 65);
            this.labelControl11.Name = "labelControl11";
            this.labelControl11.Size = new System.Drawing.Size(29, 13);
            this.labelControl11.TabIndex = 8;
            this.labelControl11.Text = "Depth";
            this.labelControl11.Visible = false;
            // 
            // labelControl10
            // 
            this.labelControl10.Location = new System.Drawing.Point(195, 39);
            this.labelControl10.Name = "labelControl10";
            this.labelControl10.Size = new System.Drawing.Size(29, 13);
            this.labelControl10.TabIndex = 4;
            this.labelControl10.Text = "Depth";
            // 
            // labelControl9
            // 
            this.labelControl9.Location = new System.Drawing.Point(16, 65);
            this.labelControl9.Name = "labelControl9";
            this.labelControl9.Size = new System.Drawing.Size(57, 13);
            this.labelControl9.TabIndex = 2;
            this.labelControl9.Text = "Dark outline";
            // 
            // labelControl8
            // 
            this.labelControl8.Location = new System.Drawing.Point(16, 37);
            this.labelControl8.Name = "labelControl8";
            this.labelControl8.Size = new System.Drawing.Size(58, 13);
            this.labelControl8.TabIndex = 0;
            this.labelControl8.Text = "Light outline";
            // 
            // teOutlineDepth
            // 
            this.teOutlineDepth.Location = new System.Drawing.Point(230, 34);
            this.teOutlineDepth.Name = "teOutlineDepth";
            this.teOutlineDepth.Size = new System.Drawing.Size(78, 20);
            this.teOutlineDepth.TabIndex = 5;
            // 
            // teShadowDepth
            // 
            this.teShadowDepth.Location = new System.Drawing.Point(230, 62);
            this.teShadowDepth.Name = "teShadowDepth";
            this.teShadowDepth.Size = new System.Drawing.Size(78, 20);
            this.teShadowDepth.TabIndex = 6;
            this.teShadowDepth.Visible = false;
            // 
            // edDarkColor
            // 
            this.edDarkColor.Location = new System.Drawing.Point(85, 62);
            this.edDarkColor.Name = "edDarkColor";
            this.edDarkColor.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.edDarkColor.Size = new System.Drawing.Size(82, 20);
            this.edDarkColor.TabIndex = 3;
            this.edDarkColor.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.edColorButtonClick);
            // 
            // edLightColor
            // 
            this.edLightColor.Location = new System.Drawing.Point(85, 36);
            this.edLightColor.Name = "edLightColor";
            this.edLightColor.Properties.Appearance.BackColor = System.Drawing.Color.White;
            this.edLightColor.Properties.Appearance.Options.UseBackColor = true;
            this.edLightColor.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.edLightColor.Size = new System.Drawing.Size(82, 20);
            this.edLightColor.TabIndex = 1;
            this.edLightColor.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.edColorButtonClick);
            // 
            // btnDefault
            // 
            this.btnDefault.Location = new System.Drawing.Point(130, 95);
            this.btnDefault.Name = "btnDefault";
            this.btnDefault.Size = new System.Drawing.Size(105, 23);
            this.btnDefault.TabIndex = 7;
            this.btnDefault.Text = "Restore Defaults";
            this.btnDefault.ToolTip = "Hold down Shift key to restore all presentation settings";
            this.btnDefault.ToolTipIconType = DevExpress.Utils.ToolTipIconType.Information;
            this.btnDefault.Click += new System.EventHandler(this.btnDefaultClick);
            // 
            // gcMultiMonitors
            // 
            this.gcMultiMonitors.Controls.Add(this.cbMonitor);
            this.gcMultiMonitors.Controls.Add(this.labelControl6);
            this.gcMultiMonitors.Controls.Add(this.cbUseMultiMonitors);
            this.gcMultiMonitors.Location = new System.Drawing.Point(12, 216);
            this.gcMultiMonitors.Name = "gcMultiMonitors";
            this.gcMultiMonitors.Size = new System.Drawing.Size(284, 93);
            this.gcMultiMonitors.TabIndex = 9;
            this.gcMultiMonitors.Text = "Multiple Monitors";
            // 
            // cbMonitor
            // 
            this.cbMonitor.Location = new System.Drawing.Point(95, 55);
            this.cbMonitor.Name = "cbMonitor";
            this.cbMonitor.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbMonitor.Size = new System.Drawing.Size(174, 20);
            this.cbMonitor.TabIndex = 2;
            // 
            // labelControl6
            // 
            this.labelControl6.Location = new System.Drawing.Point(17, 58);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new System.Drawing.Size(73, 13);
            this.labelControl6.TabIndex = 1;
            this.labelControl6.Text = "Display Monitor";
            // 
            // cbUseMultiMonitors
            // 
            this.cbUseMultiMonitors.Location = new System.Drawing.Point(15, 30);
            this.cbUseMultiMonitors.Name = "cbUseMultiMonitors";
            this.cbUseMultiMonitors.Properties.Caption = "Enabled";
            this.cbUseMultiMonitors.Size = new System.Drawing.Size(75, 19);
            this.cbUseMultiMonitors.TabIndex = 0;
            // 
            // gcTextFontStyle
            // 
            this.gcTextFontStyle.Controls.Add(this.rgTextFontStyle);
            this.gcTextFontStyle.Location = new System.Drawing.Point(12, 335);
            this.gcTextFontStyle.Name = "gcTextFontStyle";
            this.gcTextFontStyle.Size = new System.Drawing.Size(244, 126);
            this.gcTextFontStyle.TabIndex = 15;
            this.gcTextFontStyle.Text = "Text Font Style";
            // 
            // rgTextFontStyle
            // 
            this.rgTextFontStyle.Location = new System.Drawing.Point(4, 24);
            this.rgTextFontStyle.Name = "rgTextFontStyle";
            this.rgTextFontStyle.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(0, "None"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(2, "Shadow"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(3, "Emboss"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(4, "Engrave"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(5, "Outline")});
            this.rgTextFontStyle.Size = new System.Drawing.Size(226, 97);
            this.rgTextFontStyle.TabIndex = 0;
            // 
            // gcTextAlign
            // 
            this.gcTextAlign.Controls.Add(this.rgTextAlign);
            this.gcTextAlign.Location = new System.Drawing.Point(457, 103);
            this.gcTextAlign.Name = "gcTextAlign";
            this.gcTextAlign.Size = new System.Drawing.Size(199, 52);
            this.gcTextAlign.TabIndex = 7;
            this.gcTextAlign.Text = "Text Alignment";
            // 
            // rgTextAlign
            // 
            this.rgTextAlign.Location = new System.Drawing.Point(4, 24);
            this.rgTextAlign.Name = "rgTextAlign";
            this.rgTextAlign.Properties.Columns = 3;
            this.rgTextAlign.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(0, "Left"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(1, "Center"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(2, "Right")});
            this.rgTextAlign.Size = new System.Drawing.Size(190, 24);
            this.rgTextAlign.TabIndex = 0;
            // 
            // labelControl12
            // 
            this.labelControl12.Location = new System.Drawing.Point(404, 220);
            this.labelControl12.Name = "labelControl12";
            this.labelControl12.Size = new System.Drawing.Size(50, 13);
            this.labelControl12.TabIndex = 10;
            this.labelControl12.Text = "Lyrics font";
            // 
            // labelControl13
            // 
            this.labelControl13.Location = new System.Drawing.Point(404, 251);
            this.labelControl13.Name = "labelControl13";
            this.labelControl13.Size = new System.Drawing.Size(70, 13);
            this.labelControl13.TabIndex = 12;
            this.labelControl13.Text = "Copyright font";
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(213, 490);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 17;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOKClick);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(297, 490);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 18;
            this.btnCancel.Text = "Cancel";
            // 
            // btnHelp
            // 
            this.btnHelp.Location = new System.Drawing.Point(381, 490);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(75, 23);
            this.btnHelp.TabIndex = 19;
            this.btnHelp.Text = "Help";
            this.btnHelp.Click += new System.EventHandler(this.btnHelpClick);
            // 
            // openFileDialog
            // 
            this.openFileDialog.FileName = "openFileDialog1";
            // 
            // ceShowImmediately
            // 
            this.ceShowImmediately.Location = new System.Drawing.Point(469, 290);
            this.ceShowImmediately.Name = "ceShowImmediately";
            this.ceShowImmediately.Properties.Caption = "Show Presentation Immediately";
            this.ceShowImmediately.Size = new System.Drawing.Size(182, 19);
            this.ceShowImmediately.TabIndex = 14;
            // 
            // PresentSetupForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(668, 525);
            this.Controls.Add(this.ceShowImmediately);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.labelControl13);
            this.Controls.Add(this.labelControl12);
            this.Controls.Add(this.gcTextAlign);
            this.Controls.Add(this.gcTextFontStyle);
            this.Controls.Add(this.gcMultiMonitors);
            this.Controls.Add(this.gcTextSettings);
            this.Controls.Add(this.cbCenterVertically);
            this.Controls.Add(this.labelControl5);
            this.Controls.Add(this.labelControl4);
            this.Controls.Add(this.labelControl3);
            this.Controls.Add(this.edRightMargin);
            this.Controls.Add(this.edLeftMargin);
            this.Controls.Add(this.edTopMargin);
            this.Controls.Add(this.btnCopyFont);
            this.Controls.Add(this.btnLyricFont);
            this.Controls.Add(this.gcBackground);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PresentSetupForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Presentation Setup";
            ((System.ComponentModel.ISupportInitialize)(this.gcBackground)).EndInit();
            this.gcBackground.ResumeLayout(false);
            this.gcBackground.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edBackColor.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcPosition)).EndInit();
            this.gcPosition.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.rgPosition.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbUseBitmap.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edBackground.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edTopMargin.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edLeftMargin.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edRightMargin.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbCenterVertically.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcTextSettings)).EndInit();
            this.gcTextSettings.ResumeLayout(false);
            this.gcTextSettings.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.teOutlineDepth.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.teShadowDepth.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDarkColor.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edLightColor.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcMultiMonitors)).EndInit();
            this.gcMultiMonitors.ResumeLayout(false);
            this.gcMultiMonitors.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbMonitor.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbUseMultiMonitors.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcTextFontStyle)).EndInit();
            this.gcTextFontStyle.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.rgTextFontStyle.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcTextAlign)).EndInit();
            this.gcTextAlign.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.rgTextAlign.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceShowImmediately.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private GroupControl gcBackground;
        private SimpleButton btnLyricFont;
        private SimpleButton btnCopyFont;
        private LabelControl labelControl1;
        private CheckEdit cbUseBitmap;
        private ButtonEdit edBackground;
        private TextEdit edTopMargin;
        private TextEdit edLeftMargin;
        private TextEdit edRightMargin;
        private LabelControl labelControl3;
        private LabelControl labelControl4;
        private LabelControl labelControl5;
        private CheckEdit cbCenterVertically;
        private GroupControl gcTextSettings;
        private LabelControl labelControl11;
        private LabelControl labelControl10;
        private LabelControl labelControl9;
        private LabelControl labelControl8;
        private TextEdit teOutlineDepth;
        private TextEdit teShadowDepth;
        private ButtonEdit edDarkColor;
        private ButtonEdit edLightColor;
        private SimpleButton btnDefault;
        private GroupControl gcMultiMonitors;
        private ComboBoxEdit cbMonitor;
        private LabelControl labelControl6;
        private CheckEdit cbUseMultiMonitors;
        private GroupControl gcTextFontStyle;
        private RadioGroup rgTextFontStyle;
        private GroupControl gcTextAlign;
        private RadioGroup rgTextAlign;
        private GroupControl gcPosition;
        private RadioGroup rgPosition;
        private LabelControl labelControl12;
        private LabelControl labelControl13;
        /// <summary>
        /// The chosen colour lives in Properties.Appearance.BackColor, which is what the
        /// constructor sets and OK reads.
        /// </summary>
        private ButtonEdit edBackColor;
        private LabelControl labelControl2;
        private SimpleButton btnOK;
        private SimpleButton btnCancel;
        private SimpleButton btnHelp;
        private OpenFileDialog openFileDialog;
        private FontDialog fontDialog;
        private ColorDialog colorDialog;
        private CheckEdit ceShowImmediately;

        /// <summary>
        /// btnOK carries DialogResult.OK, so the form closes after this handler returns unless the
        /// handler resets DialogResult.
        /// </summary>
        private void btnOKClick(object sender, EventArgs e)
        {
            int topMargin, leftMargin, rightMargin, shadowDepth, outlineDepth;
            // The || chain stops at the first field that fails. With top "1" and left "x", left
            // fails and the right margin and depths are not parsed.
            if(!int.TryParse(edTopMargin.Text, out topMargin) || !int.TryParse(edLeftMargin.Text, out leftMargin) ||
                !int.TryParse(edRightMargin.Text, out rightMargin) || !int.TryParse(teShadowDepth.Text, out shadowDepth) ||
                !int.TryParse(teOutlineDepth.Text, out outlineDepth))
            {
                CAMessageBox.DisplayError("Please enter whole numbers for the margins and depths.");
                // Resetting DialogResult to None cancels the close that btnOK's DialogResult would
                // otherwise cause, so the user can correct the field.
                DialogResult = DialogResult.None;
                return;
            }
            PresentSettings.LyricFont = tempLyricFont.Clone();
            PresentSettings.FooterFont = tempCopyFont.Clone();
            PresentSettings.BackgroundColor = edBackColor.Properties.Appearance.BackColor;
            PresentSettings.TextAlign = (WATextAlign)rgTextAlign.SelectedIndex;
            PresentSettings.Bitmap = edBackground.Text;
            // The numeric fields were parsed before any assignment, so text that is not a number
            // keeps the dialog open and changes nothing.
            PresentSettings.TopMargin = topMargin;
            PresentSettings.LeftMargin = leftMargin;
            PresentSettings.RightMargin = rightMargin;
            PresentSettings.UseMultipleMonitors = cbUseMultiMonitors.Checked;
            // Stores the combo position, which matches the Screen.AllScreens index because of the
            // order the constructor used to fill the list.
            PresentSettings.MonitorNr = cbMonitor.SelectedIndex;
            PresentSettings.UseBitmap = cbUseBitmap.Checked;
            PresentSettings.BitmapPosition = rgPosition.SelectedIndex;
            PresentSettings.CenterVertically = cbCenterVertically.Checked;
            PresentSettings.FontStyle = (PresentFontStyles)rgTextFontStyle.SelectedIndex;
            PresentSettings.ShadowDepth = shadowDepth;
            PresentSettings.OutlineDepth = outlineDepth;
            PresentSettings.DarkColor = edDarkColor.Properties.Appearance.BackColor;
            PresentSettings.LightColor = edLightColor.Properties.Appearance.BackColor;
            PresentSettings.ShowImmediately = ceShowImmediately.Checked;
            // Runs only after every PresentSettings value above has been assigned.
            Global.WriteSettings(null);
        }

        private void edBackgroundButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            // Offers three filter entries: images, videos and all files.
            openFileDialog.Filter = "All image files (*.bmp *.jpg *.jpeg *.png)|*.bmp;*.jpg;*.jpeg;*.png|" +
                "All video files (*.mkv, *.mp4, *.mpg *.mpeg *.wmv *.avi)|*.mkv;*.mp4;*.mpg;*.mpeg;*.wmv;*.avi|" +
                "All files (*.*)|*.*";
            openFileDialog.Title = "Select Background";
            // An existing path opens the dialog on that file.
            if(!string.IsNullOrEmpty(edBackground.Text))
            {
                openFileDialog.FileName = edBackground.Text;
            }
            else
            {
                // Clears the designer's placeholder file name and starts in the media folder if
                // one is set.
                openFileDialog.FileName = "";
                if(!string.IsNullOrEmpty(WAGlobal.Instance.MediaFolderName))
                {
                    openFileDialog.InitialDirectory = WAGlobal.Instance.MediaFolderName;
                }               
            }
            if(DialogResult.OK == openFileDialog.ShowDialog()) 
            {
                // Keeps the path that CheckCopyToMediaFolder returns rather than the picked path.
                // Picking a file also ticks the use-background box.
                edBackground.Text = WAGlobal.Instance.CheckCopyToMediaFolder(openFileDialog.FileName);
                cbUseBitmap.Checked = true;
            }
        }

        private void btnLyricsFontClick(object sender, EventArgs e)
        {
            fontDialog.Font = tempLyricFont.Font;
            fontDialog.Color = tempLyricFont.Color;
            fontDialog.ShowColor = true;

            if(fontDialog.ShowDialog() == DialogResult.OK)
            {
                tempLyricFont.Font = fontDialog.Font;
                tempLyricFont.Color = fontDialog.Color;
                // Refreshes the button caption so it shows the new font; nothing reaches
                // PresentSettings until OK.
                btnLyricFont.Text = tempLyricFont.ToString();
            }
        }

        private void btnCopyFontClick(object sender, EventArgs e)
        {
            fontDialog.Font = tempCopyFont.Font;
            fontDialog.Color = tempCopyFont.Color;
            fontDialog.ShowColor = true;

            if(fontDialog.ShowDialog() == DialogResult.OK)
            {
                tempCopyFont.Font = fontDialog.Font;
                tempCopyFont.Color = fontDialog.Color;
                btnCopyFont.Text = tempCopyFont.ToString();
            }
        }

        /// <summary>
        /// A plain click resets only the text-style depths and outline colours. Holding Shift also
        /// resets the background, alignment, margins, monitor, fonts and show-immediately options.
        /// Nothing is saved until OK is pressed.
        /// </summary>
        private void btnDefaultClick(object sender, EventArgs e)
        {
            // Reset the font style settings
            teShadowDepth.Text = "4";
            teOutlineDepth.Text = "2";
            edDarkColor.Properties.Appearance.BackColor = SystemColors.ControlDarkDark;
            edLightColor.Properties.Appearance.BackColor = SystemColors.ControlLightLight;
            // The Shift state is read when the click is handled, so the key has to be held while
            // clicking.
            if(NativeMethods.ShiftPressed)
            {
                rgTextFontStyle.SelectedIndex = 0;
                cbUseBitmap.Checked = false;
                edBackground.Text = "";
                rgPosition.SelectedIndex = 0;
                edBackColor.BackColor = PresentSettings.DefaultBackgroundColor;
                rgTextAlign.SelectedIndex = 1;
                edTopMargin.Text = "1";
                edLeftMargin.Text = "0";
                edRightMargin.Text = "0";
                cbCenterVertically.Checked = false;
                // Picks the last screen in the list: with two screens the index is 1, with one
                // screen it is 0.
                cbMonitor.SelectedIndex = Screen.AllScreens.Length-1;
                cbUseMultiMonitors.Checked = true;
                ceShowImmediately.Checked = false;
                // Replaces the working copy's font with new Font objects; the captions are
                // refreshed so the buttons show the reset fonts.
                tempLyricFont.Font = new Font("Arial", 36, FontStyle.Bold);
                tempLyricFont.Color = Color.White;
                btnLyricFont.Text = tempLyricFont.ToString();
                tempCopyFont.Font = new Font("Arial", 12, FontStyle.Regular);
                tempCopyFont.Color = Color.White;
                btnCopyFont.Text = tempCopyFont.ToString();
            }
        }

        /// <summary>
        /// Shared by the background, dark and light colour editors; the sender identifies which
        /// editor receives the chosen colour.
        /// </summary>
        private void edColorButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            ButtonEdit be = sender as ButtonEdit;
            if(be != null)
            {
                colorDialog.Color = be.BackColor;

                if(DialogResult.OK == colorDialog.ShowDialog()) 
                {
                    // A cancelled colour dialog leaves the editor's colour unchanged.
                    be.Properties.Appearance.BackColor = colorDialog.Color;
                }
            }
        }

        private void btnHelpClick(object sender, EventArgs e)
        {
            // Opens WA.chm at a topic chosen by numeric ID, passed as a string.
            Help.ShowHelp(this, "WA.chm", HelpNavigator.TopicId, 325.ToString());
        }
    }
}
