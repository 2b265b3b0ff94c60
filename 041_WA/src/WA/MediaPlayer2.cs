/*
 * Manages a playlist of media file paths and plays the chosen entry in a separate video window
 * that is created on demand and reused. The Play button or a double-click calls StartVideo, which
 * checks the file, opens the window, reads the stream info, starts playback and applies the
 * volume, while a timer moves the position bar and the remaining-time caption. When the player
 * stops, MediaPlayerOnStop either ends playback or starts the same or the next entry, based on the
 * "when completed" radio choice. The fullStop flag overrides that choice, and currentState,
 * currentFileName and mediaPlayerWin are shared by every handler. Settings are restored in OnLoad
 * and written back in OnFormClosing.
 */
namespace WA
{
   using System;
   using System.Collections.Generic;
   using System.Windows.Forms;
   using DevExpress.XtraBars;
   using DevExpress.XtraEditors;
   using System.IO;
   using DevExpress.Utils;
   using ALROREN.Shared;

   public partial class MediaPlayer2 : XtraForm
   {
      /// <summary>
      /// kVolumeFull is the top of the volume bar and the starting volume; kVolumeSilence is the
      /// level sent to the player while muted.
      /// </summary>
      private const int kVolumeFull = 100;
      private const int kVolumeSilence = 1;
      /// <summary>
      /// Muting is tracked apart from currentVolume, so unmuting brings back the slider level.
      /// </summary>
      private bool muted;

      /// <summary>
      /// Init means there is no video window; bbPlayItemClick uses it to choose between starting
      /// the selected file and resuming.
      /// </summary>
      private PlayState currentState;
      private MediaPlayerWin2 mediaPlayerWin;

      private int currentVolume = kVolumeFull;
      /// <summary>
      /// True while the mouse is held on the position bar, so timer ticks do not move the thumb
      /// under the user.
      /// </summary>
      private bool suspendPositionUpdates;

      /// <summary>
      /// Length of the current media in whole seconds; it is also the position bar's maximum.
      /// </summary>
      private int duration;

      /// <summary>
      /// Used by repeat to restart the file and by "next" to find its list index; IndexOf finds the
      /// first match, so duplicate paths resolve to the earliest entry.
      /// </summary>
      private string currentFileName = "";
      /// <summary>
      /// When set, the next MediaPlayerOnStop ends playback whatever the radio choice is; that
      /// handler clears it again.
      /// </summary>
      private bool fullStop;
      /// <summary>
      /// Counts unplayable files met in a row and is reset when a file passes the check.
      /// </summary>
      private int unplayableCount;

      public MediaPlayer2()
      {
         InitializeComponent();
      }

      #region Form specific

      protected override void OnLoad(EventArgs e)
      {
         base.OnLoad(e);
         LogHelper.LogInfo("Media Player: opening media player");
         // The name panel takes whatever width the other panels leave; a 734-pixel client area
         // gives 434.
         bsVideoName.Width = ClientSize.Width - 300;
         // Overrides the designer minimum of 20, so the volume range is 1 to 100.
         tbVolume.Properties.Minimum = 1;
         tbVolume.Properties.Maximum = kVolumeFull;
         foreach (string file in MediaPlayerSettings.MediaPlayerFiles)
         {
            listBoxControl.Items.Add(file);
         }
         ceFullScreen.Checked = MediaPlayerSettings.MediaPlayerFullScreen;
         muted = MediaPlayerSettings.MediaPlayerMute;
         btnMute.ImageIndex = muted ? 1 : 0;
         currentVolume = MediaPlayerSettings.MediaPlayerVolume;
         // Setting the bar can raise tbVolumeEditValueChanged, but SetVolume returns early because
         // no window exists yet.
         tbVolume.Value = currentVolume;
         radioGroup.SelectedIndex = MediaPlayerSettings.MediaPlayerAction;
         currentState = PlayState.Init;
         UpdateStatus();
      }

      protected override void OnFormClosing(FormClosingEventArgs e)
      {
         LogHelper.LogInfo("Media Player: closing media player");
         base.OnFormClosing(e);
         // Stop sets fullStop before stopping the player, so the stop event closes the window
         // instead of repeating or advancing.
         if (currentState == PlayState.Playing)
         {
            Stop();
         }
         CloseMediaPlayerWin();
         // The list is rebuilt in display order, so removals and moves are saved.
         MediaPlayerSettings.MediaPlayerFiles.Clear();
         foreach (string file in listBoxControl.Items)
         {
            MediaPlayerSettings.MediaPlayerFiles.Add(file);
         }
         MediaPlayerSettings.MediaPlayerFullScreen = ceFullScreen.Checked;
         MediaPlayerSettings.MediaPlayerMute = muted;
         MediaPlayerSettings.MediaPlayerVolume = currentVolume;
         MediaPlayerSettings.MediaPlayerAction = radioGroup.SelectedIndex;
         Global.WriteSettings(null);
      }

