// Members of MediaPlayerCore that its pieces call and no piece declared, written from their callers and the flows
// beside them (020's Play and Close, the capture core's host handlers): the start, the position read, the
// teardown, the host control's handlers and the obfuscator's call proxies.
using System;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using DirectShowLib;
using VisioForge.MediaFramework;
using VisioForge.MediaFramework.Classes;
using VisioForge.MediaFramework.DSP;
using VisioForge.MediaFramework.MediaInfo;
using VisioForge.Shared;
using VisioForge.Shared.Helpers;
using VisioForge.Types;

namespace VisioForge.Controls.MediaPlayer
{
    public partial class MediaPlayerCore
    {
        /// <summary>The lock Stop holds while it tears the graph down.</summary>
        private readonly object graphStopLock = new object();

        /// <summary>
        /// Starts playback of the next entry of <see cref="FilenamesOrURL"/> (taken off the list; with the list
        /// empty, the current file again), or resumes a paused player. A licence key that fails its check stops
        /// the start; without a key the player runs as the trial. A file source that does not exist (a disc folder
        /// for DVD and Blu-ray) is reported as an error and nothing starts.
        /// </summary>
        public bool Play()
        {
            try
            {
                if (Status == VFMediaPlayerStatus.Pause && graphControl != null)
                {
                    graphControl.Run();
                    Status = VFMediaPlayerStatus.Play;
                    OnResume?.Invoke(this, EventArgs.Empty);
                    return true;
                }

                if (!string.IsNullOrEmpty(jolDed4bPV) && !ChkStrDate(jolDed4bPV))
                {
                    Logger?.Error("Subscription is over or incorrect license key.");
                    return false;
                }

                _trialMode = string.IsNullOrEmpty(jolDed4bPV) ? 1 : 0;

                if (FilenamesOrURL != null && FilenamesOrURL.Count > 0)
                {
                    currentFilenameOrURL = FilenamesOrURL[0];
                    FilenamesOrURL.RemoveAt(0);
                }

                if (IsFileSource() && !File.Exists(currentFilenameOrURL) && !((Source_Mode == VFMediaPlayerSource.DVD_DS || Source_Mode == VFMediaPlayerSource.BluRay) && Directory.Exists(currentFilenameOrURL)))
                {
                    Logger?.Error("File not found: " + currentFilenameOrURL);
                    return false;
                }

                if (Status == VFMediaPlayerStatus.Play || Status == VFMediaPlayerStatus.Pause)
                {
                    Stop();
                }

                ErrorHappen = false;
                Status = VFMediaPlayerStatus.Play;

                if (!PlayMainPlus())
                {
                    Status = VFMediaPlayerStatus.Stop;
                    Close();
                    return false;
                }

                OnStart?.Invoke(this, EventArgs.Empty);
                OnPlay?.Invoke(this, EventArgs.Empty);
                return true;
            }
            catch (Exception ex)
            {
                Logger?.Error(ex.Message, ex);
                return false;
            }
        }

