using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using Newtonsoft.Json;

using VisioForge.MediaFramework.DXVideoEffects;
using VisioForge.MediaFramework.DSP;
using VisioForge.Shared.WIN32;
using VisioForge.Shared.MFP;
using VisioForge.Types;
using VisioForge.Types.VideoEffects;
using Serilog;

namespace VisioForge.Controls.MediaPlayer
{
    public partial class MediaPlayerCore : IDisposable, IMediaPlayerCore
    {
        /// <summary>
        /// Save player settings and audio/video effects to the JSON file, and SDK information to the info file.
        /// </summary>
        /// <param name="jsonFilename">Config file name.</param>
        /// <param name="infoFilename">SDK information file name.</param>
        /// <returns>Returns true if settings have been saved.</returns>
        /// <remarks>
        /// Use this method to save player settings before MediaPlayer.Dispose() call.
        /// </remarks>
        public bool Settings_Save([Localizable(false)]string jsonFilename, string infoFilename)
        {
            try
            {
                if (File.Exists(infoFilename))
                {
                    File.Delete(infoFilename);
                }

                if (!File.Exists(infoFilename))
                {
                    string infoFolder = Path.GetDirectoryName(infoFilename);
                    if (!Directory.Exists(infoFolder) && !string.IsNullOrEmpty(infoFolder))
                    {
                        Directory.CreateDirectory(infoFolder);
                    }

                    using (var infoWriter = File.CreateText(infoFilename))
                    {
                        infoWriter.WriteLine("=== SDK information ===");
                        infoWriter.WriteLine("Version: " + SDK_Version?.ToString());
                        infoWriter.WriteLine("State: " + SDK_State);
                    }
                }
            }
            catch (Exception ex)
            {
                // If the info file fails, the method returns before any JSON is written.
                Logger?.Error(Resources.Resources.Unable_to_save_SDK_control_settings + " | " + ex.Message, ex);

                return false;
            }

            try
            {
                if (File.Exists(jsonFilename))
                {
                    File.Delete(jsonFilename);
                }

                if (File.Exists(jsonFilename))
                {
                    return true;
                }

                string folder = Path.GetDirectoryName(jsonFilename);
                // A bare file name gives an empty folder, which means the current directory, so no
                // folder is created.
                if (!Directory.Exists(folder) && !string.IsNullOrEmpty(folder))
                {
                    Directory.CreateDirectory(folder);
                }

                using (var writer = new StreamWriter(jsonFilename))
                {
                    // The whole control is serialized, so the Json.NET attributes on its members
                    // decide what lands in the file.
                    string json = JsonConvert.SerializeObject(this, Formatting.Indented);
                    writer.Write(json);
                }

                // The effect list is enumerated under this lock. It only guards against changes
                // made under the same lock object.
                lock (videoEffectsLock)
                {
                    if (Video_Effects_Enabled && addedVideoEffects?.Count > 0)
                    {
                        // For C:\cfg\player.json this gives C:\cfg\player_video_effects.json.
                        // Effect files are written only when effects are enabled and present.
                        // Otherwise a file from an earlier save is left as it was.
                        string videoEffectsFilename = Path.Combine(Path.GetDirectoryName(jsonFilename), Path.GetFileNameWithoutExtension(jsonFilename) + "_video_effects.json");
                        if (File.Exists(videoEffectsFilename))
                        {
                            File.Delete(videoEffectsFilename);
                        }

                        string videoEffectsJson = JsonConvert.SerializeObject(addedVideoEffects, Formatting.Indented);
                        // The file was just deleted, so appending writes fresh content.
                        File.AppendAllText(videoEffectsFilename, videoEffectsJson);
                    }
                }

                if (dxEffectsProcessor != null && dxEffectsProcessor.Count() > 0)
                {
                    string dxEffectsFilename = Path.Combine(Path.GetDirectoryName(jsonFilename), Path.GetFileNameWithoutExtension(jsonFilename) + "_video_effects_dx11.json");
                    dxEffectsProcessor.SaveToJSON(dxEffectsFilename);
                }

                if (Audio_Effects_Enabled && audioProcessor0?.Filters.Count > 0)
                {
                    string audioEffectsFilename = Path.Combine(Path.GetDirectoryName(jsonFilename), Path.GetFileNameWithoutExtension(jsonFilename) + "_audio_effects.json");
                    if (File.Exists(audioEffectsFilename))
                    {
                        File.Delete(audioEffectsFilename);
                    }

                    string audioEffectsJson = JsonConvert.SerializeObject(audioProcessor0?.Filters, Formatting.Indented);
                    File.WriteAllText(audioEffectsFilename, audioEffectsJson);
                }

                return true;
            }
            catch (Exception ex)
            {
                Logger?.Error(Resources.Resources.Unable_to_save_SDK_control_settings + " | " + ex.Message, ex);

                return false;
            }
        }

