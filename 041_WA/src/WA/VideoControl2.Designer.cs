namespace WA
{
	partial class VideoControl2
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Visioforge video player control.
		/// </summary>
		public VisioForge.Controls.UI.WinForms.MediaPlayer vfMediaPlayer;

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VideoControl2));
			VisioForge.Types.VideoRendererSettingsWinForms videoRendererSettingsWinForms1 = new VisioForge.Types.VideoRendererSettingsWinForms();
			this.vfMediaPlayer = new VisioForge.Controls.UI.WinForms.MediaPlayer();
			this.SuspendLayout();
			// 
			// vfMediaPlayer
			// 
			this.vfMediaPlayer.Audio_Channel_Mapper = null;
			this.vfMediaPlayer.Audio_Effects_Enabled = false;
			this.vfMediaPlayer.Audio_Effects_UseLegacyEffects = false;
			this.vfMediaPlayer.Audio_Enhancer_Enabled = false;
			this.vfMediaPlayer.Audio_OutputDevice = "";
			this.vfMediaPlayer.Audio_PlayAudio = true;
			this.vfMediaPlayer.Audio_Sample_Grabber_Enabled = false;
			this.vfMediaPlayer.Audio_VUMeter_Enabled = false;
			this.vfMediaPlayer.Audio_VUMeter_Pro_Enabled = false;
			this.vfMediaPlayer.Audio_VUMeter_Pro_Volume = 0;
			this.vfMediaPlayer.BackColor = System.Drawing.Color.Black;
			this.vfMediaPlayer.Barcode_Reader_Enabled = false;
			this.vfMediaPlayer.Barcode_Reader_Type = VisioForge.Types.VFBarcodeType.Auto;
			this.vfMediaPlayer.ChromaKey = null;
			this.vfMediaPlayer.Custom_Audio_Decoder = null;
			this.vfMediaPlayer.Custom_Splitter = null;
			this.vfMediaPlayer.Custom_Video_Decoder = null;
			this.vfMediaPlayer.Debug_DeepCleanUp = false;
			this.vfMediaPlayer.Debug_Dir = null;
			this.vfMediaPlayer.Debug_Mode = false;
			this.vfMediaPlayer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.vfMediaPlayer.Encryption_Key = "";
			this.vfMediaPlayer.Encryption_KeyType = VisioForge.Types.VFEncryptionKeyType.String;
			this.vfMediaPlayer.FilenamesOrURL = ((System.Collections.Generic.List<string>)(resources.GetObject("vfMediaPlayer.FilenamesOrURL")));
			this.vfMediaPlayer.Info_UseLibMediaInfo = false;
			this.vfMediaPlayer.Location = new System.Drawing.Point(0, 0);
			this.vfMediaPlayer.Loop = false;
			this.vfMediaPlayer.MaximalSpeedPlayback = false;
			this.vfMediaPlayer.Motion_Detection = null;
			this.vfMediaPlayer.Motion_DetectionEx = null;
			this.vfMediaPlayer.MultiScreen_Enabled = false;
			this.vfMediaPlayer.Name = "vfMediaPlayer";
			this.vfMediaPlayer.ReversePlayback_CacheSize = 0;
			this.vfMediaPlayer.ReversePlayback_Enabled = false;
			this.vfMediaPlayer.Selection_Active = false;
			this.vfMediaPlayer.Selection_Start = 0;
			this.vfMediaPlayer.Selection_Stop = 0;
			this.vfMediaPlayer.Size = new System.Drawing.Size(150, 150);
			this.vfMediaPlayer.Source_Custom_CLSID = null;
			this.vfMediaPlayer.Source_Mode = VisioForge.Types.VFMediaPlayerSource.None;
			this.vfMediaPlayer.Source_Stream = null;
			this.vfMediaPlayer.Source_Stream_AudioPresent = true;
			this.vfMediaPlayer.Source_Stream_Size = 0;
			this.vfMediaPlayer.Source_Stream_VideoPresent = true;
			this.vfMediaPlayer.Start_DelayEnabled = false;
			this.vfMediaPlayer.TabIndex = 0;
			this.vfMediaPlayer.Video_Effects_Enabled = false;
			videoRendererSettingsWinForms1.Aspect_Ratio_Override = false;
			videoRendererSettingsWinForms1.Aspect_Ratio_X = 0;
			videoRendererSettingsWinForms1.Aspect_Ratio_Y = 0;
			videoRendererSettingsWinForms1.BackgroundColor = System.Drawing.Color.Black;
			videoRendererSettingsWinForms1.Deinterlace_EVR_Mode = VisioForge.Types.EVRDeinterlaceMode.Auto;
			videoRendererSettingsWinForms1.Deinterlace_VMR9_Mode = null;
			videoRendererSettingsWinForms1.Deinterlace_VMR9_UseDefault = true;
			videoRendererSettingsWinForms1.Flip_Horizontal = false;
			videoRendererSettingsWinForms1.Flip_Vertical = false;
			videoRendererSettingsWinForms1.RotationAngle = 0;
			videoRendererSettingsWinForms1.StretchMode = VisioForge.Types.VFVideoRendererStretchMode.Letterbox;
			videoRendererSettingsWinForms1.Video_Renderer = VisioForge.Types.VFVideoRenderer.EnhancedVideoRenderer;
			videoRendererSettingsWinForms1.VideoRendererInternal = VisioForge.Types.VFVideoRendererInternal.Default;
			videoRendererSettingsWinForms1.Zoom_Ratio = 0;
			videoRendererSettingsWinForms1.Zoom_ShiftX = 0;
			videoRendererSettingsWinForms1.Zoom_ShiftY = 0;
			this.vfMediaPlayer.Video_Renderer = videoRendererSettingsWinForms1;
			this.vfMediaPlayer.Video_Sample_Grabber_UseForVideoEffects = true;
			this.vfMediaPlayer.Video_Stream_Index = 0;
			// 
			// VideoControl2
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.vfMediaPlayer);
			this.Name = "VideoControl2";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