        /// <summary>The sources read from a file on disk (the others take a URL, a stream or a device).</summary>
        private bool IsFileSource()
        {
            switch (Source_Mode)
            {
                case VFMediaPlayerSource.File_DS:
                case VFMediaPlayerSource.File_FFMPEG:
                case VFMediaPlayerSource.File_VLC:
                case VFMediaPlayerSource.File_SBE:
                case VFMediaPlayerSource.File_MF:
                case VFMediaPlayerSource.Encrypted_File_DS:
                case VFMediaPlayerSource.LAV:
                case VFMediaPlayerSource.MIDI:
                case VFMediaPlayerSource.DVD_DS:
                case VFMediaPlayerSource.BluRay:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// The playback position: the DVD navigator's time code for a DVD, the time-shift source's own position,
        /// else the graph's current position; zero when nothing plays.
        /// </summary>
        public TimeSpan Position_Get_Time()
        {
            try
            {
                if (Status != VFMediaPlayerStatus.Play && Status != VFMediaPlayerStatus.Pause)
                {
                    return TimeSpan.Zero;
                }

                if (Source_Mode == VFMediaPlayerSource.DVD_DS)
                {
                    return dvdCurrentTime == null ? TimeSpan.Zero : TimeSpan.FromSeconds(Helpful_DVDTimeToSeconds(dvdCurrentTime));
                }

                if (Source_Mode == VFMediaPlayerSource.Timeshift)
                {
                    return sbeSourceFilter == null ? TimeSpan.Zero : TimeSpan.FromSeconds(sbeSourceFilter.GetPosition());
                }

                if (graphSeeking == null)
                {
                    return TimeSpan.Zero;
                }

                if (graphSeeking.GetCurrentPosition(out long position) != 0)
                {
                    Logger?.Error("Unable to get current position.");
                }

                return TimeSpan.FromTicks(position);
            }
            catch
            {
                return TimeSpan.Zero;
            }
        }

        /// <summary>
        /// The length of what plays: the DVD title's total time, else the graph's duration (the file's), which is
        /// kept from the last read; zero when nothing plays.
        /// </summary>
        public TimeSpan Duration_Time()
        {
            try
            {
                if (Status != VFMediaPlayerStatus.Play && Status != VFMediaPlayerStatus.Pause)
                {
                    return TimeSpan.Zero;
                }

                if (Source_Mode == VFMediaPlayerSource.DVD_DS)
                {
                    var title = new DirectShowLib.Dvd.DvdHMSFTimeCode();
                    if (dvdNavigatorInfo == null || dvdNavigatorInfo.GetTotalTitleTime(title, out _) != 0)
                    {
                        return TimeSpan.Zero;
                    }

                    return TimeSpan.FromSeconds(Helpful_DVDTimeToSeconds(title));
                }

                if (graphSeeking != null)
                {
                    graphSeeking.GetDuration(out long duration);
                    _videoDuration = TimeSpan.FromTicks(duration);
                }

                return _videoDuration;
            }
            catch (Exception ex)
            {
                Logger?.Debug(ex.Message, ex);
                return _videoDuration;
            }
        }

        /// <summary>Clears the video effects list.</summary>
        public void Video_Effects_Clear()
        {
            try
            {
                addedVideoEffects.Clear();
            }
            catch (Exception ex)
            {
                Logger?.Error("Video_Effects_Clear: " + ex.Message);
            }
        }

        /// <summary>Fits the main renderer to the host (or the given size) and redraws it.</summary>
        public void Video_Renderer_Update(int newWidth, int newHeight)
        {
            try
            {
                if (mainVideoRenderer != null && Status != VFMediaPlayerStatus.Stop)
                {
                    MainScreenFillParameters(newWidth, newHeight);
                    mainVideoRenderer.Update(playerGraph);
                }
            }
            catch (Exception ex)
            {
                Logger?.Error(ex.Message, ex);
            }
        }

        /// <summary>Clears the multiscreen renderers.</summary>
        public void MultiScreen_Clear()
        {
            foreach (var renderer in multiScreenRenderers)
            {
                renderer.Clear();
            }

            multiScreenRenderers.Clear();
        }

        /// <summary>
        /// Releases what the last playback built (the graph goes even when its COM release fails, as with the
        /// stand-in graph); the event worker stays for the next graph.
        /// </summary>
        private void Close()
        {
            try
            {
                playerEventWorker?.Clear();
                Clear();
            }
            catch (Exception ex)
            {
                Logger?.Error(ex.Message, ex);
            }

            playerGraph = null;
            graphControl = null;
            graphSeeking = null;
            graphFrameStep = null;
        }

        /// <summary>The internal test that <see cref="Test"/> starts; as the other cores' test, it does nothing here.</summary>
        private void ec()
        {
        }

        private static void DisposeInstance(MediaPlayerCore core, bool disposing)
        {
            core.Dispose(disposing);
        }

        private void Dispose(bool disposing)
        {
            if (_isDisposed)
            {
                return;
            }

            _isDisposed = true;
            if (!disposing)
            {
                return;
            }

            Stop();
            Close();
            RemoveHandlers();
            playerEventWorker?.Dispose();
            debugLogDialog?.Dispose();
            LoggerClose();
        }

        #region Host control

        private void AddMainHandlers()
        {
            AddVideoHandlers();
        }

        /// <summary>Keeps the video in step with the host: resize and move refit the renderer, paint redraws it.</summary>
        private void AddVideoHandlers()
        {
            if (LGpTAhTo2r == null)
            {
                return;
            }

            RemoveHandlers();
            LGpTAhTo2r.Resize += Host_ResizeMove;
            LGpTAhTo2r.Move += Host_ResizeMove;
            LGpTAhTo2r.Paint += Host_Paint;
        }

        private void RemoveHandlers()
        {
            if (LGpTAhTo2r == null)
            {
                return;
            }

            LGpTAhTo2r.Resize -= Host_ResizeMove;
            LGpTAhTo2r.Move -= Host_ResizeMove;
            LGpTAhTo2r.Paint -= Host_Paint;
        }

        private void Host_ResizeMove(object sender, EventArgs e)
        {
            if (Status == VFMediaPlayerStatus.Play || Status == VFMediaPlayerStatus.Pause)
            {
                Video_Renderer_Update(0, 0);
            }
        }

        private void Host_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            if (Status == VFMediaPlayerStatus.Play || Status == VFMediaPlayerStatus.Pause)
            {
                mainVideoRenderer?.Update(playerGraph);
            }
        }

        #endregion

        #region Graph steps

        /// <summary>Reports a source filter the graph just took to the filter-added subscribers.</summary>
        private void OnSourceFilterAdded(IBaseFilter filter)
        {
            var clsid = Guid.Empty;
            filter?.GetClassID(out clsid);
            filterAddedEvent?.Invoke(this, new FilterEventArgs("SRC", filter, clsid));
        }

        /// <summary>A setting given to the process by name (its environment); null when not set.</summary>
        private string GetCustomProperty(string name)
        {
            return Environment.GetEnvironmentVariable(name);
        }

        /// <summary>The picture-in-picture devices: each video input of that name renders into the main renderer's next input.</summary>
        private void AddPIPDevices()
        {
            foreach (var name in _pipSources)
            {
                var device = FilterGraphTools.AddFilterByName(playerGraph, FilterCategory.VideoInputDevice, name);
                if (device == null || mainVideoRenderer == null || mainVideoRenderer.RenderToFilter(captureBuilder, device, MediaType.Video) != 0)
                {
                    Logger?.Error(Resources.Resources.Unable_to_connect_PIP_filter_to_Video_Capture_Source + " (" + name + ")");
                }
            }
        }

        /// <summary>
        /// Renders the DVD navigator's subpicture and Line21 outputs into the filter its video goes to, and that
        /// filter's output to the main renderer.
        /// </summary>
        private void DVDSubpictureConfigure()
        {
            try
            {
                VisioForge.MediaFramework.Helpers.DSHelper.FilterConnectedTo(mainSourceFilter, PinDirection.Output, out IBaseFilter destination);
                if (destination == null)
                {
                    return;
                }

                if (captureBuilder.RenderStream(null, null, mainSourceFilter, null, destination) != 0)
                {
                    Logger?.Error("Unable to connect subpicture and Line21.");
                }

                FilterHelper.CountFilterPins(destination, out int _, out int outputs);
                if (outputs > 0 && mainVideoRenderer != null && mainVideoRenderer.RenderToFilter(captureBuilder, destination, MediaType.Video) != 0)
                {
                    Logger?.Error("Unable to connect subpicture.");
                }

                VisioForge.MediaFramework.Helpers.DSHelper.ReleaseCOM(destination);
            }
            catch (Exception ex)
            {
                Logger?.Error("Unable to connect subpicture and Line21. " + ex.Message);
            }
        }

        /// <summary>The extended motion detector's findings, handed on in the player's event form.</summary>
        private void AForge_MotionDetection(object sender, AFMotionDetectionEventArgs e)
        {
            var rectangles = e.ObjectRectangles;
            var grid = e.MotionGrid;
            motionDetectionExEvent?.Invoke(this, new MotionDetectionExEventArgs(e.Level, e.ObjectsCount, ref rectangles, ref grid));
        }

        private static PixelFormat ToPixelFormat(RAWImageColorSpace colorSpace)
        {
            return colorSpace == RAWImageColorSpace.RGB32 ? PixelFormat.Format32bppRgb : PixelFormat.Format24bppRgb;
        }

        private static void ConfigureProcessor(AudioProcessor processor, AudioFormat format, int sampleRate, byte channels)
        {
            processor.InitEffects(format, sampleRate, channels);
        }

        /// <summary>Frees a filter module a step loaded itself (the release list keeps their handles).</summary>
        private void ReleasePointer(IntPtr pointer)
        {
            try
            {
                if (pointer != IntPtr.Zero)
                {
                    VisioForge.Shared.WIN32.Win32API.FreeLibrary(pointer);
                }
            }
            catch (Exception ex)
            {
                Logger?.Debug(ex.Message, ex);
            }
        }

        /// <summary>The input count of a renderer that takes the video alone (no picture-in-picture inputs).</summary>
        private static class TargetMode
        {
            public const int Video = 0;
        }

        #endregion

        #region Call proxies

        // Proxies the obfuscator left, as their uses show.

        private static void EnableCustomRedist(bool enabled) => CustomRedist.Enabled = enabled;

        /// <summary>Points the filter loader and the NDI and VLC libraries at the redist folders.</summary>
        private void ConfigureRedist()
        {
            CustomRedist.ConfigureNDIRedist();
            CustomRedist.ConfigureVLCRedist();
            RedistStaticLoader.Enabled = CustomRedist.Enabled;
            RedistStaticLoader.Path = CustomRedist_Path;
        }

        private static void SetControlVisibility(System.Windows.Forms.Control control, bool visible) => control.Visible = visible;

        private static void ClearNameList(object list) => ((System.Collections.Generic.List<string>)list).Clear();

        /// <summary>The licence state a start works from: the player starts as the trial until a key is set.</summary>
        private void hJOhGytyYPm8YxFHN5u() => _trialMode = 1;

        private static bool ppabOifQMZp0hKLqOEa(bool value) => value;

        private static object FindFreePinByMediaType(IBaseFilter filter, PinDirection direction, Guid majorType, Serilog.ILogger logger) => FilterHelper.GetFreePinWithMediaType(filter, direction, majorType, logger);

        private static IntPtr LoadFilterModule(string path, Serilog.ILogger logger) => ComHelper.LoadModule(path, logger);

        private static object qC3F9PfbnGv0ZC7kBsp() => Yvhy1V9XS29b4gJpIB.VjWYK5HMXtJ94eJJQv.qC3F9PfbnGv0ZC7kBsp;

        private object yD2B1sfsh5PIVVZRE2Q() => Yvhy1V9XS29b4gJpIB.VjWYK5HMXtJ94eJJQv.yD2B1sfsh5PIVVZRE2Q;

        private object LIPZTtf77VjVAMlk6B5() => Yvhy1V9XS29b4gJpIB.VjWYK5HMXtJ94eJJQv.LIPZTtf77VjVAMlk6B5;

        private void SetLAVAudio16BitOnly(IBaseFilter decoder) => VisioForge.MediaFramework.Helpers.LAVHelper.AudioSet16BitOnly(decoder);

        private bool IsNullOrEmptyName(string value) => string.IsNullOrEmpty(value);

        private void FillDVDTitleInfo(VFDVDInfoReader reader, int title) => reader.DVD_Fill_Title_Info(title);

        private VFVideoRendererInternal GetInternalRenderer(VideoRendererSettingsBase settings) => settings.VideoRendererInternal;

        /// <summary>The Sentry message of an error: the text without the user's and the machine's names.</summary>
        private static class SRDebug
        {
            public static string GetSysMessageWithSentryFilter(string message)
            {
                return message?.Replace(Environment.UserName, "<user>").Replace(Environment.MachineName, "<machine>");
            }
        }

        #endregion
    }
}