        private void FrameCacheClear()
        {
            if (frameCache == null)
            {
                return;
            }

            foreach (var item in frameCache)
            {
                if (item != IntPtr.Zero)
                {
                    Marshal.FreeCoTaskMem(item);
                }
            }

            // A null queue is the signal the drawing and stepping methods check for "no cache".
            frameCache = null;

            if (LGpTAhTo2r == null)
            {
                return;
            }

            LGpTAhTo2r.Controls.Remove(frameCachePictureBox);

            frameCachePictureBox?.Dispose();

            frameCachePictureBox = null;
        }

        private void FrameCacheDrawDelegateMethod(int frameID)
        {
            FrameCacheDraw(frameID);
        }

        private void FrameCacheAdd()
        {
            // Clearing first frees every buffer from the previous cache and removes the picture
            // box. The queue stays null when either dimension is zero.
            FrameCacheClear();

            if (currentVideoWidth != 0 && currentVideoHeight != 0)
            {
                // Capacity is one above the cache size because FrameCacheFill enqueues before
                // trimming, so Count briefly reaches ReversePlayback_CacheSize + 1.
                frameCache = new Queue<IntPtr>(ReversePlayback_CacheSize + 1);
            }
        }

        private void FrameCacheFill(IntPtr currentFrame)
        {
            // Each cached frame is a separate unmanaged 24-bit RGB buffer of currentVideoWidth *
            // currentVideoHeight * 3 bytes (the same values later serve as bitmap width and height), so
            // 640 x 480 takes 921,600 bytes. The queue must already exist: FrameCacheAdd creates
            // it only when both values are non-zero.
            IntPtr newFrame = Marshal.AllocCoTaskMem(currentVideoWidth * currentVideoHeight * 3);

            Win32API.CopyMemory(newFrame, currentFrame, currentVideoWidth * currentVideoHeight * 3);

            // add to queue
            frameCache.Enqueue(newFrame);

            // check if queue length exceeded
            if (frameCache.Count > ReversePlayback_CacheSize)
            {
                Marshal.FreeCoTaskMem(frameCache.Dequeue()); // free memory from the queue
            }
        }

        private bool FrameCacheDraw(int frameId)
        {
            if (frameCache == null)
            {
                return false;
            }

            if (frameId < 0 || frameId >= frameCache.Count)
            {
                return false;
            }

            if (LGpTAhTo2r != null)
            {
                if (frameCachePictureBox == null)
                {
                    frameCachePictureBox = new PictureBox();
                    LGpTAhTo2r.Controls.Add(frameCachePictureBox);
                    frameCachePictureBox.Parent = LGpTAhTo2r;
                    frameCachePictureBox.Dock = DockStyle.Fill;
                    frameCachePictureBox.Left = frameCachePictureBox.Top = 0;
                    frameCachePictureBox.Width = LGpTAhTo2r.Width;
                    frameCachePictureBox.Height = LGpTAhTo2r.Height;
                    // The bitmap is created once with the current dimensions and reused for every
                    // draw. A size change needs FrameCacheClear to recreate it.
                    frameCachePictureBox.Image = new Bitmap(currentVideoWidth, currentVideoHeight, PixelFormat.Format24bppRgb);
                    frameCachePictureBox.SizeMode = PictureBoxSizeMode.Zoom;
                    frameCachePictureBox.BringToFront();
                }

                Bitmap bmp = (Bitmap)frameCachePictureBox.Image;

                // ToArray copies the queue's pointers on every draw, so indexing follows enqueue
                // order.
                ImageHelper.IntPtrToBitmap(frameCache.ToArray()[frameId], currentVideoWidth, currentVideoHeight, PixelFormat.Format24bppRgb, ref bmp, false);
                frameCachePictureBox.Image = bmp;

                LGpTAhTo2r.Refresh();

                return true;
            }

            // With no host control and no frame handler there is nothing to draw, yet the frame
            // still counts as handled.
            if (videoFrameBufferWPFEvent == null)
            {
                return true;
            }

            IntPtr frame = frameCache.ToArray()[frameId];

            int cur_size = currentVideoWidth * currentVideoHeight * 3;
            // lastFrameBytes must hold at least cur_size bytes, or Marshal.Copy throws.
            Marshal.Copy(frame, lastFrameBytes, 0, cur_size);

            bool defp = false;

            var e = new VideoFrameBufferEventArgs(frame, cur_size, currentVideoWidth, currentVideoHeight, 0, RAWImageColorSpace.RGB, currentVideoFrameRate, TimeSpan.Zero, TimeSpan.Zero, TimeSpan.Zero, ref defp, VFVideoStreamType.Main);

            videoFrameBufferWPFEvent(this, e);

            return true;
        }

