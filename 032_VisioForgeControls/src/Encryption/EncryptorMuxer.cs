/*
 * Builds and runs a DirectShow graph that sends one or more source files through an encryptor
 * filter into a file writer, and reports progress and completion. Start creates the graph, gives
 * the encryptor its key and an optional license, renders each source's streams into it, connects
 * the writer, and points graph notifications at a hidden event-worker window. In window mode Start
 * returns while the graph runs: a timer posts progress requests to the worker's thread, and the
 * completion handler tears everything down through Clear. In console mode Start polls the graph
 * state until it stops, then clears the graph and raises OnComplete itself.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

using VisioForge.MediaFramework;
using VisioForge.MediaFramework.Interfaces;
using VisioForge.MediaFramework.MediaInfo;
using DirectShowLib;
using VisioForge.Shared.Helpers;
using VisioForge.MediaFramework.Classes;
using Serilog;
using VisioForge.Shared.WIN32;
using VisioForge.Types;
using VisioForge.Tools.MediaInfo;

namespace Encryption
{
    internal class EncryptorMuxer : IDisposable
    {
        private IFilterGraph2 filterGraph = null;
        private ICaptureGraphBuilder2 captureGraphBuilder;
        /// <summary>
        /// Every source renders into this filter, and it also provides the IMediaSeeking interface
        /// used for progress.
        /// </summary>
        private DSBaseFilter encryptorFilter = null;
        private DSFileWriter fileWriter;
        private IMediaControl mediaControl;
        private IMediaSeeking mediaSeeking;
        /// <summary>
        /// Overwritten on each pass of the source loop in Start, so afterwards it refers to the
        /// last file's source filter.
        /// </summary>
        private IBaseFilter sourceFilter = null;
        private VFEventWorker eventWorker;
        private System.Threading.Timer progressTimer = null;
        private bool isConsoleUsage = false;
        /// <summary>
        /// Set by a non-forced Clear in console mode; the polling loop in Start checks it and
        /// exits.
        /// </summary>
        private bool stopRequested = false;

        private ILogger logger = null;

        public event EventHandler<ProgressEventArgs> OnProgress;

        public event EventHandler<VideoEditStopEventArgs> OnComplete;

        public EncryptorMuxer(ILogger logger)
        {
            this.logger = logger;
        }

        /// <summary>
        /// Each release step has its own try/catch, so a failure is logged and the later steps
        /// still run. Module handles go into the list passed to the wrappers' Clear calls and are
        /// freed only at the very end, after the graph and all filter references are released.
        /// </summary>
        private void Clear(bool forced)
        {
            System.Collections.Generic.List<System.IntPtr> libraries = new System.Collections.Generic.List<System.IntPtr>();

            // In console mode the completion event only flags the polling loop, and Start then
            // calls Clear(true) itself. Dispose also passes true, so it always tears down fully.
            if (isConsoleUsage && !forced)
            {
                stopRequested = true;
                return;
            }

            // The graph is stopped before any of its filters are removed or released.
            if (mediaControl != null)
            {
                mediaControl.Stop();
            }

            try
            {
                // The timer goes before the worker so fewer callbacks reach a worker that is being
                // disposed. ProgressTimerProc still checks IsDisposed for callbacks already in
                // flight.
                if (progressTimer != null)
                {
                    progressTimer.Dispose();
                    progressTimer = null;
                }
            }
            catch (System.Exception ex)
            {
                this.logger?.Error(ex.Message);
            }

            try
            {
                if (eventWorker != null)
                {
                    eventWorker.Clear();
                    eventWorker.Dispose();
                }
            }
            catch (System.Exception ex)
            {
                this.logger?.Error(ex.Message);
            }

            try
            {
                if (filterGraph != null)
                {
                    // The writer and encryptor are removed by name first; RemoveAllFiltersOld then
                    // removes whatever is left, such as the source and any intermediate filters.
                    VisioForge.MediaFramework.FilterGraphTools.DSRemoveFilter(filterGraph, fileWriter.Filter);
                    VisioForge.MediaFramework.FilterGraphTools.DSRemoveFilter(filterGraph, encryptorFilter.Filter);
                }
            }
            catch (System.Exception ex)
            {
                logger?.Error(ex.Message);
            }

            try
            {
                if (filterGraph != null)
                {
                    VisioForge.MediaFramework.FilterGraphTools.RemoveAllFiltersOld(filterGraph);
                }
            }
            catch (System.Exception ex)
            {
                logger?.Error(ex.Message);
            }

            try
            {
                if (encryptorFilter != null)
                {
                    // The wrapper receives the shared list, which is passed to FreeLibrary in the
                    // loop at the end of this method.
                    encryptorFilter.Clear(libraries);
                    encryptorFilter.Dispose();
                    encryptorFilter = null;
                }
            }
            catch (System.Exception ex)
            {
                logger?.Error(ex.Message);
            }

            try
            {
                if (fileWriter != null)
                {
                    fileWriter.Clear(libraries);
                    fileWriter.Dispose();
                    fileWriter = null;
                }
            }
            catch (System.Exception ex)
            {
                logger?.Error(ex.Message);
            }

            try
            {
                if (sourceFilter != null)
                {
                    Marshal.ReleaseComObject(sourceFilter);
                    sourceFilter = null;
                }
            }
            catch (System.Exception ex)
            {
                this.logger?.Error(ex.Message);
            }

            try
            {
                if (mediaControl != null)
                {
                    // mediaControl is a cast of filterGraph, so only the reference is dropped
                    // here; the COM object is released with the graph below.
                    mediaControl = null;
                }
            }
            catch (System.Exception ex)
            {
                this.logger?.Error(ex.Message);
            }

            try
            {
                if (mediaSeeking != null)
                {
                    // mediaSeeking comes from the encryptor filter, already released above, so
                    // only the reference is dropped. Clearing it also stops the console path in
                    // Start from creating a progress timer.
                    mediaSeeking = null;
                }
            }
            catch (System.Exception ex)
            {
                this.logger?.Error(ex.Message);
            }

            try
            {
                if (captureGraphBuilder != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(captureGraphBuilder);
                    captureGraphBuilder = null;
                }
            }
            catch (System.Exception ex)
            {
                this.logger?.Error(ex.Message);
            }

            try
            {
                if (filterGraph != null)
                {
                    // The graph is released last, after the builder that was bound to it.
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(filterGraph);
                    filterGraph = null;
                }
            }
            catch (System.Exception ex)
            {
                logger?.Error(ex.Message);
            }

            // Modules are unloaded only after every COM reference above has been released.
            foreach (IntPtr lib in libraries)
            {
                Win32API.FreeLibrary(lib);
            }

            libraries.Clear();
        }

        /// <summary>
        /// Runs on a thread-pool thread every 50 ms. eventWorker is read once so the check and the
        /// call use the same instance. BeginInvoke posts ProgressDelegateMethod to the worker's
        /// window thread and does not wait for it.
        /// </summary>
        private void ProgressTimerProc(object state)
        {
            var worker = eventWorker;
            if (worker == null || worker.IsDisposed)
            {
                return;
            }

            try
            {
                worker.BeginInvoke(new ProgressCallback(worker.ProgressDelegateMethod));
            }
            catch (InvalidOperationException)
            {
                // The worker was disposed while this callback was already running.
            }
        }

        /// <summary>
        /// Works out percent done from the encryptor's seeking interface, on the worker's thread.
        /// </summary>
        private void FEventWorker_OnProgress(object sender, EventArgs e)
        {
            if (OnProgress == null || mediaSeeking == null)
            {
                return;
            }

            long current, duration;
            mediaSeeking.GetDuration(out duration);
            mediaSeeking.GetCurrentPosition(out current);

            // If the current position reads as zero or less, GetPositions is used as a fallback.
            if (current <= 0)
            {
                long stop;
                mediaSeeking.GetPositions(out current, out stop);
            }

            if (duration > 0)
            {
                // Example: current 30,000,000 against duration 120,000,000 gives (int)25.0 = 25. A
                // duration of zero or less reports nothing.
                int percent = (int)(((double)current / duration) * 100.0);
                // 0% is never raised, so the first event a subscriber gets is at least 1.
                if (percent > 0)
                {
                    OnProgress(this, new ProgressEventArgs(percent));
                }
            }

            // Pumps pending window messages while the handler runs.
            Application.DoEvents();
        }

        /// <summary>
        /// Returns false only if the encryptor filter cannot be created. Render and connect results
        /// are not checked, so other failures still return true. v9 chooses which encryptor CLSID
        /// is used.
        /// </summary>
        public bool Start(
            List<string> sourceFiles,
            string outputFile,
            VFEncryptionKeyType keyType, 
            object key,
            bool v9,
            string licenseKey = null,
            bool consoleUsage = false,
            string debugDir = null,
            Guid customSplitterSource = default)
        {
            this.isConsoleUsage = consoleUsage;
            stopRequested = false;

            Guid lavGuid = new Guid("B98D13E7-55DB-4385-A33D-09FD1BA26338");

            filterGraph = (IFilterGraph2)new DirectShowLib.FilterGraph();
            captureGraphBuilder = (ICaptureGraphBuilder2)new DirectShowLib.CaptureGraphBuilder2();
            // The builder must be bound to the graph before the RenderStream calls below.
            captureGraphBuilder.SetFiltergraph((IGraphBuilder)filterGraph);

            mediaControl = filterGraph as IMediaControl;

            encryptorFilter = new DSBaseFilter(logger) { Name = "VisioForge Encryptor Muxer" };

            var rez2 = encryptorFilter
                .InitCLSID(filterGraph, v9 ? DSFilterInitInfoConsts.VFVideoEncryptor9 : DSFilterInitInfoConsts.VFVideoEncryptor8);

            if (!rez2)
            {
                logger?.Error("Unable to create encryptor filter.");

                return false;
            }

            var regInterfaceFilter = encryptorFilter.Filter as VisioForge.Shared.Interfaces.IVFRegister;
            // The license is applied only when one is given and the filter exposes the
            // registration interface.
            if (regInterfaceFilter != null && !string.IsNullOrEmpty(licenseKey))
            {
                regInterfaceFilter.SetLicenseKey(licenseKey);
            }
            var keyInterfaceFilter = encryptorFilter.Filter as IVFCryptoConfig;
            if (keyInterfaceFilter != null)
            {
                // If the key interface is missing, the error is logged and the graph is still
                // built without a key.
                VFCryptoConfigHelper.ApplyKey(keyInterfaceFilter, this.logger, keyType, key);
            }
            else
            {
                logger?.Error("Unable to find encryptor filter interface.");
            }

            for (var index = 0; index < sourceFiles.Count; index++)
            {
                // File info is read for every source, but only FileFormat is used, to choose the
                // splitter below.
                var mediaInfoReader = new MediaInfoReader { Filename = sourceFiles[index] };
                mediaInfoReader.ReadFileInfo(true);

                // Order of precedence: a caller-supplied splitter CLSID, then the LAV splitter for
                // MPEG-4 files when it is installed, then the graph's default source filter for
                // the file.
                if (customSplitterSource != Guid.Empty)
                {
                    sourceFilter = VisioForge.MediaFramework.FilterGraphTools.AddFilterFromClsid(filterGraph,
                        new DSFilterInitInfo(customSplitterSource, "Custom source " + customSplitterSource.ToString()), null);
                    var pFileSourceFilter = sourceFilter as IFileSourceFilter;
                    if (pFileSourceFilter != null)
                    {
                        pFileSourceFilter.Load(sourceFiles[index], null);
                    }
                }
                else if (mediaInfoReader.FileFormat == "MPEG-4" &&
                         VisioForge.MediaFramework.FilterGraphTools.IsFilterAvailable(lavGuid))
                {
                    // custom LAV
                    sourceFilter = VisioForge.MediaFramework.FilterGraphTools.AddFilterFromClsid(filterGraph, new DSFilterInitInfo(lavGuid, "LAV Splitter"), null);
                    var pFileSourceFilter = sourceFilter as IFileSourceFilter;
                    if (pFileSourceFilter != null)
                    {
                        pFileSourceFilter.Load(sourceFiles[index], null);
                    }
                }
                else
                {
                    filterGraph.AddSourceFilter(sourceFiles[index], sourceFiles[index], out sourceFilter);
                }

                // Each RenderStream call connects the next unconnected output pin of that type to
                // the encryptor, and failures are ignored, so stream types the file lacks are
                // simply skipped. The muxed Stream type is tried first, then video.
                captureGraphBuilder.RenderStream(null, MediaType.Stream, sourceFilter, null, encryptorFilter.Filter);
                captureGraphBuilder.RenderStream(null, MediaType.Video, sourceFilter, null, encryptorFilter.Filter);

                // up to 6 audio tracks
                captureGraphBuilder.RenderStream(null, MediaType.Audio, sourceFilter, null, encryptorFilter.Filter);
                captureGraphBuilder.RenderStream(null, MediaType.Audio, sourceFilter, null, encryptorFilter.Filter);
                captureGraphBuilder.RenderStream(null, MediaType.Audio, sourceFilter, null, encryptorFilter.Filter);
                captureGraphBuilder.RenderStream(null, MediaType.Audio, sourceFilter, null, encryptorFilter.Filter);
                captureGraphBuilder.RenderStream(null, MediaType.Audio, sourceFilter, null, encryptorFilter.Filter);
                captureGraphBuilder.RenderStream(null, MediaType.Audio, sourceFilter, null, encryptorFilter.Filter);
                // A null media type picks up any output pin still unconnected after the typed
                // calls.
                captureGraphBuilder.RenderStream(null, null, sourceFilter, null, encryptorFilter.Filter);
            }

            // The writer is created only after every source is connected, and its file name is set
            // before it is connected to the encryptor's output.
            fileWriter = new DSFileWriter(logger);
            fileWriter.Init(filterGraph, "");
            fileWriter.InitIntf();
            fileWriter.FileName = outputFile;
            fileWriter.ConnectIn(filterGraph, encryptorFilter);

            if (!string.IsNullOrEmpty(debugDir))
            {
                FilterGraphTools.SaveGraphFile(filterGraph, System.IO.Path.Combine(debugDir, "encryptfast.grf"));
                FilterGraphTools.SaveGraphAsText(filterGraph, System.IO.Path.Combine(debugDir, "encryptfast.txt"), this.logger);
            }

            // Progress is read from the encryptor rather than from the graph.
            mediaSeeking = encryptorFilter.Filter as IMediaSeeking;

            eventWorker = new VFEventWorker();
            // Making the control visible around CreateControl ensures the window handle exists
            // before it is passed to SetNotifyWindow.
            eventWorker.Visible = true;
            eventWorker.CreateControl();
            eventWorker.Visible = false;
            eventWorker.SaveHandle();

            // Removing before adding keeps each handler attached only once.
            eventWorker.OnComplete -= EventWorkerOnOnComplete;
            eventWorker.OnComplete += EventWorkerOnOnComplete;

            eventWorker.OnProgress -= FEventWorker_OnProgress;
            eventWorker.OnProgress += FEventWorker_OnProgress;

            eventWorker.MediaEventEx = filterGraph as IMediaEventEx;
                       
            if (eventWorker.MediaEventEx != null)
            {
                const int WM_GRAPH_NOTIFY = 0x8081;
                // DirectShow posts graph event notifications to the worker's window with this
                // message ID.
                eventWorker.MediaEventEx.SetNotifyWindow(eventWorker.Handle, WM_GRAPH_NOTIFY, IntPtr.Zero);
            }

            if (mediaControl != null)
            {
                mediaControl.Run();
                // Console mode blocks here, polling every 250 ms. The loop ends when the graph
                // reports Stopped, when stopRequested is set by the completion handler during
                // DoEvents, or when the graph references have been cleared.
                if (consoleUsage)
                {
                    FilterState state;
                    mediaControl.GetState(100, out state);
                    while (state != FilterState.Stopped)
                    {
                        if (filterGraph == null)
                        {
                            break;
                        }

                        if (mediaControl == null)
                        {
                            break;
                        }

                        if (stopRequested)
                        {
                            break;
                        }

                        Application.DoEvents();

                        Thread.Sleep(250);

                        if (mediaControl != null)
                        {
                            mediaControl.GetState(100, out state);
                        }
                    }
                }
            }

            if (consoleUsage)
            {
                // In console mode OnComplete is raised only here, because EventWorkerOnOnComplete
                // returns before raising it.
                Clear(true);
                if (this.OnComplete != null)
                {
                    this.OnComplete(this, new VideoEditStopEventArgs(true));
                }
            }

            try
            {
                // After the console path has run Clear, mediaSeeking is null, so no timer is
                // started. The timer fires first after 50 ms and then every 50 ms.
                if (OnProgress != null && mediaSeeking != null)
                {
                    progressTimer = new System.Threading.Timer(ProgressTimerProc);
                    progressTimer.Change(50, 50);
                }
            }
            catch
            {
            }

            return true;
        }

        public void Stop()
        {
            if (mediaControl == null)
            {
                return;
            }

            // Only stops the graph; filters and COM objects stay until completion handling or
            // Dispose.
            mediaControl.Stop();
        }

        public void Pause()
        {
            if (mediaControl != null)
            {
                mediaControl.Pause();
            }
        }

        public void Resume()
        {
            if (mediaControl == null)
            {
                return;
            }

            mediaControl.Run();
        }

        /// <summary>
        /// In window mode this tears down the whole graph and then reports success. In console mode
        /// Clear(false) only signals the polling loop in Start, which does the rest.
        /// </summary>
        private void EventWorkerOnOnComplete(object sender, EventArgs eventArgs)
        {
            Clear(false);

            if (isConsoleUsage)
            {
                return;
            }

            if (OnComplete == null)
            {
                return;
            }

            OnComplete(this, new VideoEditStopEventArgs(true));
        }

        bool disposed = false;

        /// <summary>
        /// The disposed flag makes repeat calls do nothing; the disposing argument is not used.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            disposed = true;

            Clear(true);
        }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// The signature that BeginInvoke in ProgressTimerProc uses to call the worker's progress
        /// method.
        /// </summary>
        private delegate void ProgressCallback();
    }
}
