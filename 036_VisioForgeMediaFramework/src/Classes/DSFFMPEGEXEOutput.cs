/*
 * Routes a DirectShow graph's video and audio into network streamer sink filters and runs an
 * external FFmpeg executable that opens DirectShow devices by fixed names and encodes them to one
 * or more output files. Init adds the sink filters to the graph, plus an RGB-to-YUV converter in
 * front of the video sink. ConnectVideoIn and ConnectAudioIn wire upstream pins to those filters.
 * Build assembles the FFmpeg command line and creates the capture task, which Start runs and Stop
 * closes, so Build must come before either. FFmpeg log lines pass through one handler that caps
 * how many reach the logger, and Clear or Dispose releases the filters.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using VisioForge.MediaFramework.FFMPEGEXE;
using VisioForge.MediaFramework.Classes;
using DirectShowLib;
using VisioForge.MediaFramework.Interfaces;
using VisioForge.Shared.Helpers;
using Serilog;
using VisioForge.Types;

namespace VisioForge.MediaFramework.Classes
{
    public class DSFFMPEGEXEOutput : DSFFMPEGEXEOutputBase, IDisposable
    {
        public event EventHandler<FFMPEGInfoEventArgs> OnFFMPEGInfo;

        /// <summary>
        /// Wrapper around the FFmpeg executable, created anew by each Build call; Clear drops the
        /// reference.
        /// </summary>
        private FFMPEGEXEWrapper videoConv;

        private DSBaseFilter vfFFMPEGEXEvideoSink = null;
        private DSBaseFilter vfFFMPEGEXEaudioSink = null;
        private DSBaseFilter rgb2YUV = null;

        /// <summary>
        /// Capture task created by Build; Start and Stop dereference it without a null check, so
        /// calling them before Build or after Clear throws.
        /// </summary>
        private FFMPEGEXETask ft = null;

        /// <summary>
        /// Guards Dispose so Clear runs at most once.
        /// </summary>
        private bool disposed = false;

        public DSFFMPEGEXEOutput(ILogger logger) : base(logger)
        {
        }

        /// <summary>
        /// Builds the command in three parts: input options (or Custom_InputString), then codec and
        /// extra arguments (or CustomAllFFMPEGArgs), then one muxer section per output file. It
        /// then creates the task without starting it.
        /// </summary>
        public void Build(IFilterGraph2 filterGraph)
        {
            string cmd = string.Empty;
            string videoCommand = string.Empty;
            string audioCommand = string.Empty;
            string inSize = string.Empty;
            string rtBuffer = string.Empty;
            string fr = string.Empty;
            string videoSource = string.Empty;
            string audioSource = string.Empty;

            // With no executable set, a bare file name is picked by process bitness;
            // GetDirectoryName then yields an empty tool path.
            if (string.IsNullOrEmpty(Settings.ExecutableFilename))
            {
                if (Helpers.DSHelper.IsX64App())
                {
                    Settings.ExecutableFilename = "vfffmpeg64.exe";
                }
                else
                {
                    Settings.ExecutableFilename = "vfffmpeg.exe";
                }
            }

            // Resets the log budget, so each Build allows 15 FFmpeg lines to be logged before the
            // cutoff notice.
            this.logMaxLines = 15;

            this.videoConv = new FFMPEGEXEWrapper(this.Logger);
            this.videoConv.LogReceived += this.videoConv_LogReceived;

            this.videoConv.ConvertProgress += this.videoConv_ConvertProgress;

            this.videoConv.FFMPEGToolPath = Path.GetDirectoryName(Settings.ExecutableFilename);
            this.videoConv.FFMPEGExeName = Path.GetFileName(Settings.ExecutableFilename);

            if (!string.IsNullOrEmpty(this.Custom_InputString))
            {
                cmd = this.Custom_InputString;
            }
            else
            {
                // Default prefix: overwrite outputs without asking, and report only errors with no
                // banner.
                cmd = "-y -loglevel error -hide_banner";

                if (Settings.ThreadsCount > 0)
                {
                    cmd += " -threads " + Settings.ThreadsCount.ToString();
                }

                if (this.VideoAvailable)
                {
                    videoSource = "VisioForge Network Source Video";
                }

                if (this.AudioAvailable)
                {
                    audioSource = "VisioForge Network Streamer Audio Source";
                }

                if (!string.IsNullOrEmpty(videoSource))
                {
                    if (this.VideoInWidth > 0 && this.VideoInHeight > 0)
                    {
                        inSize = " -video_size " + this.VideoInWidth.ToString() + "x" + this.VideoInHeight.ToString();
                    }

                    // The 0.1 threshold skips an unset or zero rate. Invariant "F3" always gives a
                    // dot decimal, e.g. 29.97 becomes "29.970" even on a comma-decimal locale.
                    if (this.VideoInFrameRate > 0.1)
                    {
                        fr = " -framerate " + this.VideoInFrameRate.ToString("F3", CultureInfo.InvariantCulture);
                    }

                    rtBuffer = " -rtbufsize " + Settings.RtBufferSize;

                    if (!string.IsNullOrEmpty(audioSource))
                    {
                        // Both streams are opened as one dshow input in the form
                        // video="...":audio="...", so they share a single input index.
                        cmd = cmd + rtBuffer + " -f dshow" + inSize + fr + " -i video=\"" + videoSource + "\":audio=\"" + audioSource + "\"";
                    }
                    else
                    {
                        cmd = cmd + rtBuffer + " -f dshow" + inSize + fr + " -i video=\"" + videoSource + "\"";
                    }

                    if (this.Settings.Video.Width > 0 && this.Settings.Video.Height > 0)
                    {
                        // Letterbox scales by min(W/iw, H/ih) and pads to W x H, centered.
                        // Example: 1920x1080 into 640x480 gives a factor of 0.333, so 640x360 with
                        // pad offsets 0 and (480-360)/2 = 60. The doubled backslash produces "\,"
                        // so FFmpeg does not read the comma as a filter separator.
                        if (Settings.Video.Letterbox)
                        {
                            cmd += " -filter:v \"scale =iw*min(" + Settings.Video.Width + "/iw\\," + Settings.Video.Height + "/ih):ih*min(" + Settings.Video.Width + "/iw\\," + Settings.Video.Height + "/ih), pad=" + Settings.Video.Width + ":" + Settings.Video.Height + ":(" + Settings.Video.Width + "-iw*min(" + Settings.Video.Width + "/iw\\," + Settings.Video.Height + "/ih))/2:(" + Settings.Video.Height + "-ih*min(" + Settings.Video.Width + "/iw\\," + Settings.Video.Height + "/ih))/2\"";
                        }
                        else
                        {
                            // Without letterbox, the frame is stretched to exactly Width x Height,
                            // whatever the source aspect.
                            cmd += " -vf \"scale = " + this.Settings.Video.Width + ":" + this.Settings.Video.Height + "\"";
                        }
                    }

                    if (this.Settings.Video.AspectRatioW > 0 && this.Settings.Video.AspectRatioH > 0)
                    {
                        cmd += " -aspect " + this.Settings.Video.AspectRatioW.ToString() + ":" + this.Settings.Video.AspectRatioH.ToString();
                    }
                }
                else
                {
                    // Audio-only branch: no size, rate or scaling options apply.
                    rtBuffer = " -rtbufsize " + Settings.RtBufferSize;

                    cmd = cmd + rtBuffer + " -f dshow -i audio=\"" + audioSource + "\"";
                }
            }

            // A custom full argument string replaces every codec, extra-argument and muxer
            // section, including the output files.
            if (!string.IsNullOrEmpty(CustomAllFFMPEGArgs))
            {
                cmd = cmd + " " + CustomAllFFMPEGArgs;
            }
            else
            {
                if (this.VideoAvailable)
                {
                    videoCommand = this.BuildVideoCodecParams();

                    cmd += videoCommand;

                    if (!string.IsNullOrEmpty(this.CustomAdditionalVideoArgs))
                    {
                        cmd = cmd + " " + this.CustomAdditionalVideoArgs;
                    }
                }

                if (this.AudioAvailable)
                {
                    audioCommand = this.BuildAudioCodecParams();

                    cmd = cmd + audioCommand;

                    if (!string.IsNullOrEmpty(this.CustomAdditionalAudioArgs))
                    {
                        cmd = cmd + " " + this.CustomAdditionalAudioArgs;
                    }
                }

                if (!string.IsNullOrEmpty(this.CustomAdditionalCommonArgs))
                {
                    cmd = cmd + " " + this.CustomAdditionalCommonArgs;
                }

                // OutputMuxers is indexed by the position in OutputFiles, so it needs at least as
                // many entries.
                for (var i = 0; i < this.OutputFiles.Count; i++)
                {
                    cmd = cmd + this.BuildMuxerParams(OutputMuxers[i], OutputFiles[i]);
                }
            }

            // Reports the final command line before the task exists, so subscribers see it even if
            // task creation fails.
            if (OnFFMPEGInfo != null)
            {
                OnFFMPEGInfo(this, new FFMPEGInfoEventArgs("Command line: " + cmd));
            }

            this.ft = this.videoConv.CaptureDS(cmd, new ConvertSettings());
            // The same handler is attached to both the wrapper and the task, so it can receive
            // lines from either source.
            this.ft.LogReceived += this.videoConv_LogReceived;
        }

        public bool Start()
        {
            // The result is always true; failures of the task are not reflected here.
            this.ft.Start(true);

            return true;
        }

        private void videoConv_ConvertProgress(object sender, FFMpegConvertProgressEventArgs e)
        {
        }

        /// <summary>
        /// Outside debug mode, two repetitive FFmpeg messages are dropped before they count against
        /// the budget. The first 15 remaining lines are logged at error level. The next line logs a
        /// single notice and moves the counter to -1, after which all lines are ignored.
        /// </summary>
        private void videoConv_LogReceived(object sender, FFMpegLogEventArgs e)
        {
            if (e.Data != null && !this.DebugMode)
            {
                if (e.Data.Contains("[video input] too full or near too full")
                    || e.Data.Contains("Last message repeated"))
                {
                    return;
                }
            }

            if (this.logMaxLines > 0)
            {
                this.logMaxLines--;
                this.Logger?.Error(e.Data);
            }
            else if (this.logMaxLines == 0)
            {
                this.logMaxLines--;
                this.Logger?.Error("Maximal FFMPEG errors delivered. Other errors will be available in text log file, if debug mode enabled.");
            }
        }

        public bool Stop()
        {
            // Only the task subscription is removed; the wrapper subscription from Build stays
            // attached.
            this.ft.LogReceived -= this.videoConv_LogReceived;
            this.ft.VFClose();

            return true;
        }

        /// <summary>
        /// Pause and Resume only log; both report success so callers do not treat them as errors.
        /// </summary>
        public bool Pause()
        {
            this.Logger?.Error("Pause / resume is not supported by FFMPEG.exe output.");
            
            return true;
        }

        public bool Resume()
        {
            this.Logger?.Error("Pause / resume is not supported by FFMPEG.exe output.");

            return true;
        }

        /// <summary>
        /// Returns true if either sink initialized. A video success with an audio failure still
        /// returns true, and an RGB2YUV failure is only logged.
        /// </summary>
        public bool Init(IFilterGraph2 filterGraph)
        {
            bool retval = false;

            // video sink filter
            if (this.VideoAvailable)
            {
                this.vfFFMPEGEXEvideoSink = new DSBaseFilter(Logger);
                if (this.vfFFMPEGEXEvideoSink.InitCLSID(filterGraph, DSFilterInitInfoConsts.VFNetworkStreamerVideoSink))
                {
                    retval = true;
                }
                else
                {
                    Logger?.Error("Unable to init video network sink filter.");
                }

                this.rgb2YUV = new DSBaseFilter(Logger);
                if (!this.rgb2YUV.InitCLSID(filterGraph, DSFilterInitInfoConsts.VFRGB2YUV))
                {
                    this.Logger?.Error("Unable to init RGB2YUV filter.");
                }
            }

            // audio sink filter
            if (this.AudioAvailable)
            {
                this.vfFFMPEGEXEaudioSink = new DSBaseFilter(Logger);

                if (this.vfFFMPEGEXEaudioSink.InitCLSID(filterGraph, DSFilterInitInfoConsts.VFNetworkStreamerAudioSink))
                {
                    retval = true;
                }
                else
                {
                    this.Logger?.Error("Unable to init audio network sink filter.");
                }
            }

            return retval;
        }

        /// <summary>
        /// Drops the wrapper and task references without stopping them. Each filter is cleared with
        /// dllCache, disposed and nulled, so a repeated call skips it.
        /// </summary>
        public void Clear(List<IntPtr> dllCache)
        {
            this.videoConv = null;
            this.ft = null;

            if (this.vfFFMPEGEXEvideoSink != null)
            {
                this.vfFFMPEGEXEvideoSink.Clear(dllCache);
                this.vfFFMPEGEXEvideoSink.Dispose();
                this.vfFFMPEGEXEvideoSink = null;
            }

            if (this.vfFFMPEGEXEaudioSink != null)
            {
                this.vfFFMPEGEXEaudioSink.Clear(dllCache);
                this.vfFFMPEGEXEaudioSink.Dispose();
                this.vfFFMPEGEXEaudioSink = null;
            }

            if (this.rgb2YUV != null)
            {
                this.rgb2YUV.Clear(dllCache);
                this.rgb2YUV.Dispose();
                this.rgb2YUV = null;
            }
        }

        /// <summary>
        /// Chain: upstream pin to RGB2YUV, then RGB2YUV to the video sink. Returns -1 for a missing
        /// graph or sink, otherwise an HRESULT where 0 means connected.
        /// </summary>
        public int ConnectVideoIn(IFilterGraph2 graphBuilder, IPin outputPin)
        {
            if (graphBuilder == null)
            {
                return -1;
            }

            if (this.vfFFMPEGEXEvideoSink == null)
            {
                return -1;
            }

            if (this.vfFFMPEGEXEvideoSink.Filter == null)
            {
                return -1;
            }

            // Starts as E_FAIL, so a thrown exception still returns a failure code.
            var result = -2147467259;
            try
            {
                result = this.rgb2YUV.ConnectIn(graphBuilder, outputPin, false, false);

                if (result == 0)
                {
                    // The sink is connected only if the converter link succeeded; otherwise that
                    // earlier failure code is returned.
                    result = this.vfFFMPEGEXEvideoSink.ConnectIn(graphBuilder, this.rgb2YUV, false, null);
                }

                if (result != 0)
                {
                    Helpers.DSHelper.CheckHR(Logger, result, "ConnectVideoIn");
                }
            }
            catch (Exception ex)
            {
                this.Logger?.Error(ex.Message, ex);
            }

            return result;
        }

        public int ConnectAudioIn(IFilterGraph2 graphBuilder, IPin outputPin)
        {
            if (graphBuilder == null)
            {
                return -1;
            }

            if (this.vfFFMPEGEXEaudioSink == null)
            {
                return -1;
            }

            if (this.vfFFMPEGEXEaudioSink.Filter == null)
            {
                return -1;
            }

            var result = -2147467259;

            try
            {
                // If the sink has no free input pin, nothing is connected and the result stays
                // E_FAIL.
                var pinVaudioSink = FilterHelper.GetFreePin(this.vfFFMPEGEXEaudioSink.Filter, PinDirection.Input);

                if (pinVaudioSink != null)
                {
                    result = graphBuilder.Connect(outputPin, pinVaudioSink);

                    // Releases the pin's COM reference once Connect has returned, whether or not
                    // the connection succeeded.
                    Marshal.ReleaseComObject(pinVaudioSink);
                }

                if (result != 0)
                {
                    Helpers.DSHelper.CheckHR(Logger, result, "ConnectAudioIn");
                }
            }
            catch (Exception ex)
            {
                this.Logger?.Error("DSFFMPEGEXEOutput.ConnectAudioIn", ex);
            }

            return result;
        }

        /// <summary>
        /// Errors from Clear are logged rather than thrown. When Clear throws, disposed stays false
        /// and a later Dispose retries. Clear receives null for the DLL cache.
        /// </summary>
        private void Dispose(bool disposing)
        {
            try
            {
                if (!this.disposed)
                {
                    this.Clear(null);
                    this.disposed = true;
                }
            }
            catch (Exception ex)
            {
                this.Logger?.Error("DSFFMPEGEXEOutput.Dispose", ex);
            }
        }

        /// <summary>
        /// Public entry point for disposal; it only forwards to the guarded overload.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }
    }
}
