/*
 * Sets up a media player core, routes its diagnostics and forwards public events to private
 * delegate fields. Each change to the debug-directory, debug-mode or telemetry setting rebuilds a
 * Serilog logger. That logger feeds an observable sink whose events are rendered to text and
 * dispatched through OnErrorCall. OnErrorCall marshals each error onto a UI thread when a control
 * with a handle exists, then InvokeErrorHandler picks a subscriber, a lazily created log dialog,
 * or nothing. When telemetry is on and Sentry was initialised, it also forwards the error to
 * Sentry.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using System.Xml.Serialization;
using Sentry;
using VisioForge.MediaFramework.Classes;
using VisioForge.Shared;
using VisioForge.Shared.Helpers;
using VisioForge.Shared.MFP;
using Serilog;
using Serilog.Core;
using Serilog.Events;
using Serilog.Formatting.Display;
using Serilog.Sinks.Observable;
using VisioForge.Shared.SerilogAdds;
using VisioForge.Types;
using VisioForge.Controls.UI.Dialogs;

namespace VisioForge.Controls.MediaPlayer
{
    public partial class MediaPlayerCore : IDisposable, IMediaPlayerCore
    {
        #region Events / Delegates


        /// <summary>
        /// The public event only adds and removes handlers on a private delegate field, so raising
        /// it happens elsewhere through that field.
        /// </summary>
        public event EventHandler<NewFilePlaybackEventArgs> OnNewFilePlaybackStarted
        {
            add => newFilePlaybackStartedEvent += value;
            remove => newFilePlaybackStartedEvent -= value;
        }

        public event EventHandler<MIDIInfoEventArgs> OnMIDIFileInfo
        {
            add => midiFileInfoEvent += value;
            remove => midiFileInfoEvent -= value;
        }

        /// <summary>
        /// Returns the cached height field rather than querying the renderer; it stays whatever was
        /// last stored there.
        /// </summary>
        public int Video_Height => currentVideoHeight;

        public int Video_Width => currentVideoWidth;

        public double Video_FrameRate => currentVideoFrameRate;

        /// <summary>
        /// XmlIgnore keeps XML serialization of the player from trying to write out the renderer
        /// object.
        /// </summary>
        [XmlIgnore]
        public DSVideoRendererBase MainScreen => mainVideoRenderer;

        public event EventHandler<MotionDetectionExEventArgs> OnMotionDetectionEx
        {
            add => motionDetectionExEvent += value;
            remove => motionDetectionExEvent -= value;
        }

        public event EventHandler<BarcodeEventArgs> OnBarcodeDetected
        {
            add => barcodeDetectedEvent += value;
            remove => barcodeDetectedEvent -= value;
        }

        #endregion

        /// <summary>
        /// Binds to a host control and attaches the main handlers after Init, so the handlers see
        /// an initialised core.
        /// </summary>
        public MediaPlayerCore(System.Windows.Forms.Control hostControl)
        {
            LGpTAhTo2r = hostControl;

            Init();

            AddMainHandlers();
        }

        /// <summary>
        /// Hostless construction runs Init but attaches no handlers, and errors are later
        /// marshalled through playerEventWorker or raised on the calling thread.
        /// </summary>
        public MediaPlayerCore()
        {
            LGpTAhTo2r = null;

            Init();
        }

        public MediaPlayerCore GetCore()
        {
            return this;
        }

        /// <summary>
        /// Detaches handlers from the old host before swapping it, then attaches only the video
        /// handlers to the new one.
        /// </summary>
        public void UpdateHost(System.Windows.Forms.Control hostControl)
        {
            RemoveHandlers();

            LGpTAhTo2r = hostControl;

            AddVideoHandlers();
        }

        [Localizable(false)]
        public string Debug_Dir
        {
            get => debugFolder;
            set
            {
                // An unchanged value returns early, so assigning the same folder does not tear
                // down and rebuild the logger.
                if (debugFolder == value)
                {
                    return;
                }

                debugFolder = value;

                // Rebuilding is needed because the file path is fixed when the file sink is
                // created.
                LoggerConfigure();
            }
        }

        public bool Debug_Mode
        {
            get => debugModeEnabled;
            set
            {
                if (debugModeEnabled == value)
                {
                    return;
                }

                debugModeEnabled = value;

                // Switching the mode changes the minimum level and whether a file sink exists, so
                // the logger must be recreated.
                LoggerConfigure();
            }
        }

        public bool Debug_DisableMessageDialogs
        {
            get => messageDialogsDisabled;
            // Read in InvokeErrorHandler to suppress the fallback log dialog when no error
            // subscriber is attached.
            set => messageDialogsDisabled = value;
        }

        public bool Debug_Telemetry
        {
            get => telemetryEnabled;
            set
            {
                if (telemetryEnabled == value)
                {
                    return;
                }

                telemetryEnabled = value;

                // Reconfiguring lets Sentry be initialised once telemetry is turned on, if a
                // debugger is attached.
                LoggerConfigure();
            }
        }

        /// <summary>
        /// Errors are routed to one of three places: the host control's UI thread, the playerEventWorker
        /// control's UI thread, or the current thread. Every failure is swallowed, so error
        /// reporting never throws back into the caller.
        /// </summary>
        private void OnErrorCall(object sender, ErrorsEventArgs errorsEventArgs)
        {
            // Set before any dispatch, so the flag is recorded even if every delivery path below
            // fails.
            ErrorHappen = true;

            try
            {
                if (LGpTAhTo2r != null)
                {
                    if (LGpTAhTo2r.IsHandleCreated)
                    {
                        // Control.Invoke blocks until the handler has run on the host's UI thread.
                        LGpTAhTo2r.Invoke(new Action<ErrorsEventArgs>(VFErrorProviderOnOnErrorInvoker),
                            new object[] {errorsEventArgs});
                        return;
                    }

                    // A host without a window handle cannot marshal, so the handler runs on the
                    // current thread.
                    InvokeErrorHandler(this, errorsEventArgs);
                    return;
                }

                // This is reached only with no host. If
                // Invoke fails, the handler still runs on the current thread.
                try
                {
                    if (playerEventWorker != null && playerEventWorker.IsHandleCreated)
                    {
                        playerEventWorker.Invoke(new Action<ErrorsEventArgs>(VFErrorProviderOnOnErrorInvoker),
                            new object[] {errorsEventArgs});
                    }
                    else
                    {
                        InvokeErrorHandler(this, errorsEventArgs);
                    }
                }
                catch
                {
                    /* safe catch */
                    InvokeErrorHandler(this, errorsEventArgs);
                }
            }
            catch
            {
                /* safe catch */
            }
        }

        private void VFErrorProviderOnOnErrorInvoker(ErrorsEventArgs errorsEventArgs)
        {
            InvokeErrorHandler(this, errorsEventArgs);
        }

        private void _loggerSink_OnErrorX(object sender, LogEvent e)
        {
            // Renders with a fixed en-US culture so numbers and dates in messages do not depend on
            // the machine's locale.
            var templateFormatter = new MessageTemplateTextFormatter(LoggerEventTemplate,
                new CultureInfo("en-US", false));

            var renderSpace = new StringWriter(new StringBuilder(1024));
            templateFormatter.Format(e, renderSpace);

            string msg = renderSpace.ToString();
            renderSpace.Dispose();

            // The Serilog level is converted to the player's own DebugLevel, which
            // InvokeSentryError later checks for Error.
            var args = new ErrorsEventArgs(SerilogConverters.To(e.Level), msg);

            OnErrorCall(this, args);
        }

        private void LoggerClose()
        {
            try
            {
                if (Logger == null)
                {
                    return;
                }

                // Swapping in the silent logger atomically means concurrent callers never reach
                // the disposed instance; disposing the old one flushes the buffered file sink.
                if (Interlocked.Exchange(ref Logger, SilentLogger.Instance) is IDisposable disposable)
                {
                    disposable.Dispose();
                }

                Logger = null;
            }
            catch (Exception)
            {
                // ignored
            }
        }

        private void LoggerConfigure()
        {
            try
            {
                LoggerClose();

                // The observer is created and subscribed once and reused by every rebuilt logger,
                // so OnErrorX never gets a duplicate handler.
                if (loggerObserver == null)
                {
                    loggerObserver = new SerilogObservableWorker();
                    loggerObserver.OnErrorX += _loggerSink_OnErrorX;
                }

                if (Debug_Mode)
                {
                    // With no Debug_Dir the relative name resolves against the process's current
                    // directory.
                    string fileName = "media_player_log.txt";

                    if (!string.IsNullOrEmpty(Debug_Dir))
                    {
                        fileName = Path.Combine(Debug_Dir, fileName);
                    }

                    // The file sink rolls at 1048576 bytes (1 MiB), flushes its buffer every 5
                    // seconds and keeps at most 3 files; its Verbose bound is still limited by the
                    // Debug minimum.
                    Logger = new LoggerConfiguration().MinimumLevel.Debug()
                        .Enrich.FromLogContext()
                        .WriteTo.Observers(events => events.Subscribe(loggerObserver))
                        .WriteTo.File(fileName, LogEventLevel.Verbose, LoggerFileTemplate,
                            fileSizeLimitBytes: 1048576, buffered: true, flushToDiskInterval: TimeSpan.FromSeconds(5),
                            retainedFileCountLimit: 3)
                        .WriteTo.Debug(outputTemplate: "[{Timestamp:HH:mm:ss} {Level:u3}] {Message:lj}{NewLine}{Exception}")
                        .CreateLogger();
                }
                else
                {
                    // Outside debug mode only Error and Fatal events are logged, and nothing is
                    // written to disk.
                    Logger = new LoggerConfiguration().MinimumLevel.Error()
                        .WriteTo.Observers(events => events.Subscribe(loggerObserver))
                        .WriteTo.Debug(outputTemplate: "[{Timestamp:HH:mm:ss} {Level:u3}] {Message:lj}{NewLine}{Exception}")
                        .CreateLogger();
                }

                gJOmlUXu2O = Logger;

                // Sentry is initialised at most once per instance and only under an attached
                // debugger; later reconfigurations skip it.
                if (telemetryEnabled && !sentryInitialized && Debugger.IsAttached)
                {
                    SentrySdk.Init(ConfigureSentry);
                    sentryInitialized = true;
                }
            }
            catch
            {
                // Reports directly through InvokeErrorHandler rather than OnErrorCall, so no
                // thread marshalling is attempted for this failure.
                InvokeErrorHandler(this, new ErrorsEventArgs(DebugLevel.Error, DateTime.Now,
                    "Unable to init Serilog. Error reporting disabled.", "NLogConfigure", string.Empty, string.Empty));
            }
        }

        private void InvokeErrorHandler(object sender, ErrorsEventArgs args)
        {
            // The two checks cannot both match, because "VisioForge_MFP.dll" is not a substring of
            // "VisioForge_MFP64.dll". A match shows a message box and returns, skipping
            // subscribers and telemetry.
            if (Debugger.IsAttached)
            {
                // dev exception breaking

                if (args.Message.Contains(@"VisioForge_MFP64.dll"))
                {
                    MessageBoxHelper.Show(LGpTAhTo2r,
                        "VisioForge_MFP64.dll not found. Try to reinstall NuGet package or VisioForge standalone SDK.");
                    return;
                }

                if (args.Message.Contains("VisioForge_MFP.dll"))
                {
                    MessageBoxHelper.Show(LGpTAhTo2r,
                        "VisioForge_MFP.dll not found. Try to reinstall NuGet package or VisioForge standalone SDK.");
                    return;
                }
            }

            // A subscriber takes precedence; the built-in dialog is used only when nobody handles
            // errorOccurredEvent.
            if (errorOccurredEvent != null)
            {
                errorOccurredEvent(this, args);
            }
            else if (!Debug_DisableMessageDialogs && !UIUtils.IsInDesignMode())
            {
                // The dialog is created once and reused, and is owned by the host window when the
                // host has a handle.
                if (debugLogDialog == null)
                {
                    debugLogDialog = new LogDialog();

                    if (LGpTAhTo2r != null && LGpTAhTo2r.IsHandleCreated)
                    {
                        debugLogDialog.Show(LGpTAhTo2r);
                    }
                    else
                    {
                        debugLogDialog.Show();
                    }
                }

                debugLogDialog.AddToLog(args);
            }

            // Telemetry is attempted after local handling, so a subscriber or dialog always sees
            // the error first.
            if (!telemetryEnabled)
            {
                return;
            }

            InvokeSentryError(args);
        }

        private void InvokeSentryError(ErrorsEventArgs args)
        {
            // Only Error-level events go out; messages containing "To use FULL SDK" are also
            // excluded.
            if (args.Level != DebugLevel.Error)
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

            try
            {
                var eventX = new SentryEvent();

                eventX.Message = SRDebug.GetSysMessageWithSentryFilter(args.ToString());
                eventX.SetTag("version", args.AssemblyVersion);
                eventX.SetTag("callsite", args.CallSite);
                eventX.SetTag("datetime", args.Timestamp.ToShortTimeString());
                eventX.SetTag("stacktrace", args.StackTrace);
                // MFP.X86 is negated, so a 64-bit process reports "True", formatted with the
                // invariant culture.
                eventX.SetTag("x64", (!MFP.X86).ToString(CultureInfo.InvariantCulture));

                SentrySdk.CaptureEvent(eventX);
            }
            catch
            {
                //safe catch
            }
        }
    }
}
