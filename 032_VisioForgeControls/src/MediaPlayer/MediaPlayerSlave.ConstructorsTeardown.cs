// Members of MediaPlayerSlave that the other pieces call and no piece declares, written from their
// uses: the constructors, the host hooks, the teardown of a graph, the reverse-playback cache's release, the settings
// file, and the obfuscator's call proxies.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DirectShowLib;
using NLog;
using VisioForge.Core.Custom;
using VisioForge.MediaFramework;
using VisioForge.MediaFramework.Classes;
using VisioForge.Shared;
using VisioForge.Types;

namespace VisioForge.Controls.MediaPlayer
{
    public sealed partial class MediaPlayerSlave
    {
        /// <summary>
        /// A player without a host control: frames reach the frame events only (the WPF use, and the form
        /// XmlSerializer needs for Settings_Save).
        /// </summary>
        public MediaPlayerSlave()
        {
            this.CoreInit();

            // The filter blacklist (DirectShow_Filters_Blacklist_Add/Clear) is kept from the start.
            this._graphCallbacks = new VFGraphCallbacks();
        }

        /// <summary>
        /// A player that shows its video in <paramref name="hostControl"/>.
        /// </summary>
        public MediaPlayerSlave(Control hostControl)
            : this()
        {
            this._hostControl = hostControl;
            this.InitHost();
        }

