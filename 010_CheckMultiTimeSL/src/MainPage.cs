/*
 * Measures one media file's length and reports it through a text file. On load the file is copied
 * into memory for the MediaElement. Its state changes or failure reach SetInfo, which writes the
 * duration in whole milliseconds, or zero when none is found, to 1.txt beside the media file, then
 * closes the main window.
 */
#pragma warning disable 108
namespace CheckMultiTimeSL {
	using global::System;
	using global::System.Windows;
	using global::System.Windows.Controls;
	using System.Windows.Threading;
	using System.IO;
	using System.Collections.Generic;
	using System.Windows.Media;
	using System.Windows.Ink;
	using System.Windows.Media.Animation;
	
	public class MainPage : global::System.Windows.Controls.UserControl {
		/// <summary>
		/// Static, so the constructor's argument replaces it for the whole class; a null or empty
		/// argument keeps this default.
		/// </summary>
		public static string path = @"C:\Users\demo\Documents\Ke\1.mp3";
		internal global::System.Windows.Controls.Grid LayoutRoot;
		internal global::System.Windows.Controls.MediaElement med;
		private bool _contentLoaded;
		public MainPage(string path1) {
			if (!string.IsNullOrEmpty(path1)) {
				path = path1;
			}
			this.InitializeComponent();
			this.Loaded += MainPage_Loaded;
			this.med.CurrentStateChanged += Med_CurrentStateChanged;
			this.med.MediaFailed += Med_MediaFailed;
		}

		private void Med_CurrentStateChanged(object sender, RoutedEventArgs e) {
			// Example: a NaturalDuration of 12345.7 ms is floored and written as 12345.
			if (med.CurrentState == MediaElementState.Paused) {
				SetInfo(Math.Floor(med.NaturalDuration.TimeSpan.TotalMilliseconds).ToString());
			} else if (med.CurrentState != MediaElementState.Opening && med.CurrentState != MediaElementState.Closed && med.CurrentState != MediaElementState.Stopped && med.AudioStreamCount == 0) {
				med.Stop();
				LoadMulti();
				DispatcherTimer dt = new DispatcherTimer();
				dt.Tick += (_, __) => {
					dt.Stop();
					SetInfo("0");
				};
				dt.Interval = TimeSpan.FromMilliseconds(3000);
				dt.Start();
			}
		}
		private void Med_MediaFailed(object sender, ExceptionRoutedEventArgs e) {
			SetInfo("0");
		}
		private void MainPage_Loaded(object sender, RoutedEventArgs e) {
			// Only an installed application loads the file; otherwise zero is reported straight
			// away.
			if (Application.Current.InstallState == InstallState.Installed) {
				LoadMulti();
			} else {
				SetInfo("0");
			}
		}
		private void LoadMulti() {
			if (File.Exists(path)) {
				// Checks once that the file opens for reading; otherwise zero is written.
				if (TryOpenFile(path)) {
					SetInfo("0");
					return;
				}
				MemoryStream stream = new MemoryStream();
				using (var fileStream = File.Open(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)) {
					fileStream.CopyTo(stream);
					fileStream.Flush();
					stream.Position = 0;
				}
				med.SetSource(stream);
			} else {
				SetInfo("0");
			}
		}
		private bool TryOpenFile(string firstvalue) {
			bool isFileLocked = true;
			// The loop body runs once: success sets false and ends the loop, and an exception
			// returns true.
			do {
				try {
					//we are opening only for a reading.
					using (FileStream test = File.Open(firstvalue, FileMode.Open, FileAccess.Read, FileShare.Read)) {
						isFileLocked = false;
					}
				} catch (Exception e) {
					isFileLocked = true;
					return isFileLocked;
				}
			}
			while (isFileLocked);
			return isFileLocked;
		}
		private void Med_MediaOpened(object sender, RoutedEventArgs e) {
			med.Pause();
			SetInfo(Math.Floor(med.NaturalDuration.TimeSpan.TotalMilliseconds).ToString());
		}
		private void SetInfo(string dur) {
			var path1 = Path.GetDirectoryName(path) + "\\1.txt";
			// Create truncates any earlier result, so a shorter value leaves no old characters
			// behind.
			File.Create(path1).Close();
			using (var fileStream = File.Open(path1, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite)) {
				var sw = new StreamWriter(fileStream);
				sw.Write(dur);
				sw.Flush();
				sw.Dispose();
				sw.Close();
			}
			Application.Current.MainWindow.Close();
		}
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public void InitializeComponent() {
			if (this._contentLoaded) {
				return;
			}
			this._contentLoaded = true;
			global::System.Windows.Application.LoadComponent(this, new global::System.Uri("/CheckMultiTimeSL;component/MainPage.xaml", global::System.UriKind.Relative));
			this.LayoutRoot = ((global::System.Windows.Controls.Grid)(this.FindName("LayoutRoot")));
			this.med = ((global::System.Windows.Controls.MediaElement)(this.FindName("med")));
		}
	}
}
#pragma warning restore 108