      #endregion

      #region Player

      /// <summary>
      /// Creates the window only once, and a later call while it exists does nothing. A key press
      /// in the window ends playback, and player errors are only logged.
      /// </summary>
      private void OpenMediaPlayerWin()
      {
         if (mediaPlayerWin != null)
         {
            return;
         }
         LogHelper.LogInfo("Media Player: OpenMediaPlayerWin");
         mediaPlayerWin = new MediaPlayerWin2();
         mediaPlayerWin.FormClosing += MediaPlayerWinFormClosing;
         mediaPlayerWin.vfMediaPlayer.OnStop += MediaPlayerOnStop;
         mediaPlayerWin.vfMediaPlayer.OnError += delegate(object sender, VisioForge.Types.ErrorsEventArgs error)
         {
            LogHelper.LogError(String.Format("VFMediaPlayer Error ({0}): {1}", error.Level, error.Message));
         };
         mediaPlayerWin.KeyDown += delegate(object sender, KeyEventArgs args)
         {
            Stop();
         };
      }

      private void CloseMediaPlayerWin()
      {
         if (mediaPlayerWin == null)
         {
            return;
         }
         LogHelper.LogInfo("Media Player: CloseMediaPlayerWin");
         // Unhooks the closing handler first, so a close started here does not run
         // MediaPlayerWinFormClosing and stop the player a second time.
         mediaPlayerWin.FormClosing -= MediaPlayerWinFormClosing;
         mediaPlayerWin.Close();
         mediaPlayerWin = null;
         currentState = PlayState.Init;
      }

      /// <summary>
      /// Runs when the user closes the video window. fullStop makes the stop event that follows end
      /// playback instead of repeating or advancing.
      /// </summary>
      private void MediaPlayerWinFormClosing(object sender, FormClosingEventArgs e)
      {
         LogHelper.LogInfo("Media Player: closing video window");
         fullStop = true;
         mediaPlayerWin.vfMediaPlayer.Stop();
         mediaPlayerWin = null;
         currentState = PlayState.Init;
         UpdateStatus();
      }

      private void StartVideo(string fileName)
      {
         LogHelper.LogInfo("Media Player: opening video file: " + fileName);
         // check that the file is playable
         VideoHelper.FileName = fileName;
         if (!VideoHelper.FileIsPlayable)
         {
            LogHelper.LogError("Media Player: file is not playable: " + fileName);
            // Passing null for both arguments routes an unplayable file through the normal
            // end-of-video handling, so the chosen stop/repeat/next action still runs. With
            // "Repeat" selected, or when every playlist entry has failed in turn, playback ends.
            unplayableCount++;
            // With three entries that all fail under "next", the count reaches 1, 2 and then 3,
            // and the third failure meets 3 >= 3.
            if (radioGroup.SelectedIndex == 1 || unplayableCount >= listBoxControl.ItemCount)
            {
               unplayableCount = 0;
               fullStop = true;
            }
            MediaPlayerOnStop(null, null);
            return;
         }
         unplayableCount = 0;
         // set the filepath for the player
         OpenMediaPlayerWin();
         // The player gets a one-item list, so playlist order is handled here and not by the
         // player.
         mediaPlayerWin.vfMediaPlayer.FilenamesOrURL = new List<string> { fileName };
         // default settings
         mediaPlayerWin.vfMediaPlayer.Info_Read(null, false);
         LogHelper.LogInfo(String.Format("Media Player: video renderer used: {0}", mediaPlayerWin.vfMediaPlayer.Video_Renderer.Video_Renderer));
         mediaPlayerWin.FullScreen = ceFullScreen.Checked;
         mediaPlayerWin.Show();
         // With Repeat chosen, the player loops the file by itself.
         mediaPlayerWin.vfMediaPlayer.Loop = (radioGroup.SelectedIndex == 1);
         // check the streams of the media
         if (VideoHelper.MediaInfo.Audio_Streams_Count() == 0)
         {
            // Media with no audio stream turns off the volume and mute controls; the next file
            // with audio turns them back on.
            tbVolume.Enabled = false;
            btnMute.Enabled = false;
         }
         else
         {
            tbVolume.Enabled = true;
            btnMute.Enabled = true;
         }
         tbPosition.Value = 0;
         duration = 0;
         // The length comes from the first video stream, or from the first audio stream when there
         // is no video. Integer division truncates, so 90,500 ms becomes 90 s; with neither
         // stream, duration stays 0 and the length caption is left as it was.
         if (VideoHelper.MediaInfo.Video_Streams_Count() == 0)
         {
            if (tbVolume.Enabled)
            {
               duration = (int)(VideoHelper.MediaInfo.Audio_DurationMSec(0) / 1000);
               bsVideoLength.Caption = "Audio: " + FormatSeconds(duration);
            }
         }
         else
         {
            duration = (int)(VideoHelper.MediaInfo.Video_DurationMSec(0) / 1000);
            bsVideoLength.Caption = "Video: " + FormatSeconds(duration);
         }
         tbPosition.Properties.Maximum = duration;
         // start playing
         Play();
         SetVolume();
         // The tick goes from the designer's 500 ms to one second, matching the whole-second
         // position values.
         updateTimer.Interval = 1000;
         updateTimer.Enabled = true;
         UpdateStatus();
      }

