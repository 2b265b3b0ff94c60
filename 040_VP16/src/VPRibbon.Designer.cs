namespace VP16
{
    public partial class VPRibbon
    {
        private System.ComponentModel.IContainer components;
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public VPRibbon(System.ComponentModel.IContainer container) : 
                this()
        {
            if ((container != null))
            {
                container.Add(this);
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public VPRibbon() : 
                base(Globals.Factory.GetRibbonFactory())
        {
            this.InitializeComponent();
        }
        
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && (components != null))
                {
                    components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        #region Component Designer generated code
        
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem tabaddinsdrodownitem1Item = this.Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem tabaddinsdrodownitem11Item = this.Factory.CreateRibbonDropDownItem();
            Microsoft.Office.Tools.Ribbon.RibbonDropDownItem tabaddinsdrodownitem111Item = this.Factory.CreateRibbonDropDownItem();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VPRibbon));
            this.Tab1 = this.Factory.CreateRibbonTab();
            this.Group1 = this.Factory.CreateRibbonGroup();
            this.TabVideoPoint = this.Factory.CreateRibbonTab();
            this.GroupVPShape = this.Factory.CreateRibbonGroup();
            this.ButtonInsertVP = this.Factory.CreateRibbonButton();
            this.ButtonTestVP = this.Factory.CreateRibbonButton();
            this.ButtonRemoveVP = this.Factory.CreateRibbonButton();
            this.GroupVideoSource = this.Factory.CreateRibbonGroup();
            this.DropDownSource = this.Factory.CreateRibbonDropDown();
            this.GroupVideoInputDevice = this.Factory.CreateRibbonGroup();
            this.DropDownVideoInputDeviceDeviceName = this.Factory.CreateRibbonDropDown();
            this.DropDownInputFormat = this.Factory.CreateRibbonDropDown();
            this.DropDownFrameRate = this.Factory.CreateRibbonDropDown();
            this.GroupAudioInputDevice = this.Factory.CreateRibbonGroup();
            this.DropDownAudioInputDeviceInputDevice = this.Factory.CreateRibbonDropDown();
            this.DropDownAudioInputLine = this.Factory.CreateRibbonDropDown();
            this.DropDownAudioInputFormat = this.Factory.CreateRibbonDropDown();
            this.GroupIPCamera = this.Factory.CreateRibbonGroup();
            this.EditBoxIPCameraURL = this.Factory.CreateRibbonEditBox();
            this.GroupOverlays = this.Factory.CreateRibbonGroup();
            this.ButtonTextOverlay = this.Factory.CreateRibbonButton();
            this.ButtonPictureOverlay = this.Factory.CreateRibbonButton();
            this.GroupMiscellaneous = this.Factory.CreateRibbonGroup();
            this.ButtonDPSettings = this.Factory.CreateRibbonButton();
            this.ButtonMiscWebsite = this.Factory.CreateRibbonButton();
            this.ButtonMiscHelp = this.Factory.CreateRibbonButton();
            this.ButtonMiscCheckForUpdates = this.Factory.CreateRibbonButton();
            this.Separator1 = this.Factory.CreateRibbonSeparator();
            this.ButtonMiscAbout = this.Factory.CreateRibbonButton();
            this.ButtonChromaKey = this.Factory.CreateRibbonButton();
            this.Tab1.SuspendLayout();
            this.TabVideoPoint.SuspendLayout();
            this.GroupVPShape.SuspendLayout();
            this.GroupVideoSource.SuspendLayout();
            this.GroupVideoInputDevice.SuspendLayout();
            this.GroupAudioInputDevice.SuspendLayout();
            this.GroupIPCamera.SuspendLayout();
            this.GroupOverlays.SuspendLayout();
            this.GroupMiscellaneous.SuspendLayout();
            this.SuspendLayout();
            // 
            // Tab1
            // 
            this.Tab1.ControlId.ControlIdType = Microsoft.Office.Tools.Ribbon.RibbonControlIdType.Office;
            this.Tab1.Groups.Add(this.Group1);
            this.Tab1.Label = "TabAddIns";
            this.Tab1.Name = "Tab1";
            // 
            // Group1
            // 
            this.Group1.Label = "Group1";
            this.Group1.Name = "Group1";
            // 
            // TabVideoPoint
            // 
            this.TabVideoPoint.Groups.Add(this.GroupVPShape);
            this.TabVideoPoint.Groups.Add(this.GroupVideoSource);
            this.TabVideoPoint.Groups.Add(this.GroupVideoInputDevice);
            this.TabVideoPoint.Groups.Add(this.GroupAudioInputDevice);
            this.TabVideoPoint.Groups.Add(this.GroupIPCamera);
            this.TabVideoPoint.Groups.Add(this.GroupOverlays);
            this.TabVideoPoint.Groups.Add(this.GroupMiscellaneous);
            this.TabVideoPoint.Label = "VideoPoint";
            this.TabVideoPoint.Name = "TabVideoPoint";
            // 
            // GroupVPShape
            // 
            this.GroupVPShape.Items.Add(this.ButtonInsertVP);
            this.GroupVPShape.Items.Add(this.ButtonTestVP);
            this.GroupVPShape.Items.Add(this.ButtonRemoveVP);
            this.GroupVPShape.Label = "Shape";
            this.GroupVPShape.Name = "GroupVPShape";
            // 
            // ButtonInsertVP
            // 
            this.ButtonInsertVP.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.ButtonInsertVP.Enabled = false;
            this.ButtonInsertVP.Label = "Insert";
            this.ButtonInsertVP.Name = "ButtonInsertVP";
            this.ButtonInsertVP.OfficeImageId = "DistributionListAddNewMember";
            this.ButtonInsertVP.ShowImage = true;
            this.ButtonInsertVP.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.ButtonInsertVP_Click);
            // 
            // ButtonTestVP
            // 
            this.ButtonTestVP.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.ButtonTestVP.Enabled = false;
            this.ButtonTestVP.Label = "Test";
            this.ButtonTestVP.Name = "ButtonTestVP";
            this.ButtonTestVP.OfficeImageId = "ZoomPrintPreviewExcel";
            this.ButtonTestVP.ShowImage = true;
            this.ButtonTestVP.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.ButtonTestVP_Click);
            // 
            // ButtonRemoveVP
            // 
            this.ButtonRemoveVP.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.ButtonRemoveVP.Enabled = false;
            this.ButtonRemoveVP.Label = "Remove";
            this.ButtonRemoveVP.Name = "ButtonRemoveVP";
            this.ButtonRemoveVP.OfficeImageId = "PrintPreviewClose";
            this.ButtonRemoveVP.ShowImage = true;
            this.ButtonRemoveVP.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.ButtonRemoveVP_Click);
            // 
            // GroupVideoSource
            // 
            this.GroupVideoSource.Items.Add(this.DropDownSource);
            this.GroupVideoSource.Label = "Video Source";
            this.GroupVideoSource.Name = "GroupVideoSource";
            // 
            // DropDownSource
            // 
            tabaddinsdrodownitem1Item.Label = "Nothing";
            tabaddinsdrodownitem11Item.Label = "Video Input Device";
            tabaddinsdrodownitem111Item.Label = "IP Camera";
            this.DropDownSource.Items.Add(tabaddinsdrodownitem1Item);
            this.DropDownSource.Items.Add(tabaddinsdrodownitem11Item);
            this.DropDownSource.Items.Add(tabaddinsdrodownitem111Item);
            this.DropDownSource.Label = "Source";
            this.DropDownSource.Name = "DropDownSource";
            this.DropDownSource.SizeString = "wwwwwwwwwwww";
            this.DropDownSource.SelectionChanged += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DropDownSource_SelectionChanged);
            // 
            // GroupVideoInputDevice
            // 
            this.GroupVideoInputDevice.Items.Add(this.DropDownVideoInputDeviceDeviceName);
            this.GroupVideoInputDevice.Items.Add(this.DropDownInputFormat);
            this.GroupVideoInputDevice.Items.Add(this.DropDownFrameRate);
            this.GroupVideoInputDevice.Items.Add(this.ButtonChromaKey);
            this.GroupVideoInputDevice.Label = "Video Input Device";
            this.GroupVideoInputDevice.Name = "GroupVideoInputDevice";
            // 
            // DropDownVideoInputDeviceDeviceName
            // 
            this.DropDownVideoInputDeviceDeviceName.Label = "Device:";
            this.DropDownVideoInputDeviceDeviceName.Name = "DropDownVideoInputDeviceDeviceName";
            this.DropDownVideoInputDeviceDeviceName.SizeString = "wwwwwwwwwwww";
            this.DropDownVideoInputDeviceDeviceName.SelectionChanged += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DropDownVideoInputDeviceDeviceName_SelectionChanged);
            // 
            // DropDownInputFormat
            // 
            this.DropDownInputFormat.Label = "Format:";
            this.DropDownInputFormat.Name = "DropDownInputFormat";
            this.DropDownInputFormat.SizeString = "wwwwwwwwwwww";
            this.DropDownInputFormat.SelectionChanged += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DropDownInputFormat_SelectionChanged);
            // 
            // DropDownFrameRate
            // 
            this.DropDownFrameRate.Label = "Frame rate:";
            this.DropDownFrameRate.Name = "DropDownFrameRate";
            this.DropDownFrameRate.SizeString = "wwww";
            this.DropDownFrameRate.SelectionChanged += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DropDownFrameRate_SelectionChanged);
            // 
            // GroupAudioInputDevice
            // 
            this.GroupAudioInputDevice.Items.Add(this.DropDownAudioInputDeviceInputDevice);
            this.GroupAudioInputDevice.Items.Add(this.DropDownAudioInputLine);
            this.GroupAudioInputDevice.Items.Add(this.DropDownAudioInputFormat);
            this.GroupAudioInputDevice.Label = "Audio Input Device";
            this.GroupAudioInputDevice.Name = "GroupAudioInputDevice";
            // 
            // DropDownAudioInputDeviceInputDevice
            // 
            this.DropDownAudioInputDeviceInputDevice.Label = "Device:";
            this.DropDownAudioInputDeviceInputDevice.Name = "DropDownAudioInputDeviceInputDevice";
            this.DropDownAudioInputDeviceInputDevice.SizeString = "wwwwwwwwwwww";
            this.DropDownAudioInputDeviceInputDevice.SelectionChanged += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DropDownAudioInputDeviceInputDevice_SelectionChanged);
            // 
            // DropDownAudioInputLine
            // 
            this.DropDownAudioInputLine.Label = "Line:";
            this.DropDownAudioInputLine.Name = "DropDownAudioInputLine";
            this.DropDownAudioInputLine.SizeString = "wwwwwwwwwwww";
            this.DropDownAudioInputLine.SelectionChanged += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DropDownAudioInputLine_SelectionChanged);
            // 
            // DropDownAudioInputFormat
            // 
            this.DropDownAudioInputFormat.Label = "Format:";
            this.DropDownAudioInputFormat.Name = "DropDownAudioInputFormat";
            this.DropDownAudioInputFormat.SizeString = "wwwwwwwwwwww";
            this.DropDownAudioInputFormat.SelectionChanged += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.DropDownAudioInputFormat_SelectionChanged);
            // 
            // GroupIPCamera
            // 
            this.GroupIPCamera.Items.Add(this.EditBoxIPCameraURL);
            this.GroupIPCamera.Label = "IP Camera";
            this.GroupIPCamera.Name = "GroupIPCamera";
            // 
            // EditBoxIPCameraURL
            // 
            this.EditBoxIPCameraURL.Label = "URL:";
            this.EditBoxIPCameraURL.Name = "EditBoxIPCameraURL";
            this.EditBoxIPCameraURL.SizeString = "wwwwwwwwwwwwwwwwww";
            this.EditBoxIPCameraURL.Text = null;
            this.EditBoxIPCameraURL.TextChanged += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.EditBoxIPCameraURL_TextChanged);
            // 
            // GroupOverlays
            // 
            this.GroupOverlays.Items.Add(this.ButtonTextOverlay);
            this.GroupOverlays.Items.Add(this.ButtonPictureOverlay);
            this.GroupOverlays.Label = "Overlays";
            this.GroupOverlays.Name = "GroupOverlays";
            // 
            // ButtonTextOverlay
            // 
            this.ButtonTextOverlay.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.ButtonTextOverlay.Label = "Text";
            this.ButtonTextOverlay.Name = "ButtonTextOverlay";
            this.ButtonTextOverlay.OfficeImageId = "FormControlLabel";
            this.ButtonTextOverlay.ShowImage = true;
            this.ButtonTextOverlay.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.ButtonTextOverlay_Click);
            // 
            // ButtonPictureOverlay
            // 
            this.ButtonPictureOverlay.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.ButtonPictureOverlay.Label = "Picture";
            this.ButtonPictureOverlay.Name = "ButtonPictureOverlay";
            this.ButtonPictureOverlay.OfficeImageId = "PictureReflectionGalleryItem";
            this.ButtonPictureOverlay.ShowImage = true;
            this.ButtonPictureOverlay.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.ButtonPictureOverlay_Click);
            // 
            // GroupMiscellaneous
            // 
            this.GroupMiscellaneous.Items.Add(this.ButtonDPSettings);
            this.GroupMiscellaneous.Items.Add(this.ButtonMiscWebsite);
            this.GroupMiscellaneous.Items.Add(this.ButtonMiscHelp);
            this.GroupMiscellaneous.Items.Add(this.ButtonMiscCheckForUpdates);
            this.GroupMiscellaneous.Items.Add(this.Separator1);
            this.GroupMiscellaneous.Items.Add(this.ButtonMiscAbout);
            this.GroupMiscellaneous.Label = "Miscellaneous";
            this.GroupMiscellaneous.Name = "GroupMiscellaneous";
            // 
            // ButtonDPSettings
            // 
            this.ButtonDPSettings.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.ButtonDPSettings.Label = "Settings";
            this.ButtonDPSettings.Name = "ButtonDPSettings";
            this.ButtonDPSettings.OfficeImageId = "ApplicationOptionsDialog";
            this.ButtonDPSettings.ShowImage = true;
            this.ButtonDPSettings.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.ButtonDPSettings_Click);
            // 
            // ButtonMiscWebsite
            // 
            this.ButtonMiscWebsite.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.ButtonMiscWebsite.Image = global::VP16.My.Resources.Resources.website2;
            this.ButtonMiscWebsite.Label = "Website";
            this.ButtonMiscWebsite.Name = "ButtonMiscWebsite";
            this.ButtonMiscWebsite.ShowImage = true;
            this.ButtonMiscWebsite.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.ButtonMiscWebsite_Click);
            // 
            // ButtonMiscHelp
            // 
            this.ButtonMiscHelp.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.ButtonMiscHelp.Image = global::VP16.My.Resources.Resources.help2;
            this.ButtonMiscHelp.Label = "Help";
            this.ButtonMiscHelp.Name = "ButtonMiscHelp";
            this.ButtonMiscHelp.ShowImage = true;
            this.ButtonMiscHelp.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.ButtonMiscHelp_Click);
            // 
            // ButtonMiscCheckForUpdates
            // 
            this.ButtonMiscCheckForUpdates.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.ButtonMiscCheckForUpdates.Image = global::VP16.My.Resources.Resources.checkforupdate2;
            this.ButtonMiscCheckForUpdates.Label = "Check for updates";
            this.ButtonMiscCheckForUpdates.Name = "ButtonMiscCheckForUpdates";
            this.ButtonMiscCheckForUpdates.ShowImage = true;
            this.ButtonMiscCheckForUpdates.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.ButtonMiscCheckForUpdates_Click);
            // 
            // Separator1
            // 
            this.Separator1.Name = "Separator1";
            // 
            // ButtonMiscAbout
            // 
            this.ButtonMiscAbout.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.ButtonMiscAbout.Image = ((System.Drawing.Image)(resources.GetObject("ButtonMiscAbout.Image")));
            this.ButtonMiscAbout.Label = "About";
            this.ButtonMiscAbout.Name = "ButtonMiscAbout";
            this.ButtonMiscAbout.ShowImage = true;
            this.ButtonMiscAbout.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.ButtonMiscAbout_Click);
            // 
            // ButtonChromaKey
            // 
            this.ButtonChromaKey.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.ButtonChromaKey.Enabled = false;
            this.ButtonChromaKey.Label = "Chroma Key";
            this.ButtonChromaKey.Name = "ButtonChromaKey";
            this.ButtonChromaKey.OfficeImageId = "SheetBackground";
            this.ButtonChromaKey.ShowImage = true;
            this.ButtonChromaKey.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.ButtonChromaKey_Click);
            // 
            // VPRibbon
            // 
            this.Name = "VPRibbon";
            this.RibbonType = "Microsoft.PowerPoint.Presentation";
            this.Tabs.Add(this.Tab1);
            this.Tabs.Add(this.TabVideoPoint);
            this.Tab1.ResumeLayout(false);
            this.Tab1.PerformLayout();
            this.TabVideoPoint.ResumeLayout(false);
            this.TabVideoPoint.PerformLayout();
            this.GroupVPShape.ResumeLayout(false);
            this.GroupVPShape.PerformLayout();
            this.GroupVideoSource.ResumeLayout(false);
            this.GroupVideoSource.PerformLayout();
            this.GroupVideoInputDevice.ResumeLayout(false);
            this.GroupVideoInputDevice.PerformLayout();
            this.GroupAudioInputDevice.ResumeLayout(false);
            this.GroupAudioInputDevice.PerformLayout();
            this.GroupIPCamera.ResumeLayout(false);
            this.GroupIPCamera.PerformLayout();
            this.GroupOverlays.ResumeLayout(false);
            this.GroupOverlays.PerformLayout();
            this.GroupMiscellaneous.ResumeLayout(false);
            this.GroupMiscellaneous.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        internal Microsoft.Office.Tools.Ribbon.RibbonTab Tab1 { get; set; }
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup Group1 { get; set; }
        internal Microsoft.Office.Tools.Ribbon.RibbonTab TabVideoPoint { get; set; }
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup GroupVPShape { get; set; }
        internal Microsoft.Office.Tools.Ribbon.RibbonButton ButtonInsertVP { get; set; }
        internal Microsoft.Office.Tools.Ribbon.RibbonButton ButtonRemoveVP { get; set; }
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup GroupVideoSource { get; set; }
        internal Microsoft.Office.Tools.Ribbon.RibbonDropDown DropDownSource { get; set; }
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup GroupVideoInputDevice { get; set; }
        internal Microsoft.Office.Tools.Ribbon.RibbonDropDown DropDownVideoInputDeviceDeviceName { get; set; }
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup GroupIPCamera { get; set; }
        internal Microsoft.Office.Tools.Ribbon.RibbonEditBox EditBoxIPCameraURL { get; set; }
        internal Microsoft.Office.Tools.Ribbon.RibbonDropDown DropDownInputFormat { get; set; }
        internal Microsoft.Office.Tools.Ribbon.RibbonDropDown DropDownFrameRate { get; set; }
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup GroupAudioInputDevice { get; set; }
        internal Microsoft.Office.Tools.Ribbon.RibbonDropDown DropDownAudioInputDeviceInputDevice { get; set; }
        internal Microsoft.Office.Tools.Ribbon.RibbonDropDown DropDownAudioInputLine { get; set; }
        internal Microsoft.Office.Tools.Ribbon.RibbonDropDown DropDownAudioInputFormat { get; set; }
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup GroupOverlays { get; set; }
        internal Microsoft.Office.Tools.Ribbon.RibbonButton ButtonTextOverlay { get; set; }
        internal Microsoft.Office.Tools.Ribbon.RibbonButton ButtonPictureOverlay { get; set; }
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup GroupMiscellaneous { get; set; }
        internal Microsoft.Office.Tools.Ribbon.RibbonButton ButtonDPSettings { get; set; }
        internal Microsoft.Office.Tools.Ribbon.RibbonButton ButtonMiscWebsite { get; set; }
        internal Microsoft.Office.Tools.Ribbon.RibbonButton ButtonMiscHelp { get; set; }
        internal Microsoft.Office.Tools.Ribbon.RibbonButton ButtonMiscCheckForUpdates { get; set; }
        internal Microsoft.Office.Tools.Ribbon.RibbonSeparator Separator1 { get; set; }
        internal Microsoft.Office.Tools.Ribbon.RibbonButton ButtonMiscAbout { get; set; }
        internal Microsoft.Office.Tools.Ribbon.RibbonButton ButtonTestVP { get; set; }
        internal Microsoft.Office.Tools.Ribbon.RibbonButton ButtonChromaKey { get; set; }
    }
    
    partial class ThisRibbonCollection
    {
        [System.Diagnostics.DebuggerNonUserCode()]
        internal VPRibbon VPRibbon
        {
            get
            {
                return this.GetRibbon<VPRibbon>();
            }
        }
    }
}