        /// <summary>
        /// Writes the player's settings as XML to <paramref name="filename"/> (Play does so in debug mode).
        /// </summary>
        public bool Settings_Save([System.ComponentModel.Localizable(false)] string filename)
        {
            try
            {
                string value = XmlUtility.Obj2XmlStr(this);
                if (File.Exists(filename))
                {
                    File.Delete(filename);
                }

                File.WriteAllText(filename, value);
                return true;
            }
            catch (Exception ex)
            {
                ClassLogger.Error("Unable to save settings. " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Debug_Dir and Debug_Mode take effect at once: the log is routed anew for the mode.
        /// </summary>
        private void ApplyDebugSettings()
        {
            this.InitNLog();
        }

        /// <summary>
        /// Keeps the video in step with the host control: on resize and move the renderer takes the new size, on
        /// paint it repaints.
        /// </summary>
        private void InitHost()
        {
            if (this._hostControl == null)
            {
                return;
            }

            this._hostControl.Resize += this.Host_ResizeMove;
            this._hostControl.Move += this.Host_ResizeMove;
            this._hostControl.Paint += this.Host_Paint;
        }

        private void ReleaseHost()
        {
            if (this._hostControl == null)
            {
                return;
            }

            this._hostControl.Resize -= this.Host_ResizeMove;
            this._hostControl.Move -= this.Host_ResizeMove;
            this._hostControl.Paint -= this.Host_Paint;
        }

        private void Host_ResizeMove(object sender, EventArgs e)
        {
            this.Video_Renderer_Update();
        }

        private void Host_Paint(object sender, PaintEventArgs e)
        {
            if (this.Status != VFMediaPlayerStatus.Free && this._mainscreen != null)
            {
                this._mainscreen.UpdateRenderer(this._playerGraph);
            }
        }

        /// <summary>
        /// Takes the main renderer out of the graph and releases its filter (the renderer's settings stay).
        /// </summary>
        private void ReleaseVideoRenderer()
        {
            if (this._mainscreen == null)
            {
                return;
            }

            if (this._playerGraph != null)
            {
                this._mainscreen.KillFilter(this._playerGraph);
            }

            this._mainscreen.Clear();
        }

        /// <summary>
        /// What Dispose releases before the effect chains: the playback, the host hooks, the reverse cache and the
        /// OSD device.
        /// </summary>
        private void UnInitalize()
        {
            this.Stop();
            this.ReleaseHost();
            this.ReversePlayback_FreeCache();
            this.OSD_Destroy();
        }

        /// <summary>
        /// Reverse playback ends: the cached frames and the picture box that showed them go, the video shows again.
        /// </summary>
        private void ReversePlayback_Stop()
        {
            this.ReversePlayback_FreeCache();
        }

        /// <summary>
        /// Frees every cached frame and removes the picture box; a null queue means "no cache".
        /// </summary>
        private void ReversePlayback_FreeCache()
        {
            if (this._reversePlaybackCache != null)
            {
                foreach (IntPtr frame in this._reversePlaybackCache)
                {
                    if (frame != IntPtr.Zero)
                    {
                        Marshal.FreeCoTaskMem(frame);
                    }
                }

                this._reversePlaybackCache = null;
            }

            if (this._reversePlaybackPictureBox != null)
            {
                this._hostControl?.Controls.Remove(this._reversePlaybackPictureBox);
                this._reversePlaybackPictureBox.Dispose();
                this._reversePlaybackPictureBox = null;
            }
        }

        /// <summary>
        /// Tears the graph down after a stop (and before a new start): the event worker lets go of the graph, the
        /// filter wrappers release their filters (their settings stay), the graph's filters and interfaces are
        /// released, and the player is free again.
        /// </summary>
        private void TearDownGraph()
        {
            try
            {
                if (this._graphEventWorker != null)
                {
                    this._graphEventWorker.OnDSEventCode -= this.OnMediaEvent;
                    this._graphEventWorker.Clear();
                }
            }
            catch (Exception ex)
            {
                ClassLogger.Error(ex.Message);
            }

            var wrappers = new DSSimpleBaseFilter[]
            {
                this._videoSampleGrabber, this._audioSampleGrabber2, this._audioSampleGrabber3, this._audioSampleGrabber4, this._audioSampleGrabber1, this._videoEffectsPro,
                this._subtitleFilter, this._screenInfTee, this._catFilter, this._dsNetworkSource, this._ffmpegNetworkSource, this._audioEffects0,
                this._audioEffects1, this._audioEffects2, this._audioEffects3,
            };
            foreach (var wrapper in wrappers)
            {
                try
                {
                    wrapper?.Clear();
                }
                catch (Exception ex)
                {
                    ClassLogger.Error(ex.Message);
                }
            }

            this._videoSampleGrabber = this._audioSampleGrabber2 = this._audioSampleGrabber3 = this._audioSampleGrabber4 = this._audioSampleGrabber1 = null;
            this._videoEffectsPro = null;
            this._subtitleFilter = null;
            this._screenInfTee = null;
            this._catFilter = null;
            this._dsNetworkSource = null;
            this._ffmpegNetworkSource = null;
            this._dsVUMeter = null;
            this._barcodeReaderVF = null;

            try
            {
                this._vuMeterPro?.Clear();
                this._mfpChromaKey?.Dispose();
                this._mainscreen?.Clear();
                foreach (var screen in this._multiScreens)
                {
                    screen.Clear();
                }
            }
            catch (Exception ex)
            {
                ClassLogger.Error(ex.Message);
            }

            this._vuMeterPro = null;
            this._mfpChromaKey = null;

            // Several fields may hold the same filter (the source is also the splitter or the demuxer): each object
            // is released once.
            var released = new List<object>();
            foreach (object item in new object[]
            {
                this._audioRenderer4, this._audioRenderer3, this._colorSpaceConverter, this._sourceOutputFilter, this._splitter, this._sourceBaseFilter,
                this._audioRenderer2, this._audioRenderer1, this._dvdControl, this._dvdInfo2, this._asyncExControl, this._captureBuilder,
                this._playerGraph,
            })
            {
                if (item != null && !released.Exists(o => ReferenceEquals(o, item)))
                {
                    released.Add(item);
                    try
                    {
                        Utils.SafeRelease(item);
                    }
                    catch (Exception ex)
                    {
                        ClassLogger.Error(ex.Message);
                    }
                }
            }

            this._audioRenderer4 = this._audioRenderer3 = this._colorSpaceConverter = this._sourceOutputFilter = null;
            this._splitter = this._sourceBaseFilter = this._audioRenderer2 = this._audioRenderer1 = null;
            this._dvdControl = null;
            this._dvdInfo2 = null;
            this._asyncExControl = null;
            this._captureBuilder = null;
            this._playerGraph = null;
            this._graphMediaControl = null;
            this._graphMediaSeeking = null;
            this._videoFrameStep = null;
            this._splitterStreamSelect = null;
            this._audioRendererBasicAudio1 = this._audioRendererBasicAudio2 = this._audioRendererBasicAudio3 = this._audioRendererBasicAudio4 = null;

            this.Status = VFMediaPlayerStatus.Free;
        }

        /// <summary>The obfuscator's proxy of the logger's Error call.</summary>
        private static void LogErrorMessage(Logger logger, string message)
        {
            logger.Error(message);
        }

        /// <summary>The professional key's last byte: the key byte of 015's licence check.</summary>
        private static byte RrG04C2LbaQ7kFeiIYc(long value, byte shift, byte shift2, byte mask)
        {
            return CharUtils.CalculateKeyByte(value, shift, shift2, mask);
        }

        // The code's hidden strings that PlayPositionLicenseKey reads through proxies of its own: each gives a reference to its entry
        // ("#" and its name), never text.
        private static string BKTWwj2cypjVgf2MxYs() => "#" + nameof(BKTWwj2cypjVgf2MxYs);

        private static string DnDMxo2j4GRiqC95PpO() => "#" + nameof(DnDMxo2j4GRiqC95PpO);

        private static string R83QtU2M6kjeotD9kUp() => "#" + nameof(R83QtU2M6kjeotD9kUp);

        private static string kw5e4b2JC0i3xv7ngFN() => "#" + nameof(kw5e4b2JC0i3xv7ngFN);

        private static void SetLayerTransparency(VFOSDLayer layer, byte value)
        {
            layer.Transparency = value;
        }

        private static void SetRendererZoomRatio(DSScreen screen, int value)
        {
            screen.ZoomRatio = value;
        }

        private static void SetRendererZoomShiftY(DSScreen screen, int value)
        {
            screen.ZoomShiftY = value;
        }

        private static void UpdateRendererZoom(DSScreen screen, IFilterGraph2 graph)
        {
            screen.UpdateRenderer(graph);
        }

        /// <summary>A cleared multiscreen renderer takes its settings anew (as the capture core's multiscreen).</summary>
        private static void ResetScreenRenderer(DSScreen screen)
        {
            screen.UpdateRenderer(null);
        }

        private static class Global
        {
            public static void MyListClear<T>(List<T> list)
            {
                list.Clear();
            }
        }

        private static class Extensions
        {
            /// <summary>
            /// Gives <paramref name="control"/> the width of <paramref name="parent"/>, its height in proportion.
            /// </summary>
            public static void ResizeControlPropWidth(Control control, Control parent)
            {
                if (control.Width > 0)
                {
                    control.Height = control.Height * parent.Width / control.Width;
                }

                control.Width = parent.Width;
            }
        }
    }
}
