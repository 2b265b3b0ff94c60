/*
 * Turns the capture core's Serilog output into error events, a log dialog and Sentry reports, and
 * adds the SBE timeshift and separate-capture bridge filters to the DirectShow graph.
 * LoggerConfigure rebuilds the logger each time it is called. When error events are requested, it
 * also feeds log events to a SerilogObservableWorker whose OnErrorX reaches _loggerSink_OnErrorX.
 * InvokeErrorHandler delivers an ErrorsEventArgs to the user's handler or to a shared LogDialog,
 * and passes Error-level messages on to Sentry. AddSBEVideo must run before AddSBEAudio, because
 * AddSBEAudio uses the encoder that AddSBEVideo creates.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Sentry;
using VisioForge.MediaFramework;
using VisioForge.MediaFramework.Interfaces;
using VisioForge.MediaFramework.Classes;
using DirectShowLib;
using Serilog;
using Serilog.Core.Pipeline;
using Serilog.Events;
using Serilog.Formatting.Display;
using Serilog.Sinks.Observable;
using VisioForge.Shared.SerilogAdds;
using VisioForge.Types;
using VisioForge.Controls.UI.Dialogs;

namespace VisioForge.Controls.VideoCapture
{
    /// <summary>
    /// Provides Video Capture component.
    /// </summary>
    public partial class VideoCaptureCore : IVideoCaptureCore, IDisposable
    {
        /// <summary>
        /// Runs for each event the worker reports. The template drops the timestamp and level,
        /// leaving the rendered message and any exception on a new line, formatted with the
        /// invariant culture. The level is carried separately through SerilogConverters.To.
        /// </summary>
        private void _loggerSink_OnErrorX(object sender, LogEvent e)
        {
            if (!this.suppressErrorEvents)
            {
                string message;

                // 1024 is only the starting capacity; the builder grows for longer messages.
                using (var stringWriter = new StringWriter(new StringBuilder(1024)))
                {
                    var formatter = new MessageTemplateTextFormatter("{Message}{NewLine}{Exception}",
                        CultureInfo.InvariantCulture);

                    formatter.Format(e, stringWriter);

                    message = stringWriter.ToString();
                }

                ErrorsEventArgs ex = new ErrorsEventArgs(SerilogConverters.To(e.Level),
                    message);

                OnErrorCall(this, ex);
            }
        }

        private void LoggerClose()
        {
            // The exchange is atomic, so other code reading logger gets Logger.None rather than a
            // disposed logger. Only the swapped-out value is disposed, and only if it is
            // IDisposable.
            if (Interlocked.Exchange(ref this.logger, Serilog.Core.Logger.None) is IDisposable disposable)
            {
                disposable.Dispose();
            }
        }

        private void LoggerConfigure(bool errorEvent)
        {
            // Any failure below leaves logger as SilentLogger, so logging goes quiet rather
            // than throwing.
            try
            {
                // Disposing the old Serilog logger disposes its sinks, which flushes any buffered
                // file output before the new logger is created.
                LoggerClose();

                // This fixed 100 ms pause happens on every call, whether or not a logger was open.
                System.Threading.Thread.Sleep(100);

                if (errorEvent)
                {
                    // The worker is reused across calls and subscribed only once, so repeated
                    // calls with errorEvent true add no duplicate handlers.
                    if (this.logWorker == null)
                    {
                        this.logWorker = new SerilogObservableWorker();
                        this.logWorker.OnErrorX += this._loggerSink_OnErrorX;
                    }
                }
                else if (this.logWorker != null)
                {
                    // The handler is detached before the reference is dropped, so the old worker
                    // no longer reaches _loggerSink_OnErrorX.
                    this.logWorker.OnErrorX -= this._loggerSink_OnErrorX;
                    this.logWorker = null;
                }

                // add file debug
                LoggerConfiguration loggerConfiguration;

                if (this.Debug_Mode)
                {
                    // With an empty Debug_Dir the name stays relative to the current directory.
                    // With Debug_Dir "logs" it becomes "logs\video_capture_log.txt".
                    string debugFileName = "video_capture_log.txt";

                    if (!string.IsNullOrEmpty(this.Debug_Dir))
                    {
                        debugFileName = System.IO.Path.Combine(this.Debug_Dir, debugFileName);
                    }

                    // The file is capped at 1,048,576 bytes. Since rollOnFileSizeLimit is false
                    // and the interval is infinite, Serilog stops writing at the cap instead of
                    // opening a new file. Buffered writes are flushed every 5 seconds.
                    loggerConfiguration = new LoggerConfiguration()
                    .MinimumLevel.Debug()
                    .Enrich.FromLogContext()
                    .WriteTo
                    .File(debugFileName,
                        outputTemplate: "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level}] {Message}{NewLine}{Exception}",
                        fileSizeLimitBytes: 1048576,
                        buffered: true,
                        shared: false,
                        flushToDiskInterval: TimeSpan.FromSeconds(5),
                        rollingInterval: RollingInterval.Infinite,
                        rollOnFileSizeLimit: false,
                        retainedFileCountLimit: 3)
                    .WriteTo
                    .Debug();
                }
                else
                {
                    // Outside debug mode, only Error and Fatal events are written, and only to the
                    // debugger output.
                    loggerConfiguration = new LoggerConfiguration()
                    .MinimumLevel.Error()
                    .WriteTo
                    .Debug();
                }

                if (errorEvent)
                {
                    // The observer sink accepts Verbose, but the logger's minimum level still
                    // filters first. The worker therefore sees Debug and above in debug mode, and
                    // only Error and above otherwise.
                    loggerConfiguration = loggerConfiguration
                    .WriteTo
                    .Observers(events => events.Subscribe((IObserver<LogEvent>)this.logWorker), LogEventLevel.Verbose);
                }

                this.logger = loggerConfiguration.CreateLogger();
                // The static staticLogger takes the latest logger, so the instance configured last
                // wins.
                VideoCaptureCore.staticLogger = this.logger;

                // add Sentry
                if (this.sentryEnabled && !sentryInitialized)
                {
                    // The flag makes Sentry initialize once. Later reconfigures skip this even if
                    // Sentry settings changed.
                    SentrySdk.Init(ConfigureSentry);
                    sentryInitialized = true;
                }
            }
            catch (Exception)
            {
            }
        }

        private void InvokeErrorHandler(object sender, ErrorsEventArgs args)
        {
            // A message naming either native library shows a fixed dialog and returns, so the user
            // handler, the log dialog and Sentry all skip it. The 64-bit name is matched only
            // while a debugger is attached; the 32-bit name is always matched.
            if (System.Diagnostics.Debugger.IsAttached && args.Message.Contains("VisioForge_MFP64.dll"))
            {
                MessageBox.Show("VisioForge_MFP64.dll not found. Try to reinstall NuGet package or VisioForge standalone SDK.");
                return;
            }

            if (args.Message.Contains("VisioForge_MFP.dll"))
            {
                MessageBox.Show("VisioForge_MFP.dll not found. Try to reinstall NuGet package or VisioForge standalone SDK.");
                return;
            }

            // A user handler takes precedence. The dialog is used only when there is no handler,
            // dialogs are not disabled and the code is not running in a designer. Sentry reporting
            // below happens in either case.
            if (this.errorEventHandler != null)
            {
                this.errorEventHandler.Invoke(this, args);
            }
            else if (!Debug_DisableMessageDialogs && !VisioForge.Shared.UIUtils.IsInDesignMode())
            {
                // One dialog is created lazily and reused; it is owned by parentControl only once
                // that control has a handle.
                if (this.logDialog == null)
                {
                    this.logDialog = new LogDialog();

                    if (this.parentControl != null && this.parentControl.IsHandleCreated)
                    {
                        this.logDialog.Show(this.parentControl);
                    }
                    else
                    {
                        this.logDialog.Show();
                    }
                }

                // Every later message goes to the same dialog instance.
                this.logDialog.AddToLog(args);
            }

            if (this.sentryEnabled)
            {
                InvokeSentryError(args);
            }
        }

        private void InvokeSentryError(VisioForge.Types.ErrorsEventArgs args)
        {
            // Only Error-level messages are reported, licence-notice messages are excluded, and
            // nothing is sent until LoggerConfigure has initialized Sentry.
            if (args.Level != VisioForge.Types.DebugLevel.Error)
            {
                return;
            }

            if (args.Message.Contains("To use FULL SDK"))
            {
                return;
            }

            if (!sentryInitialized)
            {
                return;
            }

            // Failures while building or sending the event are swallowed, so reporting can never
            // throw back into the error path.
            try
            {
                var message = new SentryEvent
                {
                    Message = args.Message
                };
                message.SetTag("version", args.AssemblyVersion);
                message.SetExtra("callsite", args.CallSite);
                // Only the short time string is sent, so the date is lost and the format follows
                // the current culture.
                message.SetTag("datetime", args.Timestamp.ToShortTimeString());
                message.SetExtra("stacktrace", args.StackTrace);
                // The value is "True" when the MFP is not x86 and "False" otherwise.
                message.SetExtra("x64", (!VisioForge.Shared.MFP.MFP.X86).ToString(CultureInfo.InvariantCulture));

                SentrySdk.CaptureEvent(message);
            }
            catch
            {
            }
        }

        /// <summary>
        /// This relies on sbeEncoder created by AddSBEVideo, so it must run after it; with audio
        /// recording on, Build runs here, after the audio pin is connected.
        /// </summary>
        private void AddSBEAudio(IPin audioOutputPin)
        {
            TrackFeature("AddAudio", "SBE");

            this.sbeEncoder.ConnectAudioIn(this.usWafm8EBE, audioOutputPin);
            this.sbeEncoder.Build(this.usWafm8EBE);
        }

        private void AddSBEVideo(IPin videoPin)
        {
            TrackFeature("AddVideo", "SBE");

            // UseSBE2 is always set. RecordAudio tells the encoder whether an audio input will
            // follow.
            this.sbeEncoder = new VisioForge.MediaFramework.Classes.DSSBEEncoder(this.logger)
            {
                Settings = this.Timeshift_Settings,
                RecordAudio = this.Audio_RecordAudio,
                UseSBE2 = true
            };

            // If AddToGraph fails, interface setup and the video connection are skipped, but Build
            // still runs below or in AddSBEAudio.
            if (this.sbeEncoder.AddToGraph(this.usWafm8EBE))
            {
                this.sbeEncoder.InitIntf();

                // A non-zero result from ConnectVideoIn is only logged; the graph build goes on.
                if (this.sbeEncoder.ConnectVideoIn(this.usWafm8EBE, videoPin) != 0)
                {
                    this.logger?.Error("Unable to connect SBE encoder.");
                }
            }

            // Without audio recording, Build happens here; with it, Build waits until AddSBEAudio
            // connects the audio pin.
            if (!this.Audio_RecordAudio)
            {
                this.sbeEncoder.Build(this.usWafm8EBE);
            }
        }

        private bool IsVideoCaptureMode()
        {
            // These six modes have a video stream to bridge. Any other mode returns false.
            return Mode == VFVideoCaptureMode.VideoCapture ||
                   Mode == VFVideoCaptureMode.ScreenCapture ||
                   Mode == VFVideoCaptureMode.DecklinkSourceCapture ||
                   Mode == VFVideoCaptureMode.IPCapture ||
                   Mode == VFVideoCaptureMode.NDICapture ||
                   Mode == VFVideoCaptureMode.CustomCapture;
        }

        private void SeparateCaptureAddBridgeSourcePart()
        {
            TrackFeature("SeparateCapture.AddBridgeSourcePart", "SeparateCapture");

            // GMF mode uses a GMFBridgeController with a single sink filter and returns.
            // Otherwise, separate VF bridge sink filters are added per stream.
            if (SeparateCapture_GMFMode)
            {
                try
                {
                    if (VisioForge.Shared.CustomRedist.Enabled)
                    {
                        // With the custom redist, the controller is loaded from a library file.
                        // The returned handle is collected in gmfBridgeLibraryHandles.
                        this.bridgeController = GMFBridgeControllerHelper.LoadFromFile(this.logger, out var intPtr);

                        // Only a non-zero handle from loading the library is kept in gmfBridgeLibraryHandles.
                        if (intPtr != IntPtr.Zero)
                        {
                            gmfBridgeLibraryHandles.Add(intPtr);
                        }
                    }
                    else
                    {
                        this.bridgeController = new GMFBridgeController();
                    }

                    if (IsVideoCaptureMode())
                    {
                        // Streams are added in this order: the call with true when the mode has
                        // video, then the call with false when audio is recorded or previewed.
                        if (this.bridgeController.AddStream(true, eFormatType.eAny, true) != 0)
                        {
                            this.logger?.Error("Unable to create separate capture audio stream");
                        }
                    }

                    if (Audio_RecordAudio || Mode == VFVideoCaptureMode.AudioPreview)
                    {
                        if (this.bridgeController.AddStream(false, eFormatType.eAny, true) != 0)
                        {
                            this.logger?.Error("Unable to create separate capture video stream");
                        }
                    }

                    this.gmfBridgeSink = new DSBaseFilter(this.logger);

                    // The sink filter created by the controller is written straight into
                    // gmfBridgeSink.Filter through the out parameter.
                    if (this.bridgeController.InsertSinkFilter(this.filterGraph, out this.gmfBridgeSink.Filter) != 0)
                    {
                        this.logger?.Error("Unable to insert separate capture bridge sink");
                    }
                }
                catch (Exception ex)
                {
                    // On any exception the error and its message are logged. The method still
                    // returns without trying the non-GMF path.
                    this.logger?.Error<Exception>(Resources.Resources.Unexpected_error_while_adding_GMF_bridge + ". " + ex.Message, ex);
                }

                return;
            }

            try
            {
                if (IsVideoCaptureMode())
                {
                    this.bridgeVideoSink = new DSBaseFilter(this.logger);

                    // If InitCLSID fails, the error is logged but bridgeVideoSink keeps the
                    // uninitialized wrapper.
                    if (!this.bridgeVideoSink.InitCLSID(this.filterGraph, DSFilterInitInfoConsts.VFBridgeVideoSink))
                    {
                        this.logger?.Error("Unable to create separate capture video sink");
                    }
                    else
                    {
                        // set_instance is called only when the filter implements IVFVirtualCamera;
                        // otherwise this step is skipped without logging.
                        var videoSink = this.bridgeVideoSink.Filter as IVFVirtualCamera;
                        if (videoSink != null)
                        {
                            videoSink.set_instance(this.decimalSeparator);
                        }
                    }
                }

                if (Audio_RecordAudio || Mode == VFVideoCaptureMode.AudioPreview)
                {
                    this.bridgeAudioSink = new DSBaseFilter(this.logger);

                    if (!this.bridgeAudioSink.InitCLSID(this.filterGraph, DSFilterInitInfoConsts.VFBridgeAudioSink))
                    {
                        this.logger?.Error("Unable to create separate capture audio sink");
                    }
                    else
                    {
                        var audioSink = this.bridgeAudioSink.Filter as IVFVirtualCamera;
                        if (audioSink != null)
                        {
                            audioSink.set_instance(this.decimalSeparator);
                        }
                    }
                }
            }
            catch
            {
                // This catch logs only the resource message; the exception's own details are not
                // recorded.
                this.logger?.Error(Resources.Resources.Unexpected_error_while_adding_GMF_bridge);
            }
        }
    }
}
