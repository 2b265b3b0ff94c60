/*
 * Holds the settings and DirectShow filter wrappers for one picture-in-picture video source, and
 * tears them down. The constructor picks which wrappers to create from the VFPIPSource kind,
 * always adds a sample grabber and sets the scale to 1. Most of the other fields and properties
 * are plain storage that callers fill in. Dispose first runs Clear, which calls Clear on each
 * wrapper that is present and releases the COM pin, then disposes each wrapper and nulls its
 * field; every step is guarded so that one failure does not stop the rest. CrossBar_Fill and
 * CrossBar_GetRelated use the shared pin lists to record crossbar routes starting from the output
 * named "Video Decoder".
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;

using DirectShowLib;

using VisioForge.MediaFramework.Classes;
using VisioForge.Types.Sources;
using VisioForge.Types;

namespace VisioForge.Controls.Internal
{
    /// <summary>
    /// Instances own the filter wrappers held in their fields, and Dispose is where those wrappers
    /// are cleared and released.
    /// </summary>
    internal class PIPVideoSource : IDisposable
    {
        #region Denoising

        private double _denoising;

        public double Denoising
        {
            get { return _denoising; }
            set { _denoising = value; }
        }

        #endregion

        #region VideoDeinterlacing

        private bool _videoDeinterlacing = false;

        public bool VideoDeinterlacing
        {
            get { return _videoDeinterlacing; }
            set { _videoDeinterlacing = value; }
        }

        #endregion

        #region Bad Settings

        private bool _bad_settings;

        public bool Bad_Settings
        {
            get { return _bad_settings; }
            set { _bad_settings = value; }
        }

        #endregion

        #region Height

        private int _height;

        public int Height
        {
            get { return _height; }
            set { _height = value; }
        }

        #endregion

        #region Video Input Index

        private int _video_input_index;

        public int Video_Input_Index
        {
            get { return _video_input_index; }
            set { _video_input_index = value; }
        }

        #endregion

        #region Video Format

        private int _video_format;

        public int Video_Format
        {
            get { return _video_format; }
            set { _video_format = value; }
        }

        #endregion

        #region Video Subtype

        private string _video_subtype;

        public string Video_Subtype
        {
            get { return _video_subtype; }
            set { _video_subtype = value; }
        }

        #endregion

        #region WMVVideoCodec

        private string _wmvvideocodec;

        public string WMVVideoCodec
        {
            get { return _wmvvideocodec; }
            set { _wmvvideocodec = value; }
        }

        #endregion

        #region Video_codecmode

        private string _video_codecmode;

        public string Video_CodecMode
        {
            get { return _video_codecmode; }
            set { _video_codecmode = value; }
        }

        #endregion

        #region UseVideoCompressor

        private bool _usevideocompressor;

        public bool UseVideoCompressor
        {
            get { return _usevideocompressor; }
            set { _usevideocompressor = value; }
        }

        #endregion

        #region Width

        private int _width;

        public int Width
        {
            get { return _width; }
            set { _width = value; }
        }

        #endregion

        #region WaitForKeyframe

        private int _waitforkeyframe;

        public int WaitForKeyframe
        {
            get { return _waitforkeyframe; }
            set { _waitforkeyframe = value; }
        }

        #endregion

        #region SourceScale

        /// <summary>
        /// The constructor sets this to 1, not the float default of 0.
        /// </summary>
        private float _sourcescale;
        
        public float SourceScale
        {
            get { return _sourcescale; }
            set { _sourcescale = value; }
        }

        #endregion

        #region IPCameraSource

        private IPCameraSourceSettings _ipcamera_source;

        public IPCameraSourceSettings IPCamera_Source
        {
            get { return _ipcamera_source; }
            set { _ipcamera_source = value; }
        }

        #endregion

        #region ScreenCaptureSource

        private ScreenCaptureSourceSettings _screencapture_source;

        public ScreenCaptureSourceSettings ScreenCapture_Source
        {
            get { return _screencapture_source; }
            set { _screencapture_source = value; }
        }

        #endregion

        #region IPPIPSource

        /// <summary>
        /// Set by the constructor to the kind passed in. The constructor's switch on that kind
        /// decides which wrapper fields and lists exist.
        /// </summary>
        private VFPIPSource _ippip_source;

        public VFPIPSource IPPIP_Source
        {
            get { return _ippip_source; }
            set { _ippip_source = value; }
        }

        #endregion

        #region IPPIPAddress1

        private string _ippip_address1;

        public string IPPIP_Address1
        {
            get { return _ippip_address1; }
            set { _ippip_address1 = value; }
        }

        #endregion

        #region IPPIPPort1

        private int _ippip_port1;

        public int IPPIP_Port1
        {
            get { return _ippip_port1; }
            set { _ippip_port1 = value; }
        }

        #endregion

        #region IPPIPForceHTTP

        private bool _ippip_forcehttp;

        public bool IPPIP_ForceHTTP
        {
            get { return _ippip_forcehttp; }
            set { _ippip_forcehttp = value; }
        }

        #endregion

        #region AudioCrossBarItems

        /// <summary>
        /// Created only for VideoCaptureDevice sources, so it is null for every other kind.
        /// CrossBar_Fill indexes this list with positions found in IPCameras, so entry i here and
        /// name i in IPCameras must describe the same output pin.
        /// </summary>
        private readonly List<VFCrossBarOutputPin> _audiocrossbaritems;

        public List<VFCrossBarOutputPin> AudioCrossBarItems => _audiocrossbaritems;

        #endregion

        #region AudioCrossBarConnections

        private readonly List<VFCrossBarConnections> _audiocrossbarconnections;

        public List<VFCrossBarConnections> AudioCrossBarConnections => _audiocrossbarconnections;

        #endregion

        #region VideoCrossBarItems

        /// <summary>
        /// The crossbar methods search this list by Name. Each entry's RelatedPinIndex is itself an
        /// index into this same list.
        /// </summary>
        private readonly List<VFCrossBarInputPin> _videocrossbaritems;

        public List<VFCrossBarInputPin> VideoCrossBarItems => _videocrossbaritems;

        #endregion

        #region IPCameras

        /// <summary>
        /// The crossbar methods use these strings as output pin names. The position IndexOf returns
        /// also indexes AudioCrossBarItems.
        /// </summary>
        private readonly List<string> _ipcameras;

        public List<string> IPCameras => _ipcameras;

        #endregion

        #region VideoCaptureSource

        private DSVideoCaptureSource _video_capture;

        public DSVideoCaptureSource VideoCaptureSource
        {
            get { return _video_capture; }
            set { _video_capture = value; }
        }

        #endregion

        #region VideoCaptureVMRPin

        /// <summary>
        /// Clear releases this through Marshal.ReleaseComObject, which decrements the runtime
        /// callable wrapper's reference count, and then sets it to null.
        /// </summary>
        public IPin VideoCaptureVMRPin;

        #endregion

        #region VideoCaptureBasic

        private DSBaseFilter _video_capture_basic;

        /// <summary>
        /// Read-only. It is created only for Custom sources, is otherwise null, and is disposed in
        /// Dispose.
        /// </summary>
        public DSBaseFilter VideoCaptureBasic => _video_capture_basic;

        #endregion

        #region VideoCaptureScreenSource

        private DSScreenSource _video_capture_screen;

        public DSScreenSource VideoCaptureScreenSource
        {
            get { return _video_capture_screen; }
            set { _video_capture_screen = value; }
        }

        #endregion

        #region NetworkSource

        /// <summary>
        /// The constructor leaves the network source fields null. Whichever of them is assigned
        /// later is cleared and disposed along with the rest.
        /// </summary>
        public DSNetworkSource NetworkSource;

        #endregion

        #region NetworkSourceFFMPEG

        public DSNetworkSourceFFMPEG NetworkSourceFFMPEG;

        #endregion

        #region NetworkSourceFFMPEGVLC

        public DSVLCSource NetworkSourceFFMPEGVLC;

        #endregion

        #region NetworkSourceFFMPEGLAV

        public DSLAVSource NetworkSourceLAV_FFMPEG;

        #endregion

        #region NetworkSourceLive555

        public DSRTSPSourceLive555 NetworkSourceLive555;

        #endregion

        #region NetworkSourceCAT

        /// <summary>
        /// The one exception: the constructor creates this filter for Custom sources.
        /// </summary>
        public DSCatFilter NetworkSourceCAT;

        #endregion

        #region VideoGrabber

        private DSSampleGrabber _videograbber;

        public DSSampleGrabber VideoGrabber
        {
            get { return _videograbber; }
            set { _videograbber = value; }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Allocates only the wrappers that suit the given kind. It then gives every accepted kind
        /// a sample grabber and a scale of 1.
        /// </summary>
        public PIPVideoSource(VFPIPSource sourceType)
        {
            IPPIP_Source = sourceType;

            switch (sourceType)
            {
                // Only this kind gets the empty codec strings and the crossbar and name lists. For
                // the other kinds they stay null, and CrossBar_Fill then hits a null list, which
                // its catch turns into false.
                case VFPIPSource.VideoCaptureDevice:
                    Video_CodecMode = string.Empty;
                    WMVVideoCodec = string.Empty;
                    Video_Subtype = string.Empty;

                    _audiocrossbaritems = new List<VFCrossBarOutputPin>();
                    _audiocrossbarconnections = new List<VFCrossBarConnections>();
                    _videocrossbaritems = new List<VFCrossBarInputPin>();
                    _ipcameras = new List<string>();

                    _video_capture = new DSVideoCaptureSource();
                    break;
                // No wrapper is created for IPCamera here; only the grabber and scale below apply.
                case VFPIPSource.IPCamera:
                    break;
                case VFPIPSource.ScreenCapture:
                    _video_capture_screen = new DSScreenSource();
                    break;
                case VFPIPSource.Custom:
                    _video_capture_basic = new DSBaseFilter();
                    NetworkSourceCAT = new DSCatFilter();
                    break;

                default:
                    // Any value outside the four handled kinds, such as an undefined integer cast
                    // to the enum, is rejected before anything is allocated.
                    throw new ArgumentOutOfRangeException("sourceType");
            }

            // Every accepted kind reaches this line, so _videograbber is non-null until Dispose.
            _videograbber = new DSSampleGrabber();

            _sourcescale = 1;
        }

        #endregion

        #region Clear

        /// <summary>
        /// Calls Clear on each wrapper that is present, but neither disposes it nor nulls its
        /// field; then it releases the VMR pin. Each call sits in its own try with an empty catch,
        /// so an exception from one wrapper is swallowed and the rest are still cleared.
        /// </summary>
        private void Clear()
        {
            try
            {
                _video_capture?.Clear();
            }
            catch
            {
            }

            try
            {
                if (_video_capture_screen != null)
                {
                    _video_capture_screen.Clear();
                }

            }
            catch
            {
            }

            try
            {
                if (NetworkSource != null)
                {
                    NetworkSource.Clear();
                }
            }
            catch
            {
            }

            try
            {
                if (NetworkSourceCAT != null)
                {
                    NetworkSourceCAT.Clear();
                }
            }
            catch
            {
            }

            try
            {
                if (_videograbber != null)
                {
                    _videograbber.Clear();
                }
            }
            catch
            {
            }

            try
            {
                if (NetworkSourceFFMPEG != null)
                {
                    NetworkSourceFFMPEG.Clear();
                }
            }
            catch
            {
            }

            try
            {
                if (NetworkSourceFFMPEGVLC != null)
                {
                    NetworkSourceFFMPEGVLC.Clear();
                }
            }
            catch
            {
            }

            try
            {
                if (NetworkSourceLAV_FFMPEG != null)
                {
                    NetworkSourceLAV_FFMPEG.Clear();
                }
            }
            catch
            {
            }

            try
            {
                if (NetworkSourceLive555 != null)
                {
                    NetworkSourceLive555.Clear();
                }
            }
            catch
            {
            }

            try
            {
                if (VideoCaptureVMRPin != null)
                {
                    // The field is nulled right after release, so a second Clear skips this block.
                    Marshal.ReleaseComObject(VideoCaptureVMRPin);
                    VideoCaptureVMRPin = null;
                }
            }
            catch
            {
            }
        }

        #endregion

        #region Dispose

        /// <summary>
        /// SuppressFinalize stops the runtime from running a finalizer for this instance once it
        /// has been disposed explicitly.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Runs Clear before any Dispose call, so each wrapper is cleared while it still exists.
        /// After that each field is disposed and set to null, so a second call finds only nulls and
        /// does nothing.
        /// </summary>
        private void Dispose(bool disposing)
        {
            Clear();

            try
            {
                if (_video_capture != null)
                {
                    _video_capture.Dispose();
                    _video_capture = null;
                }
            }
            catch
            {
            }

            try
            {
                if (_video_capture_screen != null)
                {
                    _video_capture_screen.Dispose();
                    _video_capture_screen = null;
                }
            }
            catch
            {
            }

            try
            {
                // These network wrappers are disposed through a DSBaseFilter cast, so the Dispose
                // that runs is the one DSBaseFilter declares.
                if (NetworkSourceFFMPEG != null)
                {
                    ((DSBaseFilter) NetworkSourceFFMPEG).Dispose();
                    NetworkSourceFFMPEG = null;
                }
            }
            catch
            {
            }

            try
            {
                if (NetworkSourceFFMPEGVLC != null)
                {
                    ((DSBaseFilter)NetworkSourceFFMPEGVLC).Dispose();
                    NetworkSourceFFMPEGVLC = null;
                }
            }
            catch
            {
            }

            try
            {
                if (NetworkSourceLAV_FFMPEG != null)
                {
                    ((DSBaseFilter)NetworkSourceLAV_FFMPEG).Dispose();
                    NetworkSourceLAV_FFMPEG = null;
                }
            }
            catch
            {
            }

            try
            {
                if (NetworkSource != null)
                {
                    ((DSBaseFilter) NetworkSource).Dispose();
                    NetworkSource = null;
                }
            }
            catch
            {
            }

            try
            {
                if (NetworkSourceLive555 != null)
                {
                    ((DSBaseFilter) NetworkSourceLive555).Dispose();
                    NetworkSourceLive555 = null;
                }
            }
            catch
            {
            }

            try
            {
                // NetworkSourceCAT and _video_capture_basic are disposed directly, with no cast.
                if (NetworkSourceCAT != null)
                {
                    NetworkSourceCAT.Dispose();
                    NetworkSourceCAT = null;
                }
            }
            catch
            {
            }

            try
            {
                if (_video_capture_basic != null)
                {
                    _video_capture_basic.Dispose();
                    _video_capture_basic = null;
                }
            }
            catch
            {
            }

            try
            {
                // The grabber is disposed last, after every source wrapper.
                if (_videograbber != null)
                {
                    ((DSBaseFilter)_videograbber).Dispose();
                    _videograbber = null;
                }
            }
            catch
            {
            }
        }

        #endregion

        #region CrossBar

        /// <summary>
        /// Records up to two crossbar routes and returns true only when both are found. The first
        /// route joins the output named "Video Decoder" to the input named by WMVVideoCodec. The
        /// second joins the pins CrossBar_GetRelated reports as related to those two. Example:
        /// IPCameras = [a, b, "Video Decoder"], VideoCrossBarItems[0].Name equal to WMVVideoCodec
        /// gives AudioCrossBarItems[2].RoutedTo = 0 and a connection {OutPin 2, InPin 0}.
        /// </summary>
        [Localizable(false)]
        public bool CrossBar_Fill()
        {
            bool flag;
            string relatedOutputPin;
            string relatedInputPin;
            VFCrossBarConnections item;
            try
            {
                int inpin = -1;
                int outpin = this.IPCameras.IndexOf("Video Decoder");
                if (outpin != -1)
                {
                    int num = 0;
                    // Linear search for the first input whose Name equals WMVVideoCodec. A null or
                    // empty codec name matches only an input that has that same name.
                    while (num < this.VideoCrossBarItems.Count)
                    {
                        if (this.VideoCrossBarItems[num].Name == this.WMVVideoCodec)
                        {
                            inpin = num;
                            break;
                        }
                        num++;
                    }
                    if (inpin == -1)
                    {
                        flag = false;
                    }
                    else
                    {
                        this.AudioCrossBarItems[outpin].RoutedTo = inpin;
                        item = new VFCrossBarConnections()
                        {
                            OutPin = outpin,
                            InPin = inpin
                        };
                        // This first connection is added before the related pair is checked, so a
                        // later false return leaves the entry in the list along with the RoutedTo
                        // change.
                        this.AudioCrossBarConnections.Add(item);
                        // The codec name goes in as the input and "Video Decoder" as the output,
                        // in the order of CrossBar_GetRelated's parameters.
                        CrossBar_GetRelated(this.WMVVideoCodec, "Video Decoder", out relatedInputPin, out relatedOutputPin);

                        // CrossBar_GetRelated leaves relatedOutputPin empty when it finds nothing.
                        // An empty name gives -1 here, and so false, unless IPCameras holds an
                        // empty string.
                        outpin = this.IPCameras.IndexOf(relatedOutputPin);
                        if (outpin == -1)
                        {
                            flag = false;
                        }
                        else
                        {
                            // If no input matches the related name, the method returns false.
                            inpin = -1;
                            // Same search as for the codec, now for the related input name; an
                            // empty relatedInputPin matches only an input with an empty Name.
                            int related = 0;
                            while (related < this.VideoCrossBarItems.Count)
                            {
                                if (this.VideoCrossBarItems[related].Name == relatedInputPin)
                                {
                                    inpin = related;
                                    break;
                                }
                                related++;
                            }

                            if (inpin == -1)
                            {
                                return false;
                            }

                            this.AudioCrossBarItems[outpin].RoutedTo = inpin;
                            item = new VFCrossBarConnections()
                            {
                                OutPin = outpin,
                                InPin = inpin
                            };
                            this.AudioCrossBarConnections.Add(item);
                            flag = true;
                        }
                    }
                }
                else
                {
                    flag = false;
                }
            }
            catch
            {
                // Any exception ends in false, including a null list for non-capture sources or a
                // position beyond the end of AudioCrossBarItems. Connections added before the
                // exception stay in the list.
                return false;
            }
            return flag;
        }

        /// <summary>
        /// Finds the partners of a named output and a named input through their RelatedPinIndex
        /// values. Both results start as empty strings and stay empty for any side that is not
        /// found. Example: outputPin at IPCameras index 2 with
        /// AudioCrossBarItems[2].RelatedPinIndex = 4 gives relatedOutputPin = IPCameras[4]. The
        /// first input named inputPin with RelatedPinIndex 1 gives relatedInputPin =
        /// VideoCrossBarItems[1].Name.
        /// </summary>
        protected void CrossBar_GetRelated(string inputPin, string outputPin, out string relatedInputPin, out string relatedOutputPin)
        {
            relatedInputPin = string.Empty;
            relatedOutputPin = string.Empty;

            // If the output name is not in IPCameras, the method returns with both results empty.
            int outIndex = this.IPCameras.IndexOf(outputPin);
            if (outIndex == -1)
            {
                return;
            }

            try
            {
                // The output's partner is read by position: the RelatedPinIndex stored for that
                // output indexes IPCameras directly.
                int relatedPinIndex = this.AudioCrossBarItems[outIndex].RelatedPinIndex;
                relatedOutputPin = this.IPCameras[relatedPinIndex];

                // The variable is reused for the input side, where -1 means no input named
                // inputPin was found.
                relatedPinIndex = -1;
                for (int i = 0; i < this.VideoCrossBarItems.Count; i++)
                {
                    if (this.VideoCrossBarItems[i].Name == inputPin)
                    {
                        relatedPinIndex = this.VideoCrossBarItems[i].RelatedPinIndex;
                        break;
                    }
                }

                // Only a found input sets relatedInputPin; otherwise it keeps its empty value even
                // when relatedOutputPin was set.
                if (relatedPinIndex != -1)
                {
                    relatedInputPin = this.VideoCrossBarItems[relatedPinIndex].Name;
                }
            }
            catch
            {
            }
        }

        #endregion
    }
}
