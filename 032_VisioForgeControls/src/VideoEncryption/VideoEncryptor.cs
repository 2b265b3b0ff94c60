/*
 * Encrypts one or more media files into a single output file by building a DirectShow graph of
 * source filter, encryptor muxer and file writer, then running it. StartEncryption builds and
 * starts the graph; it then either blocks until the graph stops and tears it down itself, or
 * returns at once and leaves teardown to the completion notification from the VFEventWorker. Graph
 * events reach the event worker as window messages on its handle. A thread-pool timer posts
 * progress ticks to the worker's thread, where the encryptor's seek position becomes a percentage.
 * FreeGraph is the one teardown path, used by completion, blocking mode and Dispose, and
 * _waitForCompletion with _stopRequested decides which caller actually frees.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Threading;
using System.Windows.Forms;
using DirectShowLib;
using NLog;
using VisioForge.MediaFramework;
using VisioForge.MediaFramework.Classes;
using VisioForge.MediaFramework.Interfaces;
using VisioForge.MediaFramework.MediaInfo;
using VisioForge.Types;
using VisioForge.Tools.MediaInfo;


namespace VideoEncryption
{
    /// <summary>
    /// Holds one graph at a time; the fields below are filled by StartEncryption and cleared by
    /// FreeGraph.
    /// </summary>
    internal class VideoEncryptor : IDisposable
    {
        private IFilterGraph2 _filterGraph = null;
        private ICaptureGraphBuilder2 _captureGraphBuilder = null;

        private DSBaseFilter _encryptorFilter = null;
        private DSFileWriter _fileWriter = null;
        /// <summary>
        /// Taken from the graph object itself, so FreeGraph only nulls it instead of releasing it.
        /// </summary>
        private IMediaControl _mediaControl;
        /// <summary>
        /// Taken from the encryptor filter, so progress follows how far the muxer has written, not
        /// the source position.
        /// </summary>
        private IMediaSeeking _mediaSeeking = null;

        /// <summary>
        /// Overwritten for each source file; FreeGraph releases the reference held at that point.
        /// </summary>
        private IBaseFilter _sourceFilter;

        private VFEventWorker _eventWorker;
        private System.Threading.Timer _progressTimer;
        /// <summary>
        /// In blocking mode FreeGraph(false) only raises _stopRequested, which the polling loop in
        /// StartEncryption sees before it frees the graph itself.
        /// </summary>
        private bool _waitForCompletion, _stopRequested;

        private bool _disposed;

        private static readonly Logger Logger;

        public event EventHandler<ProgressEventArgs> Progress;

        public event EventHandler<EventArgs> OnComplete;

        private void FreeGraph(bool force)
        {
            // Non-forced calls in blocking mode defer teardown to StartEncryption, so the graph is
            // not released while its loop still polls _mediaControl.
            if (_waitForCompletion && !force)
            {
                _stopRequested = true;
                return;
            }

            // Stopping first keeps the graph from streaming while its filters are removed and
            // released.
            if (_mediaControl != null)
            {
                StopControl(_mediaControl);
            }

            // Each step has its own try, so one failing step is logged and the remaining teardown
            // still runs.
            try
            {
                if (_progressTimer != null)
                {
                    DisposeTimer(_progressTimer);
                    _progressTimer = null;
                }
            }
            catch (Exception e1)
            {
                Logger?.Error(GetExceptionMessage(e1));
            }

            try
            {
                if (_eventWorker != null)
                {
                    // Clear is called before the worker is disposed.
                    _eventWorker.Clear();
                    ((Component)_eventWorker).Dispose();
                }
            }
            catch (Exception e1)
            {
                Logger?.Error(e1.Message);
            }

            try
            {
                // The writer and encryptor are removed from the graph by name before the blanket
                // removal below.
                if (_filterGraph != null)
                {
                    RemoveFilter(_filterGraph, _fileWriter.Filter);
                    RemoveFilter(_filterGraph, _encryptorFilter.Filter);
                }
            }
            catch (Exception e1)
            {
                Logger?.Error(e1.Message);
            }

            try
            {
                if (_filterGraph != null)
                    RemoveAllFilters(_filterGraph);
            }
            catch (Exception e1)
            {
                Logger?.Error(e1.Message);
            }

            try
            {
                // The filter wrappers are disposed only after the graph no longer holds them.
                if (_encryptorFilter != null)
                {
                    ClearFilter(_encryptorFilter);
                    DisposeFilter(_encryptorFilter);
                    _encryptorFilter = null;
                }
            }
            catch (Exception e1)
            {
                Logger?.Error(GetExceptionMessage(e1));
            }

            try
            {
                if (_fileWriter != null)
                {
                    _fileWriter.Clear();
                    _fileWriter.Dispose();
                    _fileWriter = null;
                }
            }
            catch (Exception e1)
            {
                Logger?.Error(GetExceptionMessage(e1));
            }

            try
            {
                if (_sourceFilter != null)
                {
                    ReleaseCom(_sourceFilter);
                    _sourceFilter = null;
                }
            }
            catch (Exception e1)
            {
                Logger?.Error(e1.Message);
            }

            try
            {
                // Only dropped, not released: this interface shares the graph's COM object, which
                // is released further down.
                if (_mediaControl != null)
                    _mediaControl = null;
            }
            catch (Exception e1)
            {
                Logger?.Error(GetExceptionMessage(e1));
            }

            try
            {
                // Only dropped, not released: this interface shares the encryptor filter's COM
                // object.
                if (_mediaSeeking != null)
                    _mediaSeeking = null;
            }
            catch (Exception e1)
            {
                Logger?.Error(GetExceptionMessage(e1));
            }

            try
            {
                if (_captureGraphBuilder != null)
                {
                    ReleaseCom(_captureGraphBuilder);
                    _captureGraphBuilder = null;
                }
            }
            catch (Exception e1)
            {
                Logger?.Error(e1.Message);
            }

            try
            {
                // The graph is released last, after the builder that was bound to it.
                if (_filterGraph != null)
                {
                    ReleaseCom(_filterGraph);
                    _filterGraph = null;
                }
            }
            catch (Exception e1)
            {
                Logger?.Error(e1.Message);
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread and marshals the tick onto the event worker's UI thread
        /// with BeginInvoke. The local copy makes the check and the call use the same instance.
        /// </summary>
        private void OnTimerTick(object e)
        {
            var worker = _eventWorker;
            if (worker == null || ((Control)worker).IsDisposed)
            {
                return;
            }

            // The worker can be disposed between the check and the call, so those two exceptions
            // are swallowed and the tick is dropped.
            try
            {
                BeginInvokeOnControl(worker, new TimerTickHandler(
                    worker.ProgressDelegateMethod), null);
            }
            catch (ObjectDisposedException)
            {
            }
            catch (InvalidOperationException)
            {
            }
        }

        private void EventWorker_OnProgress(object e, EventArgs o)
        {
            long cPos, tPos, sPos;

            if (Progress == null)
            {
                return;
            }

            // FreeGraph nulls this, so ticks that arrive after teardown are ignored.
            if (_mediaSeeking == null)
            {
                return;
            }

            _mediaSeeking.GetDuration(out tPos);
            _mediaSeeking.GetCurrentPosition(out cPos);

            // If the current position is not above zero, the position from GetPositions is used
            // instead.
            if (cPos <= 0)
            {
                _mediaSeeking.GetPositions(out cPos, out sPos);
            }

            // The units cancel out in the ratio. With a duration of 600,000,000 and a position of
            // 150,000,000, the result is 0.25 * 100 = 25. A duration of zero sends nothing.
            if (tPos > 0)
            {
                int progress = (int)(cPos / (double)tPos * 100.0);

                // A result of 0 is not sent, so listeners see only values from 1 upward.
                if (progress > 0)
                {
                    Progress.Invoke(this, new ProgressEventArgs(progress));
                }
            }

            // Pumps pending messages so graph notifications and the UI keep moving between ticks.
            Application.DoEvents();
        }

        /// <summary>
        /// Builds source, encryptor and file writer into one graph and runs it. Returns false only
        /// when the encryptor cannot be created, the string key is empty or the key file is
        /// missing. With waitForCompletion it blocks, frees the graph and raises OnComplete before
        /// returning.
        /// </summary>
        public bool StartEncryption(List<string> sourceFiles, string outputFile, VFEncryptionKeyType keyType, object key, bool useEncryptorV9,
            string licenseKey = null, bool waitForCompletion = false, string debugDirectory = null, Guid customSourceFilter = default(Guid))
        {
            _waitForCompletion = waitForCompletion;
            _stopRequested = false;

            Guid theCLSIDNetworkSource = new Guid("B98D13E7-55DB-4385-A33D-09FD1BA26338"); // LAV Splitter Source

            _filterGraph = new FilterGraph() as IFilterGraph2;
            _captureGraphBuilder = new CaptureGraphBuilder2() as ICaptureGraphBuilder2;

            // Binding the builder to the graph makes RenderStream add any intermediate filters
            // into this same graph.
            _captureGraphBuilder.SetFiltergraph(_filterGraph);

            _mediaControl = (_filterGraph as IMediaControl);

            _encryptorFilter = new DSBaseFilter
            {
                Name = "VisioForge Encryptor Muxer"
            };

            bool initialized;

            // The flag picks one of the two encryptor CLSIDs. If the filter cannot be created, the
            // method stops before any source is added.
            if (useEncryptorV9)
                initialized = _encryptorFilter.InitCLSID(_filterGraph, DSFilterInitInfoConsts.VFVideoEncryptor9);
            else
                initialized = _encryptorFilter.InitCLSID(_filterGraph, DSFilterInitInfoConsts.VFVideoEncryptor8);

            if (!initialized)
            {
                Logger?.Error("Unable to create encryptor filter.");
                return false;
            }

            // The license is applied only when the filter exposes the interface and a key was
            // given.
            var register = _encryptorFilter.Filter as VisioForge.Shared.Interfaces.IVFRegister;
            if (register != null && !string.IsNullOrEmpty(licenseKey))
                register.SetLicenseKey(licenseKey);

            var cryptoConfig = _encryptorFilter.Filter as IVFCryptoConfig;
            // Without the config interface the error is only logged and the graph is still built,
            // with no password set.
            if (cryptoConfig != null)
            {
                switch (keyType)
                {
                    case VFEncryptionKeyType.String:
                        {
                            string text = key.ToString();
                            // An empty or null-text password fails the encryption, as a missing
                            // key file does.
                            if (string.IsNullOrEmpty(text))
                            {
                                Logger?.Error("Encryption key not set.");
                                return false;
                            }

                            // The password is sent as UTF-16 with a byte length: "abc" goes in as
                            // 6 bytes. The buffer is freed right after the call.
                            IntPtr ptr = Marshal.StringToCoTaskMemUni(text);

                            cryptoConfig.put_Password(ptr, text.Length * 2);

                            Marshal.FreeCoTaskMem(ptr);
                            break;
                        }

                    case VFEncryptionKeyType.File:
                        {
                            if (!File.Exists((string)key))
                            {
                                Logger?.Error("Unable to open file key for encryptor.");
                                return false;
                            }

                            // The file's contents are hashed, so the password is always the
                            // 32-byte SHA-256 digest, whatever the file size.
                            SHA256Managed sha = new SHA256Managed();
                            // The stream is opened and then closed directly, with no using block.
                            var fs = new FileStream((string)key, FileMode.Open);
                            var resulttoken = sha.ComputeHash(fs);
                            fs.Close();

                            IntPtr ptr =
                                Marshal.AllocCoTaskMem(resulttoken.Length);
                            Marshal.Copy(resulttoken, 0, ptr, resulttoken.Length);

                            cryptoConfig.put_Password(ptr, resulttoken.Length);
                            Marshal.FreeCoTaskMem(ptr);

                            sha.Clear();
                            break;
                        }

                    case VFEncryptionKeyType.Binary:
                        {
                            // A non-byte[] key throws InvalidCastException here. Like the file
                            // key, the bytes are reduced to a 32-byte SHA-256 digest.
                            var keyData = (byte[])key;

                            SHA256Managed sha = new SHA256Managed();
                            var resulttoken = sha.ComputeHash(keyData);

                            IntPtr ptr = Marshal.AllocCoTaskMem(resulttoken.Length);
                            Marshal.Copy(resulttoken, 0, ptr, resulttoken.Length);

                            cryptoConfig.put_Password(ptr, resulttoken.Length);
                            Marshal.FreeCoTaskMem(ptr);

                            sha.Clear();
                            break;
                        }

                    default:
                        // Any other key type throws, after the graph and encryptor have already
                        // been created.
                        throw new ArgumentOutOfRangeException();
                }

            }
            else
                Logger?.Error("Unable to find encryptor filter interface.");

            for (var i = 0; i < sourceFiles.Count; i++)
            {
                // The reader's detected container format picks the splitter below.
                MediaInfoReader mediaInfoReader = new MediaInfoReader()
                {
                    Filename = sourceFiles[i]
                };

                mediaInfoReader.ReadFileInfo(true);

                // A custom source CLSID takes priority. MPEG-4 inputs use LAV Splitter Source when
                // it is registered. Everything else lets the graph pick a source filter from the
                // file name.
                if (customSourceFilter != Guid.Empty)
                {
                    _sourceFilter = FilterGraphTools.AddFilterFromClsid(_filterGraph, new DSFilterInitInfo(customSourceFilter, "Custom source " + customSourceFilter));

                    // The file is loaded only if the filter supports IFileSourceFilter; otherwise
                    // it stays in the graph with no file.
                    if (_sourceFilter is IFileSourceFilter)
                    {
                        ((IFileSourceFilter)_sourceFilter).Load(sourceFiles[i], null);
                    }
                }
                else if (mediaInfoReader.FileFormat == "MPEG-4" &&
                        (FilterGraphTools.IsFilterAvailable(theCLSIDNetworkSource)))
                {
                    _sourceFilter = FilterGraphTools.AddFilterFromClsid(_filterGraph, new DSFilterInitInfo(theCLSIDNetworkSource, "LAV Splitter"));

                    if (_sourceFilter is IFileSourceFilter)
                    {
                        ((IFileSourceFilter)_sourceFilter).Load(sourceFiles[i], null);
                    }
                }
                else
                {
                    _filterGraph.AddSourceFilter(sourceFiles[i], sourceFiles[i], out _sourceFilter);
                }

                // Returned HRESULTs are ignored. Each call tries another pin of the given type, so
                // the repeated audio calls reach further audio streams, and the final untyped call
                // picks up any remaining pin.
                _captureGraphBuilder.RenderStream(null, DirectShowLib.MediaType.Stream, _sourceFilter, null, _encryptorFilter.Filter);
                _captureGraphBuilder.RenderStream(null, DirectShowLib.MediaType.Video, _sourceFilter, null, _encryptorFilter.Filter);
                _captureGraphBuilder.RenderStream(null, DirectShowLib.MediaType.Audio, _sourceFilter, null, _encryptorFilter.Filter);
                _captureGraphBuilder.RenderStream(null, DirectShowLib.MediaType.Audio, _sourceFilter, null, _encryptorFilter.Filter);
                _captureGraphBuilder.RenderStream(null, DirectShowLib.MediaType.Audio, _sourceFilter, null, _encryptorFilter.Filter);
                _captureGraphBuilder.RenderStream(null, DirectShowLib.MediaType.Audio, _sourceFilter, null, _encryptorFilter.Filter);
                _captureGraphBuilder.RenderStream(null, DirectShowLib.MediaType.Audio, _sourceFilter, null, _encryptorFilter.Filter);
                _captureGraphBuilder.RenderStream(null, null, _sourceFilter, null, _encryptorFilter.Filter);
            }

            // The writer gets an empty name at Init, and the real output path is set before it is
            // connected to the encryptor's output.
            _fileWriter = new DSFileWriter();
            _fileWriter.Init(_filterGraph, "");
            _fileWriter.InitIntf();

            _fileWriter.FileName = outputFile;

            _fileWriter.ConnectIn(_filterGraph, _encryptorFilter, false, null);

            if (!string.IsNullOrEmpty(debugDirectory))
            {
                // Replace merges the doubled separator when the directory already ends in one:
                // "dbg\" becomes "dbg\encryptfast.grf".
                FilterGraphTools.SaveGraphFile(_filterGraph, (debugDirectory + "\\encryptfast.grf").Replace("\\\\", "\\"));
                FilterGraphTools.SaveGraphAsText(_filterGraph, (debugDirectory + "\\encryptfast.txt").Replace("\\\\", "\\"));
            }

            _mediaSeeking = _encryptorFilter.Filter as IMediaSeeking;

            _eventWorker = new VFEventWorker();
            _eventWorker.OnComplete += EventWorker_OnComplete;
            _eventWorker.OnProgress += EventWorker_OnProgress;

            _eventWorker.MediaEventEx = _filterGraph as IMediaEventEx;

            // Graph events are posted as window messages to the worker's handle, so its OnComplete
            // and OnProgress run on that control's thread.
            if (_eventWorker.MediaEventEx != null)
                _eventWorker.MediaEventEx.SetNotifyWindow(((Control)_eventWorker).Handle, 32897, IntPtr.Zero);

            if (_mediaControl != null) // RUN
            {
                _mediaControl.Run();

                if (waitForCompletion)
                {
                    FilterState state;
                    // GetState waits up to 100 ms per call, because a state change may still be in
                    // progress.
                    _mediaControl.GetState(100, out state);

                    // Polls every 250 ms. DoEvents lets the worker handle the completion message,
                    // and that path sets _stopRequested through FreeGraph(false).
                    while (state != FilterState.Stopped)
                    {
                        if (_filterGraph == null || _mediaControl == null || _stopRequested)
                            break;

                        Application.DoEvents();
                        Thread.Sleep(250);

                        _mediaControl?.GetState(100, out state);
                    }
                }
            }

            if (waitForCompletion)
            {
                // Forced teardown, then OnComplete is raised here; EventWorker_OnComplete skips
                // raising it in this mode, so it fires once.
                FreeGraph(true);
                OnComplete?.Invoke(this, new EventArgs());
            }

            try
            {
                // In blocking mode FreeGraph has already nulled _mediaSeeking, so no timer is
                // started.
                if (Progress != null && _mediaSeeking != null)
                {
                    _progressTimer = new System.Threading.Timer(OnTimerTick);
                    // The first tick comes after 50 ms and then every 50 ms until FreeGraph
                    // disposes the timer.
                    _progressTimer.Change(50, 50);
                }
            }
            catch
            {
                // no handling
            }

            return true;
        }

        /// <summary>
        /// This only stops the graph. Filters and COM objects stay held until completion, FreeGraph
        /// or Dispose.
        /// </summary>
        public void Stop()
        {
            if (_mediaControl != null)
            {
                StopControl(_mediaControl);
            }
        }

        public void Pause2()
        {
            if (_mediaControl != null)
            {
                PauseControl(_mediaControl);
            }
        }

        /// <summary>
        /// Run restarts the graph from the paused or stopped state.
        /// </summary>
        public void Resume()
        {
            if (_mediaControl != null)
            {
                _mediaControl.Run();
            }
        }

        private void EventWorker_OnComplete(object e, EventArgs o)
        {
            // In blocking mode this only sets _stopRequested and returns, leaving teardown and the
            // OnComplete event to StartEncryption.
            FreeGraph(false);

            if (_waitForCompletion)
            {
                return;
            }

            OnComplete?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// The force flag makes teardown happen even while a blocking StartEncryption is waiting.
        /// The _disposed flag makes repeated calls do nothing.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (_disposed)
            {
                return;
            }

            FreeGraph(true);
            _disposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// The helpers below cast their object arguments to the concrete type; any other type
        /// throws InvalidCastException.
        /// </summary>
        internal static int StopControl(object e)
        {
            return ((IMediaControl)e).Stop();
        }

        internal static void DisposeTimer(object e)
        {
            ((System.Threading.Timer)e).Dispose();
        }

        internal static object GetExceptionMessage(object e)
        {
            return ((Exception)e).Message;
        }

        internal static void RemoveFilter(object e, object o)
        {
            FilterGraphTools.DSRemoveFilter((IFilterGraph2)e, (IBaseFilter)o);
        }

        internal static void RemoveAllFilters(object e)
        {
            FilterGraphTools.RemoveAllFiltersOld((IFilterGraph2)e);
        }

        internal static void LogError(object e, object o)
        {
            ((Logger)e).Error((string)o);
        }

        internal static void ClearFilter(object e)
        {
            ((DSSimpleBaseFilter)e).Clear();
        }

        internal static void DisposeFilter(object e)
        {
            ((DSBaseFilter)e).Dispose();
        }

        /// <summary>
        /// Returns the remaining reference count of the runtime wrapper.
        /// </summary>
        internal static int ReleaseCom(object e)
        {
            return Marshal.ReleaseComObject(e);
        }

        /// <summary>
        /// Queues the delegate on the control's thread and returns without waiting for it to run.
        /// </summary>
        internal static object BeginInvokeOnControl(object e, object o, object q)
        {
            return ((Control)e).BeginInvoke((Delegate)o, (object[])q);
        }

        internal static int PauseControl(object e)
        {
            return ((IMediaControl)e).Pause();
        }

        /// <summary>
        /// The logger is named after the calling class.
        /// </summary>
        internal static object CreateLogger()
        {
            return LogManager.GetCurrentClassLogger();
        }

        /// <summary>
        /// Logger is set once here, before any instance exists; every use is still written
        /// null-conditionally.
        /// </summary>
        static VideoEncryptor()
        {
            Logger = (Logger)CreateLogger();
        }

        /// <summary>
        /// Parameterless delegate that wraps the worker's progress method so it can be queued with
        /// BeginInvoke.
        /// </summary>
        private delegate void TimerTickHandler();
    }
}