        /// <summary>
        /// Move playback to specific frame.
        /// </summary>
        /// <param name="number">Frame id.</param>
        /// <remarks>
        /// You can move to the stored cache only.
        /// </remarks>
        public void ReversePlayback_GoToFrame(int number)
        {
            if (frameCache == null)
            {
                Logger?.Error("You must enable reverse playback engine and cache some frames before this method call.");

                return;
            }

            if (Status == VFMediaPlayerStatus.mpsPlaying)
            {
                Pause();
            }

            FrameCacheDraw(number);
        }


        /// <summary>
        /// Move playback to previous frame.
        /// </summary>
        /// <remarks>
        /// You can move to the stored cache only.
        /// </remarks>
        public void ReversePlayback_PreviousFrame()
        {
            if (frameCache == null)
            {
                Logger?.Error("You must enable reverse playback engine and cache some frames before this method call.");

                return;
            }

            if (Status == VFMediaPlayerStatus.mpsPlaying)
            {
                Pause();
            }

            // frameCacheStepsBack counts steps back from the newest cached frame. With 50 cached frames and
            // a count of 3, index 47 is drawn. Index 0 is the oldest frame.
            frameCacheStepsBack++;

            FrameCacheDraw(frameCache.Count - frameCacheStepsBack);
        }

        /// <summary>
        /// Move playback to next frame.
        /// </summary>
        /// <remarks>
        /// You can move to the stored cache only.
        /// </remarks>
        public void ReversePlayback_NextFrame()
        {
            if (frameCache == null)
            {
                Logger?.Error("You must enable reverse playback engine and cache some frames before this method call.");

                return;
            }

            if (Status == VFMediaPlayerStatus.mpsPlaying)
            {
                Pause();
            }

            frameCacheStepsBack--;

            // A count of 0 makes nextFrame equal Count, which is past the newest cached frame, so
            // the player steps forward instead.
            int nextFrame = frameCache.Count - frameCacheStepsBack;

            if (nextFrame < frameCache.Count)
            {
                FrameCacheDraw(nextFrame);
            }
            else
            {
                NextFrame();
                // This is a fixed wait before the newest entry is drawn. If the stepped frame has
                // not been cached by then, the previous newest frame is shown.
                System.Threading.Thread.Sleep(100);

                FrameCacheDraw(frameCache.Count - 1);
            }
        }

        /// <summary>
        /// Converts a hex string (e.g. FF, 00, A1, etc.) to a byte array.
        /// </summary>
        /// <param name="hexString">A String to convert from a hex value to base-10. The string may not be null.</param>
        /// <returns>A byte array representing the hex value that was passed in.</returns>
        /// <exception cref="System.NullReferenceException">hexString is null</exception>
        /// <exception cref="System.ArgumentException">hexString has an odd number of characters</exception>
        /// <exception cref="System.FormatException">Hex string contains an invalid hex value</exception>
        public static byte[] ConvertHexStringToByteArray(string hexString)
        {
            if (hexString == null)
            {
                throw new NullReferenceException("hexString is null");
            }

            // Each byte needs two digits. An empty string gives an empty array.
            if (hexString.Length % 2 != 0)
            {
                throw new System.ArgumentException(string.Format(System.Globalization.CultureInfo.InvariantCulture, "The binary key cannot have an odd number of digits: {0}", hexString));
            }

            var hexAsBytes = new byte[hexString.Length / 2];

            for (var index = 0; index < hexAsBytes.Length; index++)
            {
                var byteValue = hexString.Substring(index * 2, 2);
                // Each pair is parsed as hex, so "0AFF" gives { 0x0A, 0xFF }. A "0x" prefix or a
                // non-hex digit throws FormatException.
                hexAsBytes[index] = byte.Parse(byteValue, System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.InvariantCulture);
            }

            return hexAsBytes;
        }

        public event EventHandler<EventArgs> OnDVDChapterChanged
        {
            add { dvdChapterChangedEvent += value; }
            remove { dvdChapterChangedEvent -= value; }
        }

        private void InvokeOnDVDChapterChanged(EventArgs e)
        {
            // The local copy keeps a handler removed on another thread from turning the delegate
            // null between the check and the call.
            var handler = dvdChapterChangedEvent;
            if (handler != null)
            {
                handler(this, e);
            }
        }


        private void InvokeOnDVDDomainChanged(DVDDomainChangedEventArgs e)
        {
            // The local copy is taken for the same reason as in InvokeOnDVDChapterChanged.
            var handler = OnDVDDomainChanged;
            if (handler == null)
            {
                return;
            }

            handler(this, e);
        }

    }
}
