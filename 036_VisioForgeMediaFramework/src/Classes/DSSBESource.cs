namespace VisioForge.MediaFramework.Classes
{
    using System;
    using System.Runtime.InteropServices;

    using DirectShowLib;
    using DirectShowLib.SBE;

    using Serilog;

    using VisioForge.Types;

    /// <summary>
    /// Plays a timeshift (stream buffer, .sbe) recording in a graph of its own: the stream buffer
    /// source reads the file, the graph renders it, and the video shows in the given window.
    /// Position and duration are in seconds.
    /// </summary>
    public partial class DSSBESource : DSBaseFilter
    {
        private static readonly DSFilterInitInfo StreamBufferSource = new DSFilterInitInfo { Name = "SBE Source", CLSID = new Guid("C9F5FE02-F851-4eb5-99EE-AD602AF1E619") };

        private IFilterGraph2 graph;

        private IMediaControl mediaControl;

        private IMediaSeeking mediaSeeking;

        public DSSBESource()
        {
            this.Name = "SBE Source";
        }

        public DSSBESource(ILogger logger)
            : base(logger)
        {
            this.Name = "SBE Source";
        }

        /// <summary>
        /// The renderer the graph is built with.
        /// </summary>
        public VFVideoRendererInternal VideoRenderer { get; set; }

        /// <summary>
        /// Opens the recording <paramref name="filename"/>, renders it into the window and runs.
        /// Returns 0 or the failing HRESULT. The sink and its registry key name the live recording the
        /// file belongs to; the file alone is enough to play it.
        /// </summary>
        public int Init(string filename, IStreamBufferSink sink, string regKeyName, IntPtr screenHandle, int width, int height)
        {
            this.graph = (IFilterGraph2)new FilterGraph();
            this.mediaControl = (IMediaControl)this.graph;
            this.mediaSeeking = this.graph as IMediaSeeking;

            if (!this.InitCLSID(this.graph, StreamBufferSource))
            {
                return -1;
            }

            int hr = (this.Filter as IFileSourceFilter)?.Load(filename, null) ?? -1;
            if (hr < 0)
            {
                this.Logger?.Error("Unable to open timeshift file " + filename);
                return hr;
            }

            for (int i = 0; this.GetOutPin(i, out IPin pin) && pin != null; i++)
            {
                hr = this.graph.Render(pin);
                Marshal.ReleaseComObject(pin);
                if (hr < 0)
                {
                    this.Logger?.Error("Unable to render timeshift stream " + i);
                }
            }

            if (this.graph is IVideoWindow window && screenHandle != IntPtr.Zero)
            {
                window.put_Owner(screenHandle);
                window.put_WindowStyle(WindowStyle.Child | WindowStyle.ClipSiblings);
                window.SetWindowPosition(0, 0, width, height);
            }

            return this.mediaControl.Run();
        }

        public bool Stop()
        {
            return this.mediaControl != null && this.mediaControl.Pause() >= 0;
        }

        public bool Resume()
        {
            return this.mediaControl != null && this.mediaControl.Run() >= 0;
        }

        public bool SetPosition(int position)
        {
            return this.mediaSeeking != null && this.mediaSeeking.SetPositions((long)position * 10000000, AMSeekingSeekingFlags.AbsolutePositioning, 0, AMSeekingSeekingFlags.NoPositioning) >= 0;
        }

        public int GetDuration()
        {
            if (this.mediaSeeking == null)
            {
                return 0;
            }

            this.mediaSeeking.GetDuration(out long duration);
            return (int)(duration / 10000000);
        }

        public override void Clear(System.Collections.Generic.List<IntPtr> dllCache)
        {
            this.mediaControl?.Stop();
            base.Clear(dllCache);

            if (this.graph != null)
            {
                Marshal.ReleaseComObject(this.graph);
            }

            this.graph = null;
            this.mediaControl = null;
            this.mediaSeeking = null;
        }
    }
}
