/*
 * Stores the media player's options in static fields that are read from and written to an INI
 * file, and provides a form that hosts a VisioForge MediaPlayer control filling its client area.
 * The FullScreen setter switches between a sizable window and a borderless one that covers the
 * monitor chosen by PresentSettings.MonitorNr. The windowed bounds are kept so they can be
 * restored.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
// ReSharper disable UnusedVariable

using ALROREN.Shared;
using DevExpress.XtraBars;
using VisioForge.Types;
using VisioForge.Controls.UI.WinForms;

namespace WA
{
	public static class MediaPlayerSettings
	{
		public static bool MediaPlayerFullScreen;
		public static bool MediaPlayerMute;
		private static int MediaPlayerRenderer = 1;
		public static readonly List<string> MediaPlayerFiles = new List<string>();
		public static int MediaPlayerVolume = 100;
		public static int MediaPlayerAction;
		
		/// <summary>
		/// MediaPlayerFiles is filled through Global.ReadHistory under its own name. The other
		/// values come from the MediaPlayer section, under the same keys that WriteINI writes.
		/// </summary>
		public static void ReadINI(IniFile ini)
		{
			Global.ReadHistory(ini, "MediaPlayerFiles", MediaPlayerFiles);
			MediaPlayerFullScreen = ini.GetValue("MediaPlayer", "FullScreen", MediaPlayerFullScreen);
			MediaPlayerMute = ini.GetValue("MediaPlayer", "Mute", MediaPlayerMute);
			MediaPlayerVolume = ini.GetValue("MediaPlayer", "Volume", MediaPlayerVolume);
			MediaPlayerAction = ini.GetValue("MediaPlayer", "Action", MediaPlayerAction);
			MediaPlayerRenderer = ini.GetValue("MediaPlayer", "Renderer", MediaPlayerRenderer);
		}
		
		public static void WriteINI(IniFile ini)
		{
			Global.WriteHistory(ini, "MediaPlayerFiles", MediaPlayerFiles);
			ini.SetValue("MediaPlayer", "FullScreen", MediaPlayerFullScreen);
			ini.SetValue("MediaPlayer", "Mute", MediaPlayerMute);
			ini.SetValue("MediaPlayer", "Volume", MediaPlayerVolume);
			ini.SetValue("MediaPlayer", "Action", MediaPlayerAction);
			ini.SetValue("MediaPlayer", "Renderer", MediaPlayerRenderer);
		}
	}

	public class MediaPlayerWin2 : DevExpress.XtraEditors.XtraForm
	{
		#region Finalization
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}
		#endregion
		#region Variables
		private bool fullScreen;
		public MediaPlayer vfMediaPlayer;
		private System.ComponentModel.IContainer components;
		private Rectangle saveRectangle;
		#endregion
		#region Startup
		/// <summary>
		/// The player control is created in InitializeComponent, so
		/// VideoHelper.InitializeMediaPlayer has to run after it.
		/// </summary>
		public MediaPlayerWin2()
		{
			InitializeComponent();
			VideoHelper.InitializeMediaPlayer(vfMediaPlayer);
		}
		
		protected override void OnLoad(System.EventArgs e)
		{
			LogHelper.LogInfo("MediaPlayerWin2.OnLoad");
			base.OnLoad(e);
			// If FullScreen was set before the form loaded, full screen is applied again now.
			// saveRectangle keeps the value from the earlier call, so leaving full screen restores
			// the windowed bounds rather than the full-screen ones.
			if (fullScreen)
			{
				Rectangle windowed = saveRectangle;
				SetFullScreen(true);
				saveRectangle = windowed;
			}
		}
		
		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			LogHelper.LogInfo("MediaPlayerWin2.OnFormClosing");
			base.OnFormClosing(e);
		}
		
		protected override void OnClosing(CancelEventArgs e)
		{
			LogHelper.LogInfo("MediaPlayerWin2.OnClosing");
			base.OnClosing(e);
		}
		
		protected override void OnSizeChanged(System.EventArgs e)
		{
			LogHelper.LogVerbose("MediaPlayerWin2.OnSizeChanged");
			base.OnSizeChanged(e);
			vfMediaPlayer.Size = ClientSize;
			vfMediaPlayer.Update();
		}
		#endregion
		#region FullScreen Handling
		/// <summary>
		/// Entering full screen records Bounds before changing them, and leaving restores that
		/// record, so the two calls have to alternate. An index in PresentSettings.MonitorNr
		/// outside Screen.AllScreens throws.
		/// </summary>
		private void SetFullScreen(bool isFullScreen)
		{
			if (isFullScreen)
			{
				saveRectangle = Bounds;
				FormBorderStyle = FormBorderStyle.None;
				Bounds = Screen.AllScreens[PresentSettings.MonitorNr].Bounds;
			}
			else
			{
				FormBorderStyle = FormBorderStyle.Sizable;
				Bounds = saveRectangle;
			}
		}
		
		public bool FullScreen
		{
			set
			{
				// Only a change of value acts, so setting the same value twice does not overwrite
				// saveRectangle.
				if (fullScreen != value)
				{
					fullScreen = value;
					SetFullScreen(fullScreen);
				}
			}
		}
		#endregion
		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MediaPlayerWin2));
			vfMediaPlayer = new VisioForge.Controls.UI.WinForms.MediaPlayer();
			SuspendLayout();
			// 
			// vfMediaPlayer
			// 
			vfMediaPlayer.Audio_Channel_Mapper = null;
			vfMediaPlayer.Audio_Effects_Enabled = false;
			vfMediaPlayer.Audio_Effects_UseLegacyEffects = false;
			vfMediaPlayer.Audio_Enhancer_Enabled = false;
			vfMediaPlayer.Audio_OutputDevice = "";
			vfMediaPlayer.Audio_PlayAudio = true;
			vfMediaPlayer.Audio_Sample_Grabber_Enabled = false;
			vfMediaPlayer.Audio_VUMeter_Enabled = false;
			vfMediaPlayer.Audio_VUMeter_Pro_Enabled = false;
			vfMediaPlayer.Audio_VUMeter_Pro_Volume = 0;
			vfMediaPlayer.BackColor = System.Drawing.Color.Black;
			vfMediaPlayer.Barcode_Reader_Enabled = false;
			vfMediaPlayer.Barcode_Reader_Type = VFBarcodeType.Auto;
			vfMediaPlayer.ChromaKey = null;
			vfMediaPlayer.Custom_Audio_Decoder = null;
			vfMediaPlayer.Custom_Splitter = null;
			vfMediaPlayer.Custom_Video_Decoder = null;
			vfMediaPlayer.Debug_DeepCleanUp = false;
			vfMediaPlayer.Debug_Dir = null;
			vfMediaPlayer.Debug_Mode = false;
			vfMediaPlayer.Dock = DockStyle.Fill;
			vfMediaPlayer.Encryption_Key = "";
			vfMediaPlayer.Encryption_KeyType = VFEncryptionKeyType.String;
			vfMediaPlayer.Face_Tracking = null;
			vfMediaPlayer.FilenamesOrURL = ((System.Collections.Generic.List<string>)(resources.GetObject("vfMediaPlayer.FilenamesOrURL")));
			vfMediaPlayer.Info_UseLibMediaInfo = false;
			vfMediaPlayer.Location = new System.Drawing.Point(0, 0);
			vfMediaPlayer.Loop = false;
			vfMediaPlayer.MaximalSpeedPlayback = false;
			vfMediaPlayer.Motion_Detection = null;
			vfMediaPlayer.Motion_DetectionEx = null;
			vfMediaPlayer.MultiScreen_Enabled = false;
			vfMediaPlayer.Name = "vfMediaPlayer";
			vfMediaPlayer.ReversePlayback_CacheSize = 0;
			vfMediaPlayer.ReversePlayback_Enabled = false;
			vfMediaPlayer.Selection_Active = false;
			vfMediaPlayer.Selection_Start = 0;
			vfMediaPlayer.Selection_Stop = 0;
			vfMediaPlayer.Size = new Size(284, 264);
			vfMediaPlayer.Source_Custom_CLSID = null;
			vfMediaPlayer.Source_Mode = VisioForge.Types.VFMediaPlayerSource.File_DS;
			vfMediaPlayer.Source_Stream = null;
			vfMediaPlayer.Source_Stream_AudioPresent = true;
			vfMediaPlayer.Source_Stream_Size = 0L;
			vfMediaPlayer.Source_Stream_VideoPresent = true;
			vfMediaPlayer.Start_DelayEnabled = false;
			vfMediaPlayer.TabIndex = 0;
			vfMediaPlayer.Video_Effects_Enabled = false;
			VideoRendererSettingsWinForms videoRendererSettingsWinForms = new VideoRendererSettingsWinForms();
			videoRendererSettingsWinForms.Aspect_Ratio_Override = false;
			videoRendererSettingsWinForms.Aspect_Ratio_X = 0;
			videoRendererSettingsWinForms.Aspect_Ratio_Y = 0;
			videoRendererSettingsWinForms.BackgroundColor = System.Drawing.Color.Black;
			videoRendererSettingsWinForms.Deinterlace_EVR_Mode = EVRDeinterlaceMode.Auto;
			videoRendererSettingsWinForms.Deinterlace_VMR9_Mode = null;
			videoRendererSettingsWinForms.Deinterlace_VMR9_UseDefault = true;
			videoRendererSettingsWinForms.Flip_Horizontal = false;
			videoRendererSettingsWinForms.Flip_Vertical = false;
			videoRendererSettingsWinForms.RotationAngle = 0;
			videoRendererSettingsWinForms.StretchMode = VFVideoRendererStretchMode.Stretch;
			videoRendererSettingsWinForms.Video_Renderer = VFVideoRenderer.EVR;
			videoRendererSettingsWinForms.VideoRendererInternal = VFVideoRendererInternal.EVR;
			videoRendererSettingsWinForms.Zoom_Ratio = 0;
			videoRendererSettingsWinForms.Zoom_ShiftX = 0;
			videoRendererSettingsWinForms.Zoom_ShiftY = 0;
			vfMediaPlayer.Video_Renderer = videoRendererSettingsWinForms;
			vfMediaPlayer.Video_Sample_Grabber_UseForVideoEffects = true;
			vfMediaPlayer.Video_Stream_Index = 0;
			// 
			// MediaPlayer
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			ClientSize = new Size(284, 264);
			ControlBox = false;
			Controls.Add(vfMediaPlayer);
			Name = "MediaPlayerWin2";
			ShowInTaskbar = false;
			Text = "Simple Media Player";
			ResumeLayout(false);
		}
		#endregion
	}
}
