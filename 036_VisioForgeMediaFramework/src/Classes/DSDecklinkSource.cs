/*
 * Wraps a DirectShow video-capture filter for a Decklink card. Init adds the device to a caller's
 * filter graph, finds its video and audio output pins, and then either only reads the available
 * video formats or applies the format named by VideoFormat. For an 8-bit YUV format, a YUV2RGB
 * converter is connected after the device, and its output pin replaces the video pin, so later
 * connections go through fVideoOutputPin rather than the device's own pin. The pins, the device
 * filter, an optional sample grabber and the converter are shared state that Clear releases, and
 * Dispose or the finalizer reach Clear once. Format lists come lazily from the first Decklink
 * device in MediaDevices; DecklinkKSInfo uses no instance state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using DirectShowLib;
using VisioForge.MediaFramework.Helpers;
using VisioForge.MediaFramework.Interfaces;
using VisioForge.Types;
using VisioForge.MediaFramework.Decklink;
using IKsDeckLink = KsDeckLink.IKsDeckLinkCapture;
using NLog;

namespace VisioForge.MediaFramework.Classes
{
    /// <summary>
    /// DirectShow Decklink input
    /// </summary>
    public partial class DSDecklinkSource : IDisposable
    {
        #region Events

        /// <summary>
        /// Event OnVideoFrameBufferRAW
        /// </summary>
        public event EventHandler<VideoFrameBufferEventArgs> OnVideoFrameBufferRAW;

        /// <summary>
        /// Event OnDeviceInit
        /// </summary>
        public event EventHandler<FilterEventArgs> OnDeviceInit;

        /// <summary>
        /// Event OnFilterAdded
        /// </summary>
        public event EventHandler<FilterEventArgs> OnFilterAdded;

        #endregion

        #region Fields

        /// <summary>
        /// Shared by all instances. Most failures below are logged here and turned into false or
        /// null results rather than rethrown.
        /// </summary>
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// The video output the rest of the graph should connect to. Init and
        /// ConnectRAWSampleGrabber replace it with a downstream filter's output pin after releasing
        /// the previous COM reference.
        /// </summary>
        private IPin fVideoOutputPin;
        private DSSampleGrabber fVideoSampleGrabber;
        private IPin fAudioOutputPin;
        /// <summary>
        /// One list kept for the object's lifetime. GetAudioFormats and Clear empty it in place
        /// rather than replacing it, so references handed out by AudioFormats stay current.
        /// </summary>
        private readonly List<string> fAudioFormats;
        /// <summary>
        /// Set by Init to one of three values: the explicit DevicePath if one was given, the
        /// DevicePath of the first enumerated video input whose name equals Name, or empty when no
        /// name matches.
        /// </summary>
        private string fDeviceID;
        private string fName;
        private string fDevicePath;
        private bool fVideoRAWSampleGrabber;

        /// <summary>
        /// Width, height and frame rate are copied from the matched DecklinkVideoFormat by
        /// SetVideoFormat before SetFormat is called, so they reflect the requested format even
        /// when applying it fails.
        /// </summary>
        private int fVideoInWidth;
        private int fVideoInHeight;
        private double fVideoInFrameRate;
        /// <summary>
        /// Cache of the first Decklink device's formats. An empty list makes SetVideoFormat reload
        /// it.
        /// </summary>
        private List<DecklinkVideoFormat> fVideoFormats;

        /// <summary>
        /// Compared by exact, case-sensitive string equality with DecklinkVideoFormat.Name when
        /// Init applies a format.
        /// </summary>
        private string fVideoFormat;
        /// <summary>
        /// The device filter. It is null before Init and after Clear, and most methods below log an
        /// error and return early in that state.
        /// </summary>
        private DSCatFilter fVideoIn;
        private DecklinkInput fDecklinkInput;
        private bool fDecklinkInputIREUSA;
        private bool fDecklinkInputSMPTE;
        private DecklinkCaptureTimecodeSource fDecklinkCaptureTimecodeSource;
        private DecklinkVANCLines fDecklinkVANCLines;
        /// <summary>
        /// YUV2RGB converter that Init creates only when the applied format name contains "8 bit
        /// YUV"; null otherwise.
        /// </summary>
        private DSBaseFilter fYUVFilter;
        /// <summary>
        /// Set after Clear has run from Dispose, so repeated Dispose calls and the finalizer don't
        /// clear again.
        /// </summary>
        private bool m_disposed;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the VideoOutputPin
        /// </summary>
        public IPin dsVideoOutputPin
        {
            get { return fVideoOutputPin; }
            set { fVideoOutputPin = value; }
        }

        /// <summary>
        /// Gets or sets the AudioOutputPin
        /// </summary>
        public IPin dsAudioOutputPin
        {
            get { return fAudioOutputPin; }
            set { fAudioOutputPin = value; }
        }

        /// <summary>
        /// Gets the AudioFormats
        /// </summary>
        public List<string> AudioFormats
        {
            get { return fAudioFormats; }
        }

        /// <summary>
        /// Gets or sets the DeviceID
        /// </summary>
        public string DeviceID
        {
            get { return fDeviceID; }
            set { fDeviceID = value; }
        }

        /// <summary>
        /// Gets or sets the Name
        /// </summary>
        public string Name
        {
            get { return fName; }
            set { fName = value; }
        }

        /// <summary>
        /// Gets or sets the DevicePath
        /// </summary>
        public string DevicePath
        {
            get { return fDevicePath; }
            set { fDevicePath = value; }
        }

        /// <summary>
        /// Gets or sets the VideoRAWSampleGrabber
        /// </summary>
        public bool VideoRAWSampleGrabber
        {
            get { return fVideoRAWSampleGrabber; }
            set { fVideoRAWSampleGrabber = value; }
        }

        /// <summary>
        /// Gets or sets the VideoInWidth
        /// </summary>
        public int VideoInWidth
        {
            get { return fVideoInWidth; }
            set { fVideoInWidth = value; }
        }

        /// <summary>
        /// Gets or sets the VideoInHeight
        /// </summary>
        public int VideoInHeight
        {
            get { return fVideoInHeight; }
            set { fVideoInHeight = value; }
        }

        /// <summary>
        /// Gets the VideoInFrameRate
        /// </summary>
        public double VideoInFrameRate
        {
            get { return fVideoInFrameRate; }
        }

        /// <summary>
        /// Gets the VideoFormats
        /// </summary>
        public List<DecklinkVideoFormat> VideoFormats
        {
            // Returns the field's own list, so callers see it change when formats are reloaded or
            // cleared.
            get { return fVideoFormats; }
        }

        /// <summary>
        /// Gets or sets the VideoFormat
        /// </summary>
        public string VideoFormat
        {
            get { return fVideoFormat; }
            set { fVideoFormat = value; }
        }

        /// <summary>
        /// Gets the dsVideoIn
        /// </summary>
        public DSCatFilter dsVideoIn
        {
            // Null until Init has run, and null again after Clear.
            get { return fVideoIn; }
        }

        /// <summary>
        /// Gets or sets the DecklinkInput
        /// </summary>
        public DecklinkInput DecklinkInput
        {
            get { return fDecklinkInput; }
            set { fDecklinkInput = value; }
        }

        /// <summary>
        /// Gets or sets the DecklinkInputIREUSA
        /// </summary>
        public bool DecklinkInputIREUSA
        {
            get { return fDecklinkInputIREUSA; }
            set { fDecklinkInputIREUSA = value; }
        }

        /// <summary>
        /// Gets or sets the DecklinkInputSMPTE
        /// </summary>
        public bool DecklinkInputSMPTE
        {
            get { return fDecklinkInputSMPTE; }
            set { fDecklinkInputSMPTE = value; }
        }

        /// <summary>
        /// Gets or sets the DecklinkCaptureTimecodeSource
        /// </summary>
        public DecklinkCaptureTimecodeSource DecklinkCaptureTimecodeSource
        {
            get { return fDecklinkCaptureTimecodeSource; }
            set { fDecklinkCaptureTimecodeSource = value; }
        }

        /// <summary>
        /// Gets or sets the DecklinkVANCLines
        /// </summary>
        public DecklinkVANCLines DecklinkVANCLines
        {
            get { return fDecklinkVANCLines; }
            set { fDecklinkVANCLines = value; }
        }


        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="DSDecklinkSource"/> class
        /// </summary>
        public DSDecklinkSource()
        {
            // Both lists exist from construction, so GetVideoFormats, Clear and the list
            // properties never meet a null list.
            fVideoFormats = new List<DecklinkVideoFormat>();
            fAudioFormats = new List<string>();
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="DSDecklinkSource" /> class.
        /// </summary>
        ~DSDecklinkSource()
        {
            // Runs Clear even from the finalizer, so the COM pins and filters are still released
            // if the caller never disposed.
            Dispose(false);
        }

        /// <summary>
        /// Applies the named format to the device's video pin through IAMStreamConfig and reports
        /// through RAW whether a converter is needed. Returns true only when SetFormat returns 0.
        /// Returns false when the pin lacks IAMStreamConfig, the name is empty or the "No input
        /// connected" placeholder, or no cached format has exactly that name.
        /// </summary>
        private bool SetVideoFormat(string format, MediaDevices md, out bool RAW)
        {
            // Set first so that every early return leaves RAW false and Init skips the converter.
            RAW = false;

            // The as-cast yields null both when the pin is null and when it doesn't implement the
            // interface, giving the first false return.
            IAMStreamConfig streamConfig = fVideoOutputPin as IAMStreamConfig;
            if (streamConfig == null)
            {
                return false;
            }

            if (string.IsNullOrEmpty(format) || (format == "No input connected"))
            {
                return false;
            }

            // After Clear the cache is empty, so it is rebuilt from MediaDevices here. If that
            // still yields nothing, the search below finds no match and false is returned.
            if (VideoFormats.Count == 0)
            {
                GetVideoFormats(md); // lazy loading
            }

            // find format
            DecklinkVideoFormat fmt = null;

            // The first entry with an identical Name wins. String == is ordinal and
            // case-sensitive.
            foreach (DecklinkVideoFormat f in VideoFormats)
            {
                if (f.Name == format)
                {
                    fmt = f;
                    break;
                }
            }

            if (fmt == null)
            {
                return false;
            }

            // get video format params
            fVideoInWidth = fmt.Width;
            fVideoInHeight = fmt.Height;
            fVideoInFrameRate = fmt.FrameRate;

            // get format type
            AMMediaType mt = null;

            // The media type is chosen by a substring of the format name, and only the 8-bit YUV
            // branch sets RAW. For example, a name containing "10 bit YUV" gets the 10-bit type
            // while RAW stays false, so Init connects no converter.
            if (fmt.Name.Contains("8 bit YUV"))
            {
                RAW = true;
                mt = VisioForge.MediaFramework.Decklink.DecklinkVideoFormatsLibrary.GetFormat8bitYUV((VisioForge.Shared.Decklink.SDK._BMDDisplayMode)fmt.Mode);
            }
            else
            if (fmt.Name.Contains("10 bit YUV"))
            {
                mt = VisioForge.MediaFramework.Decklink.DecklinkVideoFormatsLibrary.GetFormat10bitYUV((VisioForge.Shared.Decklink.SDK._BMDDisplayMode)fmt.Mode);
            }
            else
            if (fmt.Name.Contains("8 bit BGRA"))
            {
                mt = VisioForge.MediaFramework.Decklink.DecklinkVideoFormatsLibrary.GetFormat8bitRGB((VisioForge.Shared.Decklink.SDK._BMDDisplayMode)fmt.Mode);
            }
            else
            if (fmt.Name.Contains("10 bit RGB"))
            {
                mt = VisioForge.MediaFramework.Decklink.DecklinkVideoFormatsLibrary.GetFormat10bitRGB((VisioForge.Shared.Decklink.SDK._BMDDisplayMode)fmt.Mode);
            }

            // set output format
            int hr = streamConfig.SetFormat(mt);
            // A nonzero HRESULT is logged with the format name. By this point the width, height
            // and rate fields already hold the new values.
            if (hr != 0)
            {
                logger.Error("Unable to set Decklink video format. " + fmt.Name);
            }

            return (hr == 0);
        }

        /// <summary>
        /// Rebuilds fVideoFormats from MediaDevices, always from the device at index 0. The list is
        /// cleared first, so it stays empty when there are no Decklink devices or that device
        /// reports no formats.
        /// </summary>
        private void GetVideoFormats(MediaDevices md)
        {
            fVideoFormats.Clear();

            if (md.DecklinkDevices == null)
            {
                return;
            }

            if (md.DecklinkDevices.Count <= 0)
            {
                return;
            }

            // Asks MediaDevices to populate device 0's formats before they are read below.
            md.DecklinkGetFormats(0);

            if (!md.DecklinkDevices[0].VideoFormats.Any())
            {
                return;
            }

            // Entries are added by reference, so the cache shares its DecklinkVideoFormat objects
            // with MediaDevices.
            foreach (DecklinkVideoFormat format in md.DecklinkDevices[0].VideoFormats)
            {
                fVideoFormats.Add(format);
            }
        }

        /// <summary>
        /// Returns true if signal is present on the input
        /// </summary>
        /// <returns></returns>
        public bool SignalPresent()
        {
            // Reads horizontal lock from the device's IAMAnalogVideoDecoder. Returns false when
            // the device filter is missing, when it doesn't expose that interface, or when the
            // call throws.
            if (this.fVideoIn == null)
            {
                logger.Error("FVideoIn object is null!");
                return false;
            }

            try
            {
                var dec = this.fVideoIn.Filter as IAMAnalogVideoDecoder;
                bool locked = false;
                if (dec != null)
                {
                    dec.get_HorizontalLocked(out locked);
                }
                return locked;
            }
            catch
            {
                return false;
            }
        }

        #region Public methods

        /// <summary>
        /// Clear all internal connections
        /// </summary>
        public void Clear()
        {
            // An empty Name makes a later Init return false until Name is set again.
            Name = string.Empty;
            // Emptying the cache makes SetVideoFormat reload the formats on its next use.
            VideoFormats.Clear();
            fAudioFormats.Clear();

            // Each COM reference is released once and its field set to null, so calling Clear
            // twice doesn't release twice.
            if (dsVideoOutputPin != null)
            {
                Marshal.ReleaseComObject(dsVideoOutputPin);
                dsVideoOutputPin = null;
            }

            if (fAudioOutputPin != null)
            {
                Marshal.ReleaseComObject(fAudioOutputPin);
                fAudioOutputPin = null;
            }

            // The handler is detached before the grabber is disposed, so no more frames reach
            // OnVideoFrameBufferRAW from this grabber.
            if (fVideoSampleGrabber != null)
            {
                fVideoSampleGrabber.OnBufferCB -= HandleOnBufferCB;
                fVideoSampleGrabber.Clear();
                fVideoSampleGrabber.Dispose();
                fVideoSampleGrabber = null;
            }

            // Unsubscribes the forwarding delegate attached by Init before the device filter is
            // cleared and disposed.
            if (fVideoIn != null)
            {
                fVideoIn.OnFilterAdded -= OnFilterAdded;
                fVideoIn.Clear();
                fVideoIn.Dispose();
                fVideoIn = null;
            }

            if (fYUVFilter != null)
            {
                fYUVFilter.Clear();
                fYUVFilter.Dispose();
                fYUVFilter = null;
            }
        }

        /// <summary>
        /// Looks up IAMDroppedFrames on the device's capture pin, trying the interleaved, video and
        /// analog-video media types in that order. Returns -1 when captureGraph or the device
        /// filter is null; otherwise it returns the HRESULT of the last lookup tried. droppedFrames
        /// is non-null only when some lookup returned 0 and the object casts.
        /// </summary>
        public int FindDroppedFramesIntf(ICaptureGraphBuilder2 captureGraph, out IAMDroppedFrames droppedFrames)
        {
            if (captureGraph == null)
            {
                droppedFrames = null;
                return -1;
            }

            // Assigned before the device check so the out parameter is set on every path.
            droppedFrames = null;

            if (this.fVideoIn == null)
            {
                logger.Error("FVideoIn object is null!");
                return -1;
            }

            object o;
            int hr = captureGraph.FindInterface(PinCategory.Capture, MediaType.Interleaved, (IBaseFilter)this.fVideoIn.Filter, typeof(IAMDroppedFrames).GUID, out o);
            // For example, a device with only a video capture pin fails the interleaved lookup,
            // succeeds on the second one, and returns 0 with that interface.
            if (hr == 0)
            {
                droppedFrames = o as IAMDroppedFrames;
            }
            else
            {
                object o2;
                if (
                    (hr = captureGraph.FindInterface(PinCategory.Capture, MediaType.Video,
                        (IBaseFilter) this.fVideoIn.Filter, typeof (IAMDroppedFrames).GUID, out o2)) == 0)
                {
                    droppedFrames = o2 as IAMDroppedFrames;
                }
                else
                {
                    object o3;
                    if ((hr = captureGraph.FindInterface(PinCategory.Capture, MediaType.AnalogVideo, (IBaseFilter)this.fVideoIn.Filter, typeof(IAMDroppedFrames).GUID, out o3)) == 0)
                    {
                        droppedFrames = o3 as IAMDroppedFrames;
                    }
                }
            }
            return hr;
        }

        /// <summary>
        /// Finds audio output pin
        /// </summary>
        public void FindAudioOutput()
        {
            // Searches only when no audio pin is known yet, for instance when Init's lookup by the
            // audio media type found none. It takes the first output pin offering any accepted
            // major type and marks that pin as used in the pin list. Exceptions are logged, not
            // rethrown.
            if (this.fVideoIn == null)
            {
                logger.Error("FVideoIn object is null!");
                return;
            }

            try
            {
                if (dsAudioOutputPin == null)
                {
                    VFPinList pins = new VFPinList(fVideoIn.Filter);
                    VFEnumMediaType mediaTypes = new VFEnumMediaType();
                    bool f_isFind = false;

                    for (int i = 0; i < pins.Count(); i++)
                    {
                        if (pins.PinInfo(i).dir != PinDirection.Output)
                        {
                            continue;
                        }

                        mediaTypes.Assign(pins[i]);
                        for (int n = 0; n < mediaTypes.Count; n++)
                        {
                            Guid majorType = mediaTypes.Items(n).majorType;
                            // The accepted major types include interleaved and null as well as
                            // audio, so a pin accepted here can also match the video search in
                            // FindVideoOutputPin.
                            if (majorType == MediaType.Audio ||
                                majorType == MediaType.Interleaved ||
                                majorType == MediaType.AnalogAudio ||
                                majorType == MediaType.Null ||
                                majorType == new Guid("36523B13-8EE5-11d1-8CA3-0060B057664A") ||
                                majorType == new Guid("e06d8020-db46-11cf-b4d1-00805f6cbbea") ||
                                majorType == new Guid("e436eb82-524f-11ce-9f53-0020af0ba770") ||
                                majorType == MediaType.Mpeg2Sections)
                            {
                                dsAudioOutputPin = pins[i];
                                pins.Used[i] = true;
                                f_isFind = true;
                                break;
                            }
                        }

                        // Ends the outer pin loop as soon as the inner loop has found a match.
                        if (f_isFind) break;
                    }

                    mediaTypes.Clear();
                    pins.Clear();
                }
            }
            catch (Exception e)
            {
                logger.ErrorException(e.Message, e);
            }
        }

        /// <summary>
        /// Do we have any usable audio pins?
        /// </summary>
        /// <returns></returns>
        public bool HaveAudioOutput()
        {
            // Reports true when an audio pin is already stored, or when some output pin offers one
            // of the major types FindAudioOutput accepts; it doesn't store that pin. Returns false
            // whenever the device filter is null or enumeration throws.
            bool res = dsAudioOutputPin != null;

            if (this.fVideoIn == null)
            {
                logger.Error("FVideoIn object is null!");
                return false;
            }

            try
            {
                if (dsAudioOutputPin == null)
                {
                    VFPinList pins = new VFPinList(fVideoIn.Filter);
                    VFEnumMediaType mediaTypes = new VFEnumMediaType();

                    for (int i = 0; i < pins.Count(); i++)
                    {
                        if (pins.PinInfo(i).dir == PinDirection.Output)
                        {
                            mediaTypes.Assign(pins[i]);
                            for (int n = 0; n < mediaTypes.Count; n++)
                            {
                                Guid majorType = mediaTypes.Items(n).majorType;
                                if (majorType == MediaType.Audio ||
                                    majorType == MediaType.Interleaved ||
                                    majorType == MediaType.AnalogAudio ||
                                    majorType == MediaType.Null ||
                                    majorType == new Guid("36523B13-8EE5-11d1-8CA3-0060B057664A") ||
                                    majorType == new Guid("e06d8020-db46-11cf-b4d1-00805f6cbbea") ||
                                    majorType == new Guid("e436eb82-524f-11ce-9f53-0020af0ba770") ||
                                    majorType == MediaType.Mpeg2Sections)
                                {
                                    res = true;
                                    break;
                                }
                            }

                            // Checked only inside the output-pin branch, so the scan stops at the
                            // first output pin that matched.
                            if (res) break;
                        }
                    }

                    mediaTypes.Clear();
                    pins.Clear();
                }

                return res;
            }
            catch (Exception e)
            {
                logger.ErrorException(e.Message, e);
                return false;
            }
        }

        /// <summary>
        /// Finds video output pin
        /// </summary>
        /// <returns></returns>
        public bool FindVideoOutputPin()
        {
            // Unlike the audio search, this one runs even when a video pin is already set. It
            // overwrites that pin with the first output pin offering video, interleaved, stream,
            // analog-video, null or one of the listed GUID major types. Returns true only when
            // such a pin was found; if none matches, the previous pin stays in place.
            if (this.fVideoIn == null)
            {
                logger.Error("FVideoIn object is null!");
                return false;
            }

            VFPinList pins = new VFPinList(fVideoIn.Filter);
            VFEnumMediaType mediaTypes = new VFEnumMediaType();

            try
            {
                bool res = false;
                for (int i = 0; i < pins.Count(); i++)
                {
                    if (pins.PinInfo(i).dir != PinDirection.Output)
                    {
                        continue;
                    }

                    mediaTypes.Assign(pins[i]);
                    for (int n2 = 0; n2 < mediaTypes.Count; n2++)
                    {
                        Guid majorType = mediaTypes.Items(n2).majorType;
                        if (majorType == MediaType.Video ||
                            majorType == MediaType.Interleaved ||
                            majorType == MediaType.Stream ||
                            majorType == MediaType.AnalogVideo ||
                            majorType == new Guid("36523B13-8EE5-11d1-8CA3-0060B057664A") ||
                            majorType == new Guid("e06d8020-db46-11cf-b4d1-00805f6cbbea") ||
                            majorType == MediaType.Mpeg2Sections ||
                            majorType == new Guid("e436eb82-524f-11ce-9f53-0020af0ba770") ||
                            majorType == MediaType.Null)
                        {
                            dsVideoOutputPin = pins[i];
                            pins.Used[i] = true;
                            res = true;
                            break;
                        }
                    }

                    if (res) break;
                }

                return res && (dsVideoOutputPin != null);
            }
            finally
            {
                // Runs in the finally block, so the enumerators are cleared both on success and
                // when pin enumeration throws.
                mediaTypes.Clear();
                pins.Clear();
            }
        }

        /// <summary>
        /// Gets audio formats
        /// </summary>
        public void GetAudioFormats()
        {
            // Leaves AudioFormats untouched when there is no audio pin. Otherwise it replaces the
            // list's contents with one description per media type the pin enumerates, in
            // enumeration order.
            if (dsAudioOutputPin == null)
            {
                return;
            }

            VFEnumMediaType mt = new VFEnumMediaType();
            mt.Assign(dsAudioOutputPin);

            this.AudioFormats.Clear();
            for (int i = 0; i < mt.Count; i++)
            {
                AudioFormats.Add(mt.MediaDescription(i));
            }
        }

        /// <summary>
        /// Tries to find the device by name
        /// </summary>
        /// <param name="filterGraph"></param>
        /// <param name="mediaDevices"></param>
        /// <param name="readFromats"></param>
        /// <returns></returns>
        public bool Init(IFilterGraph2 filterGraph, MediaDevices mediaDevices, bool readFromats)
        {
            // Requires a non-blank Name. The filter is created from DevicePath when one is set;
            // otherwise it is looked up by Name in the video input category.
            if (string.IsNullOrEmpty(Name.Trim()))
            {
                return false;
            }

            fVideoIn = new DSCatFilter();
            // Attaches the delegate that OnFilterAdded holds at this moment. Delegates are
            // immutable, so handlers added to OnFilterAdded after Init aren't forwarded from the
            // device filter; subscribe before calling Init.
            fVideoIn.OnFilterAdded += OnFilterAdded;
            fVideoIn.Name = Name;
            fVideoIn.FilterCategory = FilterCategory.VideoInputDevice;

            if (string.IsNullOrEmpty(DevicePath))
            {
                fVideoIn.Init(filterGraph);
            }
            else
            {
                this.fVideoIn.InitDeviceByPath(filterGraph, DevicePath);
            }

            // Raised after the filter is created and before any pins are selected, with an empty
            // GUID.
            if (OnDeviceInit != null)
            {
                OnDeviceInit(this, new FilterEventArgs(Name, fVideoIn.Filter, Guid.Empty));
            }

            // find device by name
            if (string.IsNullOrEmpty(DevicePath))
            {
                // Reset first so it stays empty when no enumerated device has exactly this Name.
                // When names are duplicated, the first match wins.
                DeviceID = string.Empty;

                DsDevice[] dsDevices = DsDevice.GetDevicesOfCat(FilterCategory.VideoInputDevice, true);
                for (int i = 0; i < dsDevices.Length; i++)
                {
                    DsDevice dev = dsDevices[i];

                    if (dev.Name == Name)
                    {
                        DeviceID = dev.DevicePath;
                        break;
                    }
                }
            }
            else
            {
                DeviceID = DevicePath;
            }

            // The first free video output and the first free audio output of the device filter are
            // taken here. Either may be null; FindVideoOutputPin and FindAudioOutput can search
            // again using wider lists of types.
            fAudioOutputPin = null;
            dsVideoOutputPin = null;
            dsVideoOutputPin = VisioForge.Shared.Helpers.FilterHelper.GetFreePinWithMediaType(this.fVideoIn.Filter, PinDirection.Output, MediaType.Video);
            fAudioOutputPin = (IPin)dsVideoIn.GetFreePinByMediaType(PinDirection.Output, MediaType.Audio);

            // With readFromats set, only the format cache is filled and no format is applied, so
            // VideoInWidth, VideoInHeight and VideoInFrameRate keep their earlier values.
            if (readFromats)
            {
                GetVideoFormats(mediaDevices);
                return (this.fVideoIn.Filter != null);
            }

            // res receives SetVideoFormat's RAW flag, which is true only for formats whose name
            // contains "8 bit YUV".
            bool res;
            this.SetVideoFormat(VideoFormat, mediaDevices, out res);
            if (res)
            {
                fYUVFilter = new DSBaseFilter();
                fYUVFilter.Name = "YUV2RGB (HDYC)";
                // If the converter filter can't be created, the device's own video pin stays in
                // fVideoOutputPin and Init still succeeds.
                if (fYUVFilter.InitCLSID(filterGraph, DSFilterInitInfoConsts.VFYUV2RGB))
                {
                    // Returns false when the converter can't be connected to the device pin.
                    // fVideoIn and fYUVFilter stay assigned, so Clear still releases them.
                    if (fYUVFilter.ConnectIn(filterGraph, fVideoOutputPin, false, false, null) != 0)
                    {
                        logger.Error("Unable to connect YUY2RGB filter to Decklink device.");
                        return false;
                    }

                    // The device pin reference is released before fVideoOutputPin is overwritten
                    // with the converter's output, so later connections start after the
                    // conversion.
                    Marshal.ReleaseComObject(fVideoOutputPin);
                    fYUVFilter.GetOut(out fVideoOutputPin);
                }
            }

            // Success here means only that a device filter exists; it doesn't report whether a
            // format was applied.
            return (this.fVideoIn.Filter != null);
        }

        /// <summary>
        /// Creates a sample grabber with OneShot off and BufferSamples on, routes its buffer
        /// callback to HandleOnBufferCB, and connects it directly after the current video pin. On
        /// success, the grabber's output becomes the new video pin. The media type string is
        /// applied before connecting, and FillMediaType runs whether or not the connection
        /// succeeded.
        /// </summary>
        private void ConnectRAWSampleGrabber(IFilterGraph2 filterGraph, string mediaType)
        {
            DSSampleGrabber grabber = new DSSampleGrabber();
            grabber.Name = "RAW video grabber";
            fVideoSampleGrabber = grabber;

            fVideoSampleGrabber.Init(filterGraph);
            fVideoSampleGrabber.OneShot = false;
            fVideoSampleGrabber.BufferSamples = true;
            // Removing the handler before adding it keeps exactly one subscription on this
            // grabber.
            fVideoSampleGrabber.OnBufferCB -= HandleOnBufferCB;
            fVideoSampleGrabber.OnBufferCB += HandleOnBufferCB;
            fVideoSampleGrabber.MethodToCall = 1;
            fVideoSampleGrabber.MediaTypeFilled = false;
            fVideoSampleGrabber.SetMediaType(mediaType);
            fVideoSampleGrabber.ApplyParameters();

            int hr = fVideoSampleGrabber.ConnectDirectIn(filterGraph, dsVideoOutputPin);
            if (hr == 0)
            {
                if (dsVideoOutputPin != null)
                {
                    Marshal.ReleaseComObject(dsVideoOutputPin);
                    dsVideoOutputPin = null;
                }

                fVideoSampleGrabber.GetOut(out fVideoOutputPin);
            }
            else
            {
                // On failure the previous video pin stays current and is not released.
                logger.Error("Unable to connect video sample grabber");
            }

            fVideoSampleGrabber.FillMediaType();
        }

        /// <summary>
        /// Wraps each grabbed buffer in VideoFrameBufferEventArgs tagged RGB24 and input stream
        /// type, and raises OnVideoFrameBufferRAW only when someone is subscribed. SampleTime is
        /// multiplied by 1000 and truncated for both timestamps, so 0.0405 becomes 40. Any
        /// exception, including one thrown by a subscriber, is discarded and never reaches the
        /// grabber callback.
        /// </summary>
        private void HandleOnBufferCB(object sender, SampleGrabberBufferCBEventArgs e)
        {
            try
            {
                if (this.OnVideoFrameBufferRAW != null)
                {
                    bool sflag = false;
                    VideoFrameBufferEventArgs buffer = new VideoFrameBufferEventArgs(e.Buffer, e.BufferLen, e.Width,
                        e.Height, 0, RAWImageColorSpace.RGB24, 0, (long) (e.SampleTime * 1000),
                        (long) (e.SampleTime * 1000), ref sflag, VFVideoStreamType.Input);

                    this.OnVideoFrameBufferRAW(this, buffer);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns the informatino about the Decklink device
        /// </summary>
        /// <param name="device"></param>
        /// <param name="info"></param>
        public static void DecklinkKSInfo(DsDevice device, ref DecklinkDeviceInfo info)
        {
            // Builds a throwaway filter graph only to instantiate the device from its moniker and
            // query the IKsDeckLink interface. info receives the persistent and topological IDs
            // only when that interface is available; otherwise it is left as passed in.
            IFilterGraph2 graph = (IFilterGraph2)new FilterGraph();
            IBaseFilter temp_filter = null;
            int hr;

            hr = graph.AddSourceFilterForMoniker(device.Mon, null, device.Name, out temp_filter);
            // Execution continues only for 0 or the one other listed code; any other HRESULT
            // returns without filling info.
            if ((hr != 0) && (hr != 262701))
            {
                return;
            }

            if (temp_filter == null)
            {
                return;
            }

            try
            {
                IKsDeckLink id = temp_filter as IKsDeckLink;

                // The as-cast yields null when the filter doesn't implement the interface, which
                // is not treated as an error. Exceptions from the ID calls are logged as warnings
                // with the device's name and path.
                if (id != null)
                {
                    uint persistent_id;
                    id.GetPersistentID(out persistent_id);
                    uint topology_id;
                    id.GetTopologicalID(out topology_id);
                    info.FillIDs(persistent_id, topology_id);
                }
            }
            catch (Exception e)
            {
                logger.WarnException(@"Unable to use IKsDeckLinkCapture interface on " + device.FriendlyName + " (" + device.DevicePath + ")", e);
            }
            finally
            {
                // Once the filter has been added, the filter and the graph are released on every
                // path, whether or not IDs were read.
                Marshal.ReleaseComObject(temp_filter);
                temp_filter = null;

                Marshal.ReleaseComObject(graph);
                graph = null;
            }
        }

        /// <summary>
        /// Builds a readable label for the video pin's capabilities from each VideoInfoHeader's bit
        /// depth, frame height and frame time. The loop overwrites s and mediaType on every
        /// capability, so the result describes the last capability with a recognised height. An
        /// empty string comes back when the capability count can't be read or the caps structure
        /// size differs.
        /// </summary>
        private string GetVideoFormat(out AMMediaType mediaType)
        {
            mediaType = null;
            string s = string.Empty;

            DirectShowLib.IAMStreamConfig iamStreamConfig = this.fVideoOutputPin as IAMStreamConfig;

            int maxvideocount;
            int maxvideosize;
            if (iamStreamConfig.GetNumberOfCapabilities(out maxvideocount, out maxvideosize) != 0)
            {
                return s;
            }

            // The caps buffer is allocated with VideoStreamConfigCaps' size, so a driver reporting
            // any other size is refused rather than read.
            if ((Marshal.SizeOf(typeof(VideoStreamConfigCaps)) != maxvideosize))
            {
                return s;
            }

            for (int i = 0; i < maxvideocount; i++)
            {
                IntPtr svccaps = Marshal.AllocCoTaskMem(Marshal.SizeOf(typeof(VideoStreamConfigCaps)));
                int hr = iamStreamConfig.GetStreamCaps(i, out mediaType, svccaps);
                if (hr != 0)
                {
                    Marshal.FreeCoTaskMem(svccaps);
                    continue;
                }
                VideoStreamConfigCaps svc = (VideoStreamConfigCaps)Marshal.PtrToStructure(svccaps, typeof(VideoStreamConfigCaps));
                VideoInfoHeader pVih = (VideoInfoHeader)Marshal.PtrToStructure(mediaType.formatPtr, typeof(VideoInfoHeader));
                // AvgTimePerFrame is in 100-nanosecond units. For example, 400000 gives 10000000 /
                // 400000 = 25 fps, and 333667 gives about 29.97.
                float ffps = 10000000.0f / pVih.AvgTimePerFrame;

                string mode = "";
                // Bit counts other than 16, 20 and 30 give an empty mode text, but the resolution
                // part of the label is still produced.
                if (pVih.BmiHeader.BitCount == 16)
                {
                    mode = "8 bit 4:2:2 YUV";
                }
                else
                {
                    if (pVih.BmiHeader.BitCount == 20)
                    {
                        mode = "10 bit 4:2:2 YUV";
                    }
                    else
                    {
                        if (pVih.BmiHeader.BitCount == 30)
                        {
                            mode = "10 bit 4:4:4 RGB";
                        }
                        else
                        {
                            mode = "";
                        }
                    }
                }

                if (pVih.BmiHeader.Height == 486)
                {
                    if (pVih.AvgTimePerFrame == 417083)
                    {
                        s = String.Format("NTSC - {0} (3:2 pulldown removal)", mode);
                    }
                    else
                    {
                        s = String.Format("NTSC - {0}", mode);
                    }
                }
                else
                {
                    if (pVih.BmiHeader.Height == 576)
                    {
                        s = String.Format("PAL - {0}", mode);
                    }
                    else
                    {
                        if (pVih.BmiHeader.Height == 720)
                        {
                            // Rates whose fractional part exceeds 0.01 are printed with two
                            // decimals; others use the culture's default "F" format. For example,
                            // 29.97 leaves 0.97 and takes "F2".
                            if (ffps - (int)ffps > 0.01)
                                s = String.Format("HD 720p {0} - {1}", ffps.ToString("F2"), mode);
                            else
                                s = String.Format("HD 720p {0} - {1}", ffps.ToString("F"), mode);
                        }
                        else
                        {
                            if (pVih.BmiHeader.Height == 1080)
                            {
                                // At 1080 lines, rates from 25 up to but not including 50 are
                                // labelled interlaced and shown doubled. A 29.97 fps entry reads
                                // "HD 1080i 59.94 - " followed by the mode.
                                if (ffps >= 25 && ffps < 50)
                                {
                                    if (ffps - (int)ffps > 0.01)
                                        s = string.Format("HD 1080i {0} - {1}", (ffps * 2).ToString("F2"), mode);
                                    else
                                        s = string.Format("HD 1080i {0} - {1}", (ffps * 2).ToString("F"), mode);
                                }
                                else
                                {
                                    if (ffps - (int)ffps > 0.01)
                                        s = String.Format("HD 1080p {0} - {1}", ffps.ToString("F2"), mode);
                                    else
                                        s = String.Format("HD 1080p {0} - {1}", ffps.ToString("F"), mode);
                                }
                            }
                            else
                            {
                                // Heights other than the ones handled here leave s as an earlier
                                // capability set it.
                                if (pVih.BmiHeader.Height == 1556)
                                {
                                    if (ffps - (int)ffps > 0.01)
                                        s = String.Format("2K 1556p {0} - {1}", ffps.ToString("F2"), mode);
                                    else
                                        s = String.Format("2K 1556p {0} - {1}", ffps.ToString("F"), mode);
                                }
                            }
                        }
                    }
                }

                // The caps buffer is freed at the end of each successful iteration, just as on the
                // failure path above.
                Marshal.FreeCoTaskMem(svccaps);
            }

            return s;
        }

        /// <summary>
        /// Disposes object
        /// </summary>
        public void Dispose()
        {
            // Finalization is suppressed after Clear, so the destructor won't run Clear a second
            // time.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposes object
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            // Both disposing paths call Clear, and any exception it throws is swallowed. In that
            // case m_disposed stays false, so a later call tries again.
            try
            {
                if (!m_disposed)
                {
                    Clear();
                    m_disposed = true;
                }
            }
            catch
            {
            }
        }

        #endregion
    }
}