      /// <summary>
      /// Called from the player's OnStop, or directly with two nulls for an unplayable file. A call
      /// from another thread is marshalled onto the UI thread first.
      /// </summary>
      private void MediaPlayerOnStop(object sender, VisioForge.Types.StopEventArgs e)
      {
         if (InvokeRequired)
         {
            LogHelper.LogError("MediaPlayer: OnStop invoke required");
            Invoke(new EventHandler<VisioForge.Types.StopEventArgs>(MediaPlayerOnStop), sender, e);
            return;
         }

         if (mediaPlayerWin != null)
         {
            LogHelper.LogInfo(String.Format("MediaPlayer: OnStop status={0}", mediaPlayerWin.vfMediaPlayer.Status));
         }
         // Under fullStop the state is left as Stop set it, and CloseMediaPlayerWin then resets it
         // to Init.
         if (!fullStop)
         {
            currentState = PlayState.Stopped;
         }
         // "Do nothing" ends playback the same way a full stop does: the timer stops, the window
         // closes and the bar resets.
         if (fullStop || radioGroup.SelectedIndex == 0)
         {
            // stop things
            updateTimer.Enabled = false;
            CloseMediaPlayerWin();
            tbPosition.Value = 0;
            UpdateStatus();
            fullStop = false;
         }
         else if (radioGroup.SelectedIndex == 1)
         {
            // repeat
            updateTimer.Enabled = false;
            // Restarts the same file, reusing the open window and running the playability check
            // again.
            StartVideo(currentFileName);
         }
         else if (radioGroup.SelectedIndex == 2)
         {
            // next file
            updateTimer.Enabled = false;
            // Wraps from the last entry to the first, so with four items index 3 goes to 0. If the
            // file is no longer in the list, IndexOf gives -1 and nothing more starts.
            int index = listBoxControl.Items.IndexOf(currentFileName);
            if (index >= 0)
            {
               if (index == listBoxControl.ItemCount - 1)
               {
                  index = 0;
               }
               else
               {
                  index++;
               }
               currentFileName = (string)listBoxControl.Items[index];
               listBoxControl.SelectedIndex = index;
               StartVideo(currentFileName);
            }
         }
      }

      /// <summary>
      /// Does nothing without a window, so playing from Init has to go through StartVideo.
      /// </summary>
      private void Play()
      {
         if (mediaPlayerWin == null)
         {
            return;
         }
         mediaPlayerWin.vfMediaPlayer.Play();
         currentState = PlayState.Playing;
      }

      private void Pause()
      {
         if (mediaPlayerWin == null)
         {
            return;
         }
         mediaPlayerWin.vfMediaPlayer.Pause();
         currentState = PlayState.Paused;
      }

      /// <summary>
      /// fullStop is set before calling the player's Stop because that call raises the stop event.
      /// </summary>
      private void Stop()
      {
         if (mediaPlayerWin == null)
         {
            return;
         }
         LogHelper.LogInfo("Media Player: Full Stop");
         fullStop = true;
         currentState = PlayState.Stopped;
         mediaPlayerWin.vfMediaPlayer.Stop(); // triggers MediaPlayerOnStop()
      }

      private void SetVolume()
      {
         if (mediaPlayerWin == null)
         {
            return;
         }
         // While muted, the player gets kVolumeSilence (1) instead of the slider value; the call
         // targets output device 0.
         int volume = muted ? kVolumeSilence : currentVolume;
         LogHelper.LogVerbose(String.Format("Media Player: SetVolume: {0}", volume));
         mediaPlayerWin.vfMediaPlayer.Audio_OutputDevice_Volume_Set(0, volume);          
      }

