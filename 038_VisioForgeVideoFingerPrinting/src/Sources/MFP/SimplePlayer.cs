// The decoder that the fingerprint builders play files with, written from its callers in VFPAnalyzer: a DirectShow
// graph of 036's filter classes that hands every decoded RGB24 frame to OnVideoFrame.
namespace VisioForge.VideoFingerPrinting.Sources.MFP
{
    using System;
    using System.IO;
    using System.Threading;

    using DirectShowLib;

    using VisioForge.MediaFramework.Classes;
    using VisioForge.Types;

    /// <summary>
    /// An error or notice of the player, with the method that raised it.
    /// </summary>
    public class SimplePlayerErrorEventArgs : EventArgs
    {
        public SimplePlayerErrorEventArgs(DebugLevel level, string message, string callSite)
        {
            Level = level;
            Message = message;
            CallSite = callSite;
        }

        public DebugLevel Level { get; }

        public string Message { get; }

        public string CallSite { get; }
    }

    /// <summary>
    /// Plays a file through a source (the LAV Splitter Source for <see cref="VFSimplePlayerEngine.LAV"/>, else
    /// the source filter the graph picks for the file), an RGB24 sample grabber and a renderer. The player has no
    /// window: every <see cref="Video_Renderer"/> ends at 036's window-less renderer.
    /// </summary>
    public class SimplePlayer : IDisposable
    {
        private readonly Serilog.ILogger _logger;

        private IFilterGraph2 _graph;

        private DSSampleGrabber _grabber;

        private volatile bool _running;

        public SimplePlayer(Serilog.ILogger logger)
        {
            _logger = logger;
        }

        public string Filename { get; set; }

        public VFVideoRendererInternal Video_Renderer { get; set; }

        public VFSimplePlayerEngine Engine { get; set; }

        /// <summary>
        /// Decode as fast as possible: the graph runs without a reference clock.
        /// </summary>
        public bool MaximalSpeedPlayback { get; set; }

        /// <summary>
        /// With Debug_Mode on, errors are also written to SimplePlayer.log in Debug_Dir.
        /// </summary>
        public bool Debug_Mode { get; set; }

        public string Debug_Dir { get; set; }

        public event EventHandler<SampleGrabberBufferCBEventArgs> OnVideoFrame;

        public event EventHandler OnStop;

        public event EventHandler<SimplePlayerErrorEventArgs> OnError;

        public void Start()
        {
            _graph = (IFilterGraph2)new FilterGraph();
            IBaseFilter source = null;
            if (Engine == VFSimplePlayerEngine.LAV)
            {
                var lav = new DSLAVSource(_logger) { URL = Filename, VideoCapture = true };
                source = lav.Init(_graph) ? lav.Filter : null;
            }
            else
            {
                _graph.AddSourceFilter(Filename, "Source", out source);
            }

            if (source == null)
            {
                Error("Unable to open file: " + Filename, "SimplePlayer.Start");
                return;
            }

            _grabber = new DSSampleGrabber(_logger) { GrabberMediaType = VFSampleGrabberMediaType.RGB24 };
            var renderer = new DSVideoRendererNone(_logger);
            renderer.Init(_graph, 0);
            if (!_grabber.AddToGraph(_graph))
            {
                Error("Unable to create sample grabber.", "SimplePlayer.Start");
                return;
            }

            _grabber.SetMediaType();
            _grabber.SetCallback(1);
            _grabber.OnBufferCB += (sender, args) => OnVideoFrame?.Invoke(this, args);

            var builder = (ICaptureGraphBuilder2)new CaptureGraphBuilder2();
            builder.SetFiltergraph(_graph);
            if (builder.RenderStream(null, MediaType.Video, source, _grabber.Filter, renderer._videoRenderer) < 0)
            {
                Error("Unable to render video stream of " + Filename, "SimplePlayer.Start");
                return;
            }

            _grabber.FillMediaType();
            if (MaximalSpeedPlayback)
            {
                (_graph as IMediaFilter)?.SetSyncSource(null);
            }

            _running = true;
            ((IMediaControl)_graph).Run();
            new Thread(WatchEnd) { IsBackground = true }.Start();
        }

        /// <summary>
        /// Seeks to the given position of the file.
        /// </summary>
        public void Position_Set_Time(TimeSpan position)
        {
            (_graph as IMediaSeeking)?.SetPositions(position.Ticks, AMSeekingSeekingFlags.AbsolutePositioning, 0, AMSeekingSeekingFlags.NoPositioning);
        }

        public void Stop()
        {
            _running = false;
            (_graph as IMediaControl)?.Stop();
        }

        public void Dispose()
        {
            Stop();
            _grabber?.Clear(null);
            _graph = null;
        }

        /// <summary>
        /// Raises OnStop once the position reaches the end of the file.
        /// </summary>
        private void WatchEnd()
        {
            var seeking = _graph as IMediaSeeking;
            while (_running && seeking != null)
            {
                seeking.GetDuration(out long duration);
                seeking.GetPositions(out long position, out long end);
                if (position >= duration)
                {
                    _running = false;
                    OnStop?.Invoke(this, EventArgs.Empty);
                }

                Thread.Sleep(100);
            }
        }

        private void Error(string message, string callSite)
        {
            if (Debug_Mode && !string.IsNullOrEmpty(Debug_Dir))
            {
                File.AppendAllText(Path.Combine(Debug_Dir, "SimplePlayer.log"), DateTime.Now + " " + callSite + ": " + message + Environment.NewLine);
            }

            OnError?.Invoke(this, new SimplePlayerErrorEventArgs(DebugLevel.Error, message, callSite));
        }
    }
}
