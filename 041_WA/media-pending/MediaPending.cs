using System;
using System.Collections.Generic;
using ALROREN.Shared;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace WA
{
	// Placeholders for the media screens while MediaPlayer2.cs and VideoControl2.cs (which need
	// parts 021 and 022) are left out of the build: the video background opens nothing, so the
	// presentation falls back to its still drawing, and the media player says it is not available.
	// This file leaves the build when those files join it.

	// The settings class of VideoHelper.2.cs, kept here while that file is out (WAGlobal reads and
	// writes these settings); it leaves with this file.
	/// <summary>
	/// Media player options kept in the "MediaPlayer" INI section plus a history list of played
	/// files.
	/// </summary>
	public static class MediaPlayerSettings
	{
		public static bool MediaPlayerFullScreen;
		public static bool MediaPlayerMute;
		private static int MediaPlayerRenderer = 1;
		public static readonly List<string> MediaPlayerFiles = new List<string>();
		public static int MediaPlayerVolume = 100;
		public static int MediaPlayerAction;
		
		public static void ReadINI(IniFile ini)
		{
			// Each stored value is read with the current field as its default, so missing keys
			// keep the initial values (Volume 100, Renderer 1).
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

	public class VideoControl2 : UserControl
	{
		public Font ItemFont { get; set; }
		public Color LyricColor { get; set; }
		public float LeftMargin { get; set; }
		public float RightMargin { get; set; }
		public float TopMargin { get; set; }
		public Font CopyFont { get; set; }
		public Color CopyColor { get; set; }
		public bool HasLyrics { get; set; }
		public bool AudioEnabled { get; set; }
		public void UpdateText(List<string> lines) { }
		public void UpdateCopyright(string text) { }
		public bool OpenVideo(string fileName) { return false; }
		public void CloseVideo() { }
		public void Run() { }
		public void Pause() { }
		public void Stop() { }
	}

	public class MediaPlayer2 : XtraForm
	{
		public MediaPlayer2()
		{
			Text = "Media Player";
			Size = new Size(400, 120);
			Controls.Add(new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter, Text = "The media player is not available in this build." });
		}
	}
}