      /// <summary>
      /// Recomputes which buttons are enabled from the list and the state. Pause and Stop are
      /// enabled only while playing, and the status captions show only when a window exists.
      /// </summary>
      private void UpdateStatus()
      {
         // update the status components
         bbRemoveList.Enabled = listBoxControl.ItemCount > 0;
         btnMoveUp.Enabled = listBoxControl.ItemCount > 0 && listBoxControl.SelectedIndex > 0;
         btnMoveDown.Enabled = listBoxControl.ItemCount > 0 && listBoxControl.SelectedIndex < listBoxControl.ItemCount - 1;
         bbPlay.Enabled = listBoxControl.ItemCount > 0;
         bbPause.Enabled = currentState == PlayState.Playing;
         bbStop.Enabled = currentState == PlayState.Playing;
         if (currentState != PlayState.Init)
         {
            bsVideoName.Caption = "Playing: " + Path.GetFileName(currentFileName);
            bsVideoLength.Visibility = BarItemVisibility.Always;
            bsRemaining.Visibility = BarItemVisibility.Always;
         }
         else
         {
            bsVideoName.Caption = "No video playing";
            bsVideoLength.Visibility = BarItemVisibility.Never;
            bsRemaining.Visibility = BarItemVisibility.Never;
         }
      }

      private void bbPlayItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
      {
         if (currentState == PlayState.Init)
         {
            // In Init the selected entry becomes the current file; otherwise a paused video is
            // resumed.
            currentFileName = (string)listBoxControl.SelectedItem;
            StartVideo(currentFileName);
         }
         else
         {
            Play();
         }

         UpdateStatus();
      }

      private void bbPauseClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
      {
         Pause();
         UpdateStatus();
      }

      private void bbStopClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
      {
         Stop();
         UpdateStatus();
      }

      private void btnMuteClick(object sender, EventArgs e)
      {
         muted = !muted;
         // Image 1 is the mute icon and image 0 the speaker icon in imageList.
         btnMute.ImageIndex = muted ? 1 : 0;
         SetVolume();
         UpdateStatus();
      }

      /// <summary>
      /// Applies only to an open window; otherwise StartVideo reads the box when the next file
      /// starts.
      /// </summary>
      private void ceFullScreenCheckedChanged(object sender, EventArgs e)
      {
         if (mediaPlayerWin == null)
         {
            return;
         }
         mediaPlayerWin.FullScreen = ceFullScreen.Checked;
      }

      #endregion

      #region Play List Management

      private void bbAddListItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
      {
         openFileDialog.Title = "Select Video";
         openFileDialog.FileName = "";
         // Replaces the resource filter each time the dialog is shown.
         openFileDialog.Filter = "All video files (*.mkv, *.mp4, *.mpg *.mpeg *.wmv *.avi)|*.mkv;*.mp4;*.mpg;*.mpeg;*.wmv;*.avi|All files (*.*)|*.*";
         if (!String.IsNullOrEmpty(WAGlobal.Instance.MediaFolderName))
         {
            openFileDialog.InitialDirectory = WAGlobal.Instance.MediaFolderName;
         }
         if (openFileDialog.ShowDialog() == DialogResult.OK)
         {
            // The path stored in the list is the one CheckCopyToMediaFolder returns, which may
            // differ from the path the user picked.
            string fileName = WAGlobal.Instance.CheckCopyToMediaFolder(openFileDialog.FileName);
            listBoxControl.Items.Add(fileName);
            listBoxControl.SelectedIndex = listBoxControl.ItemCount - 1;
         }
         UpdateStatus();
      }

      private void bbRemoveListItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
      {
         // Removing an entry does not stop a video that is already playing.
         listBoxControl.Items.Remove(listBoxControl.SelectedItem);
         UpdateStatus();
      }

      private void listBoxControlDoubleClick(object sender, EventArgs e)
      {
         // A double-click while a video window is open is ignored.
         if (currentState == PlayState.Init)
         {
            currentFileName = (string)listBoxControl.SelectedItem;
            StartVideo(currentFileName);
            UpdateStatus();
         }
      }

      private void listBoxControlSelectedIndexChanged(object sender, EventArgs e)
      {
         UpdateStatus();
      }

