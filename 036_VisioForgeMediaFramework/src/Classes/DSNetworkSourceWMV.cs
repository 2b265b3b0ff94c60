/*
 * Wraps the DirectShow WM ASF Reader so that a network URL can be opened either inside a graph the
 * caller supplies or inside a private graph that records the stream to a file. Init picks the path
 * from DirectCapture. In standard mode the reader joins the caller's graph. In direct-capture mode
 * the reader gets its own FilterGraph, whose IMediaControl is kept for later. Apply loads URL into
 * the reader. DirectCaptureBuild then adds a muxer, plus a file writer for the MP4 formats, and
 * wires the reader's pins into it. DirectCaptureStart and DirectCaptureStop run and stop that
 * private graph, and Clear releases everything it built.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;

using DirectShowLib;
using VisioForge.MediaFramework.Interfaces;
using VisioForge.Types;

using Serilog;
using VisioForge.MediaFramework.Classes;

namespace VisioForge.MediaFramework.Classes
{
    public partial class DSNetworkSourceWMV : DSBaseFilter
    {
        private bool _intfAvailable;
        private string _url;
        private bool _useFFMPEG;
        private VFIPSource _sourceType;
        private VFDirectCaptureFormat _directCaptureFormat;
        private string _username;
        private string _password;
        private int _videowidth;
        private int _videoheight;
        private bool _debugenabled;
        private string _debugfilename;
        private bool _directcapture;
        /// <summary>
        /// Muxer created by DirectCaptureBuild inside _graph; this class owns it and disposes it in
        /// Clear.
        /// </summary>
        private DSBaseFilter _muxer;
        /// <summary>
        /// Private graph, set only by InitDirectCapture; it stays null in standard mode, so the
        /// DirectCapture* methods have nothing to act on there.
        /// </summary>
        private IFilterGraph2 _graph;
        private IMediaControl _mediaControl;
        /// <summary>
        /// File writer that follows the muxer; it is created only for the two MP4 formats, because
        /// the MKV muxer writes its own file.
        /// </summary>
        private DSFileWriter _dw;
        /// <summary>
        /// Makes repeated Dispose calls skip the release work while still reaching base.Dispose.
        /// </summary>
        private bool _isdisposed;

        public bool IntfAvailable => this._intfAvailable;

        [Localizable(false)]
        public string URL
        {
            get
            {
                return this._url;
            }
            set
            {
                this._url = value;
            }
        }
        
        public bool UseFFMPEG
        {
            get
            {
                return this._useFFMPEG;
            }

            set
            {
                this._useFFMPEG = value;
            }
        }

        public VFIPSource SourceType
        {
            get
            {
                return this._sourceType;
            }

            set
            {
                this._sourceType = value;
            }
        }

        public VFDirectCaptureFormat DirectCaptureFormat
        {
            get
            {
                return _directCaptureFormat;
            }

            set
            {
                _directCaptureFormat = value;
            }
        }

        [Localizable(false)]
        public string Username
        {
            get
            {
                return this._username;
            }

            set
            {
                this._username = value;
            }
        }

        [Localizable(false)]
        public string Password
        {
            get
            {
                return this._password;
            }

            set
            {
                this._password = value;
            }
        }

        public int VideoWidth
        {
            get
            {
                return this._videowidth;
            }

            set
            {
                this._videowidth = value;
            }
        }

        public int VideoHeight
        {
            get
            {
                return this._videoheight;
            }

            set
            {
                this._videoheight = value;
            }
        }

        public bool DebugEnabled
        {
            get
            {
                return _debugenabled;
            }

            set
            {
                _debugenabled = value;
            }
        }

        public string DebugFilename
        {
            get
            {
                return this._debugfilename;
            }

            set
            {
                this._debugfilename = value;
            }
        }

        public bool DirectCapture
        {
            get
            {
                return _directcapture;
            }

            set
            {
                this._directcapture = value;
            }
        }

        public DSNetworkSourceWMV(ILogger logger)
            : base(logger)
        {
            // Name is built while SourceType still holds its default enum value, so setting
            // SourceType later does not change Name.
            this.Name = "VisioForge Network Source (" + this.SourceType.ToString() + ")";
            this.URL = string.Empty;
            this.Username = string.Empty;
            this.Password = string.Empty;
            this.VideoWidth = 0;
            this.VideoHeight = 0;
        }

        protected override void Dispose(bool disposing)
        {
            if (!this._isdisposed)
            {
                // Passes no DLL cache, so the muxer, writer and base filter are cleared with a
                // null list.
                Clear(null);

                if (_dw != null)
                    _dw.Dispose();

                this._isdisposed = true;
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Hides the base Clear so the direct-capture objects are released first: the muxer, then
        /// the media control and graph COM references, then the writer, and last the base filter.
        /// Any exception is swallowed, so a failure part way through leaves the remaining fields as
        /// they were.
        /// </summary>
        public new void Clear(List<IntPtr> dllCache)
        {
            try
            {
                if (_muxer != null)
                {
                    _muxer.Clear(dllCache);
                    _muxer.Dispose();
                    _muxer = null;
                }

                if (_mediaControl != null)
                {
                    Marshal.ReleaseComObject(_mediaControl);
                    _mediaControl = null;
                }

                if (_graph != null)
                {
                    Marshal.ReleaseComObject(_graph);
                    _graph = null;
                }

                if (_dw != null)
                {
                    _dw.Clear(dllCache);
                    _dw.Dispose();
                    _dw = null;
                }

                // Reset before base.Clear so IntfAvailable reads false once the filter is gone.
                _intfAvailable = false;
                base.Clear(dllCache);
            }
            catch
            {
            }
        }

        /// <summary>
        /// When DirectCapture is true, the filterGraph argument is ignored and a private graph is
        /// built instead.
        /// </summary>
        public bool Init(IFilterGraph2 filterGraph)
        {
            if (DirectCapture)
                return InitDirectCapture();

            return InitStandard(filterGraph);
        }

        /// <summary>
        /// Adds the ASF reader to the caller's graph by CLSID and returns false instead of throwing
        /// if that fails.
        /// </summary>
        public bool InitStandard(IFilterGraph2 filterGraph)
        {
            try
            {
                return InitCLSID(filterGraph, new DSFilterInitInfo(typeof(DSWMAsfReader).GUID, "WM ASF Reader"));
            }
            catch
            {
            }

            return false;
        }

        /// <summary>
        /// The media control is taken from the same graph object by a cast, so DirectCaptureStart
        /// and DirectCaptureStop drive exactly the graph that holds the reader.
        /// </summary>
        private bool InitDirectCapture()
        {
            _graph = new FilterGraph() as IFilterGraph2;
            _mediaControl = _graph as IMediaControl;

            try
            {
                return InitCLSID(_graph, new DSFilterInitInfo(typeof(DSWMAsfReader).GUID, "WM ASF Reader"));
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Hands URL to the reader through IFileSourceFilter with no media type. If the filter
        /// lacks that interface or Load throws, nothing is reported and the reader stays unloaded.
        /// Username and Password are not passed here.
        /// </summary>
        public void Apply()
        {
            try
            {
                var isf = Filter as IFileSourceFilter;
                if (isf != null)
                {
                    isf.Load(URL, null);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Needs InitDirectCapture to have run, because every filter is added to _graph. Failures
        /// are only logged and the method returns early, so callers cannot tell from the result
        /// whether the chain is complete.
        /// </summary>
        public void DirectCaptureBuild(string filename, bool captureAudio)
        {
            _muxer = new DSBaseFilter(Logger);

            switch (DirectCaptureFormat)
            {
                // The two MP4 cases differ only in the muxer CLSID and name. Each adds a muxer and
                // then a separate file writer that receives the target filename.
                case VFDirectCaptureFormat.MP4:
                    _muxer.Name = "Monogram MP4 mux";

                    if (!_muxer.InitCLSID(_graph, DSFilterInitInfoConsts.MonogramMP4Muxer))
                    {
                        Logger?.Error("Unable to create GDCL MP4 filter");
                        return;
                    }

                    _dw = new DSFileWriter(Logger);

                    // The empty string is the value this call receives for the writer's filter
                    // name; the output path is set afterwards through FileName.
                    if (!_dw.Init(_graph, ""))
                    {
                        Logger?.Error("Unable to init FileWriter.");
                        return;
                    }

                    if (!_dw.InitIntf())
                    {
                        Logger?.Error("Unable to init FileWriter interface.");
                        return;
                    }

                    _dw.FileName = filename;

                    break;
                case VFDirectCaptureFormat.GDCLMP4:
                    _muxer.Name = "MP4 GDCL mux";

                    if (!_muxer.InitCLSID(_graph, DSFilterInitInfoConsts.GDCLMP4Muxer))
                    {
                        Logger?.Error("Unable to create GDCL MP4 filter");
                        return;
                    }

                    _dw = new DSFileWriter(Logger);

                    if (!_dw.Init(_graph, ""))
                    {
                        Logger?.Error("Unable to init FileWriter.");
                        return;
                    }

                    if (!_dw.InitIntf())
                    {
                        Logger?.Error("Unable to init FileWriter interface.");
                        return;
                    }

                    _dw.FileName = filename;

                    break;
                // The Matroska muxer gets the filename directly through IFileSinkFilter, so no
                // writer is created and _dw stays null for this format.
                case VFDirectCaptureFormat.MKV:
                    _muxer.Name = "MKV mux";

                    if (!_muxer.InitCLSID(_graph, DSFilterInitInfoConsts.VFMatroskaMuxer))
                    {
                        Logger?.Error("Unable to create Haali Matroska Muxer filter.");
                        return;
                    }

                    var isinkfilter = _muxer.Filter as IFileSinkFilter;
                    if (isinkfilter != null)
                    {
                        isinkfilter.SetFileName(filename, null);
                    }

                    break;
            }

            // Takes the reader's first free video output pin. The local reference is released
            // right after ConnectIn, whether or not the connection worked.
            var pin = GetFreePinByMediaType(PinDirection.Output, MediaType.Video);

            var connectResult = _muxer.ConnectIn(_graph, pin, false, false, null);

            if (pin != null)
                Marshal.ReleaseComObject(pin);

            // A nonzero result means failure; the method stops here, so no audio pin is connected
            // and no writer is attached.
            if (connectResult != 0)
            {
                Logger?.Error("Unable to connect muxer to IP capture filter.");
                return;
            }

            if (captureAudio)
            {
                var pin2 = GetFreePinByMediaType(PinDirection.Output, MediaType.Audio);

                var audioResult = _muxer.ConnectIn(_graph, pin2, false, false, null);

                if (pin2 != null)
                    Marshal.ReleaseComObject(pin2);

                // An audio connection failure is only logged, and building continues, so a
                // video-only file can still be produced.
                if (audioResult != 0)
                {
                    Logger?.Error("Unable to connect Matroska muxer to audio pin.");
                }
            }

            // Only the MP4 formats created _dw, so the writer is connected to the muxer's output
            // just for them.
            if (DirectCaptureFormat == VFDirectCaptureFormat.GDCLMP4 || DirectCaptureFormat == VFDirectCaptureFormat.MP4)
            {
                if (_dw.ConnectIn(_graph, _muxer, false, null) != 0)
                {
                    Logger?.Error("Unable to connect FileWriter to Matroska muxer.");
                }
            }
        }

        /// <summary>
        /// Returns the HRESULT from IMediaControl.Run, or -1 when no private graph exists (standard
        /// mode or before Init).
        /// </summary>
        public int DirectCaptureStart()
        {
            if (_mediaControl != null)
                return _mediaControl.Run();

            return -1;
        }

        public int DirectCaptureStop()
        {
            if (_mediaControl != null)
            {
                // A timeout of 0 reads the current state without waiting for a pending transition.
                _mediaControl.GetState(0, out var fs);

                // Stop is called only from Running or Paused; in any other state, or without a
                // graph, the method returns -1.
                switch (fs)
                {
                    case FilterState.Running:
                    case FilterState.Paused:
                        return _mediaControl.Stop();
                }
            }

            return -1;
        }
    }
}