      /// <summary>
      /// Swaps the selected item with the one above it and moves the selection along; if item 2 is
      /// selected, items 1 and 2 trade places and the selection becomes 1.
      /// </summary>
      private void btnMoveUpClick(object sender, EventArgs e)
      {
         if (listBoxControl.ItemCount > 1 && listBoxControl.SelectedIndex > 0)
         {
            string temp = (string)listBoxControl.Items[listBoxControl.SelectedIndex - 1];
            listBoxControl.Items[listBoxControl.SelectedIndex - 1] = listBoxControl.SelectedItem;
            listBoxControl.Items[listBoxControl.SelectedIndex] = temp;
            listBoxControl.SelectedIndex--;
         }
         UpdateStatus();
      }

      /// <summary>
      /// Mirror of btnMoveUpClick, swapping with the item below.
      /// </summary>
      private void btnMoveDownClick(object sender, EventArgs e)
      {
         if (listBoxControl.ItemCount > 1 && listBoxControl.SelectedIndex < listBoxControl.ItemCount - 1)
         {
            string temp = (string)listBoxControl.Items[listBoxControl.SelectedIndex + 1];
            listBoxControl.Items[listBoxControl.SelectedIndex + 1] = listBoxControl.SelectedItem;
            listBoxControl.Items[listBoxControl.SelectedIndex] = temp;
            listBoxControl.SelectedIndex++;
         }
         UpdateStatus();
      }

      #endregion

      #region Drag and Drop
      private void HandleDragDrop(object sender, DragEventArgs e)
      {
         if (!e.Data.GetDataPresent(DataFormats.FileDrop))
         {
            return;
         }
         string[] s = (e.Data.GetData(DataFormats.FileDrop) as string[]);
         if (s == null)
         {
            return;
         }
         // Only the first of several dropped files is added, and it is stored as dropped, without
         // CheckCopyToMediaFolder.
         string fileName = s[0];
         listBoxControl.Items.Add(fileName);
         listBoxControl.SelectedIndex = listBoxControl.ItemCount - 1;
      }

      /// <summary>
      /// The Link effect is set only for file drops, so other data leaves the effect unchanged.
      /// </summary>
      private void HandleDragEnter(object sender, DragEventArgs e)
      {
         if (!e.Data.GetDataPresent(DataFormats.FileDrop))
         {
            return;
         }
         e.Effect = DragDropEffects.Link;
      }

      private void HandleDragLeave(object sender, EventArgs e)
      {
      }

      private void HandleDragOver(object sender, DragEventArgs e)
      {
         if (!e.Data.GetDataPresent(DataFormats.FileDrop))
         {
            return;
         }
         e.Effect = DragDropEffects.Link;
      }
      #endregion

      #region Volume and position

      private void tbVolumeEditValueChanged(object sender, EventArgs e)
      {
         // Applied at once, so dragging the slider changes the volume of a playing video.
         currentVolume = (int)tbVolume.EditValue;
         SetVolume();
      }

      private void tbPositionMouseDown(object sender, MouseEventArgs e)
      {
         if (mediaPlayerWin != null)
         {
            suspendPositionUpdates = true;
         }
      }

      private void tbPositionMouseUp(object sender, MouseEventArgs e)
      {
         if (mediaPlayerWin == null)
         {
            return;
         }
         suspendPositionUpdates = false;
         // The bar is in seconds and the player takes milliseconds, so position 75 seeks to
         // 75,000.
         mediaPlayerWin.vfMediaPlayer.Position_Set_Time(tbPosition.Value * 1000);
      }

      /// <summary>
      /// Splits a second count into zero-padded hours, minutes and seconds; 3725 gives 01:02:05.
      /// </summary>
      private string FormatSeconds(int theDuration)
      {
         int duration = theDuration;
         int hours = duration / 3600;
         int minutes = (duration - hours * 3600) / 60;
         int seconds = duration - hours * 3600 - minutes * 60;
         return String.Format("{0:d2}:{1:d2}:{2:d2}", hours, minutes, seconds);
      }

      private void updateTimerTick(object sender, EventArgs e)
      {
         if (mediaPlayerWin != null && !suspendPositionUpdates)
         {
            // The bar is set before the clamp, while the remaining time uses the clamped value, so
            // a position of 125 s with a 120 s duration shows 00:00:00.
            int current = (int)(mediaPlayerWin.vfMediaPlayer.Position_Get_Time() / 1000);
            tbPosition.Value = current;
            if (current > duration)
            {
               current = duration;
            }
            bsRemaining.Caption = "Remaining: " + FormatSeconds(duration - current);
         }
      }
      #endregion
   }
}
