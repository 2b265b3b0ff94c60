/*
 * Lists DirectShow video and audio capture devices and Decklink hardware as info objects whose
 * details are filled only on request. FillDevices walks the stored DsDevice arrays and the ASIO
 * names, creating info entries and subscribing handlers to their OnInitiateRequired event. When an
 * entry raises that event, its handler finds the matching DsDevice by name and builds a temporary
 * DirectShow graph to read formats, frame rates, lines and property pages, then releases the
 * graph. A DeckLinkDeviceStorage, created on demand and shared by the Decklink methods, supplies
 * output devices and video modes, which DecklinkGetFormats expands into pixel-format variants.
 * Dispose releases the storage and the device arrays once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

using VisioForge.MediaFramework.Helpers;
using VisioForge.MediaFramework.Classes;
using VisioForge.MediaFramework.Decklink;
using DirectShowLib;
using VisioForge.Types;
using NLog;
using DSHelper = VisioForge.MediaFramework.Helpers.DSHelper;

namespace VisioForge.MediaFramework
{
    /// <summary>
    /// Information about miltimedia devices: video and audio capture, outputs etc.
    /// </summary>
    public partial class MediaDevices : IDisposable
    {
        #region Logger

        /// <summary>
        /// Static, so one logger serves all instances; every catch block in this class that logs
        /// writes here.
        /// </summary>
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        #endregion
        #region iVars

        /// <summary>
        /// Raw DirectShow video capture list. FillDevices scans it twice, first for plain devices
        /// and then for Blackmagic ones, and two handlers look devices up in it by name. It must be
        /// non-null before FillDevices runs, because foreach over a null array throws.
        /// </summary>
        private DsDevice[] dsVideoCaptureDevices;

        /// <summary>
        /// Raw audio capture list, the source both for AudioCaptureDevices entries and for the name
        /// lookup in info_OnInitiateRequired.
        /// </summary>
        private DsDevice[] dsAudioCaptureDevices;

        /// <summary>
        /// Within this class it is only exposed through DSAudioOutputDevices and handed to
        /// FilterHelper.Clear on dispose.
        /// </summary>
        private DsDevice[] dsAudioOutputDevices;

        /// <summary>
        /// Within this class it is only exposed through DSTVTunerList and handed to
        /// FilterHelper.Clear on dispose.
        /// </summary>
        private DsDevice[] dsTVTunerList;

        /// <summary>
        /// Returns list of video capture devices.
        /// </summary>
        public List<VideoCaptureDeviceInfo> VideoCaptureDevices { get; private set; }

        /// <summary>
        /// Returns list of audio capture devices.
        /// </summary>
        public List<AudioCaptureDeviceInfo> AudioCaptureDevices { get; private set; }

        /// <summary>
        /// Returns list of Decklink devices.
        /// </summary>
        public List<DecklinkDeviceInfo> DecklinkDevices { get; private set; }

        /// <summary>
        /// Returns original video capture device list.
        /// </summary>
        public DsDevice[] DSVideoCaptureDevices
        {
            // Returns the field itself rather than a copy, so callers share the array that Clear
            // later passes to FilterHelper.Clear.
            get { return dsVideoCaptureDevices; }
        }

        /// <summary>
        /// Returns original audio capture device list.
        /// </summary>
        public DsDevice[] DSAudioCaptureDevices
        {
            get { return dsAudioCaptureDevices; }
        }

        /// <summary>
        /// Returns original audio output device list.
        /// </summary>
        public DsDevice[] DSAudioOutputDevices
        {
            get { return dsAudioOutputDevices; }
        }

        /// <summary>
        /// Returns original TV tuners list.
        /// </summary>
        public DsDevice[] DSTVTunerList
        {
            get { return dsTVTunerList; }
        }

        #endregion

        #region Fill information

        /// <summary>
        /// Fills information about all devices.
        /// </summary>
        private void FillDevices()
        {
            // First pass: every video device except the screen source, Decklink and Blackmagic
            // names becomes a VideoCaptureDeviceInfo whose details are filled lazily.
            DsDevice[] devs = dsVideoCaptureDevices;

            foreach (DsDevice d in devs)
            {
                // skip virtual VSVFilter SDK device (Screen Capture)
                if (d.Name == "VisioForge Screen Source")
                {
                    continue;
                }

                // String.Contains is ordinal and case-sensitive, so only names with this exact
                // casing are excluded.
                if (d.Name.Contains("Decklink"))
                {
                    continue;
                }

                // Blackmagic-named devices are kept out of the plain video list; the third pass
                // below adds them as Decklink inputs instead.
                if (d.Name.Contains("Blackmagic"))
                {
                    continue;
                }

                VideoCaptureDeviceInfo info = new VideoCaptureDeviceInfo(d.Name);

                // Details are not read here; the entry raises OnInitiateRequired when it needs
                // them, and info_OnInitiateRequired2 then builds a graph for it.
                info.OnInitiateRequired += new EventHandler<EventArgs>(info_OnInitiateRequired2);

                VideoCaptureDevices.Add(info);
            }

            // Second pass: audio devices, skipping the same Decklink and Blackmagic names, each
            // with the audio handler attached.
            devs = dsAudioCaptureDevices;
            foreach (DsDevice d in devs)
            {
                // skip Decklink card with IDirectShowFilter
                if (d.Name.Contains("Decklink"))
                {
                    continue;
                }

                if (d.Name.Contains("Blackmagic"))
                {
                    continue;
                }

                AudioCaptureDeviceInfo info = new AudioCaptureDeviceInfo(d.Name);

                info.OnInitiateRequired += new EventHandler<EventArgs>(info_OnInitiateRequired);

                AudioCaptureDevices.Add(info);
            }

            // Third pass over the same video array: each device whose name contains "Blackmagic"
            // becomes a Decklink input entry (dmIn).
            devs = dsVideoCaptureDevices;
            foreach (DsDevice device in devs)
            {
                if (device.Name.Contains("Blackmagic"))
                {
                    // Decklink with KS filters
                    DecklinkDeviceInfo info = new DecklinkDeviceInfo(device.Name, VFDecklinkDeviceMode.dmIn);
                    info.OnInitiateRequired += new EventHandler<EventArgs>(info_OnInitiateRequired3);
                    // The info is passed by ref, so the object added below is whatever
                    // DecklinkKSInfo leaves in the variable.
                    DSDecklinkSource.DecklinkKSInfo(device, ref info);
                    DecklinkDevices.Add(info);
                }
            }

            // For ASIO
            List<string> devicesASIO = DSASIOInput.GetDevices();
            // ASIO names from DSASIOInput become audio entries prefixed "ASIO: ", so a device
            // named X is listed as "ASIO: X". No OnInitiateRequired handler is attached to these,
            // so they are never looked up in dsAudioCaptureDevices.
            foreach (var d in devicesASIO)
            {
                AudioCaptureDeviceInfo info = new AudioCaptureDeviceInfo("ASIO: " + d);

                AudioCaptureDevices.Add(info);
            }
        }

        /// <summary>
        /// Audio handler: matches the sender to a DsDevice by exact name using First, so among
        /// devices that share a name the first is always used. It then lets FillAudioDeviceInfo
        /// fill the sender in place.
        /// </summary>
        void info_OnInitiateRequired(object sender, EventArgs e)
        {
            AudioCaptureDeviceInfo deviceInfo = (AudioCaptureDeviceInfo)sender;
            DsDevice dev3 = dsAudioCaptureDevices.First(_d => _d.Name == deviceInfo.Name);
            FillAudioDeviceInfo(dev3, ref deviceInfo);
        }

        /// <summary>
        /// Video handler: returns early for Blackmagic names, which are handled by the Decklink
        /// path, and otherwise fills the sender from the matching video device.
        /// </summary>
        void info_OnInitiateRequired2(object sender, EventArgs e)
        {
            VideoCaptureDeviceInfo deviceInfo = (VideoCaptureDeviceInfo)sender;
            if (deviceInfo.Name.Contains("Blackmagic"))
            {
                return;
            }

            DsDevice dev = dsVideoCaptureDevices.First(_d => _d.Name == deviceInfo.Name);
            FillDeviceInfo(dev, ref deviceInfo);
        }

        /// <summary>
        /// Decklink handler, attached both to dmIn entries from FillDevices and to dmOut entries
        /// from GetDecklinkDevices. It acts only on names containing "Blackmagic", looking them up
        /// among the video capture devices; any other entry is left unchanged.
        /// </summary>
        void info_OnInitiateRequired3(object sender, EventArgs e)
        {
            DecklinkDeviceInfo deviceInfo = (DecklinkDeviceInfo)sender;
            if (deviceInfo.Name.Contains("Blackmagic"))
            {
                // Decklink with KS filters
                DsDevice dev = dsVideoCaptureDevices.First(_d => _d.Name == deviceInfo.Name);
                FillDecklinkDeviceInfoViaKS(dev, ref deviceInfo);
            }
        }

        #endregion

        #region Fill device

        /// <summary>
        /// Fills Decklink device information.
        /// </summary>
        private void FillDecklinkDeviceInfoViaLibrary(DsDevice device, ref DecklinkDeviceInfo info)
        {
            // Without a storage object the method returns and leaves info untouched.
            if (this.decklinkDeviceStorage == null)
            {
                return;
            }

            bool audioCapture = true;

            List<DecklinkVideoFormat> list = new List<DecklinkVideoFormat>();

            // Only the video modes of Devices[0] are read, whichever device is passed in. If the
            // storage holds no devices, the list stays empty and Fill still runs.
            if (this.decklinkDeviceStorage.Devices.Count > 0)
            {
                if (this.decklinkDeviceStorage.Devices[0].VideoModes.Any())
                {
                    foreach (DecklinkVideoFormat t in this.decklinkDeviceStorage.Devices[0].VideoModes)
                    {
                        list.Add(t);
                    }
                }

                list.Sort();
            }

            // The audio-capture flag is fixed at true, and the audio format list passed is always
            // empty.
            info.Fill(device.DevicePath, VFDecklinkDeviceMode.dmIn, audioCapture, list, new List<string>());
        }

        /// <summary>
        /// Fills Decklink device information.
        /// </summary>
        private void FillDecklinkDeviceInfoViaKS(DsDevice device, ref DecklinkDeviceInfo info)
        {
            // The outer catch logs and swallows any failure, so info can be left partly or wholly
            // unfilled and the caller gets no signal.
            try
            {
                // A fresh graph and builder are created on each call and released in the finally
                // block below.
                IFilterGraph2 filterGraph = (IFilterGraph2)new FilterGraph();
                ICaptureGraphBuilder2 captureGraphBuilder = (ICaptureGraphBuilder2)new CaptureGraphBuilder2();

                try
                {

                    DSDecklinkSource videoSource = new DSDecklinkSource();
                    
                    // Binds the builder to this graph before the source is initialised in it.
                    captureGraphBuilder.SetFiltergraph(filterGraph);

                    videoSource.Name = device.Name;

                    // Passes this MediaDevices instance into Init along with the graph.
                    videoSource.Init(filterGraph, this, true);

                    bool haveAudioOutput = videoSource.HaveAudioOutput();

                    #region Video formats

                    List<DecklinkVideoFormat> videoList = new List<DecklinkVideoFormat>();
                    // Removes duplicates by the format type's own equality, keeping first
                    // occurrences, then sorts with the default comparer.
                    foreach (DecklinkVideoFormat format in videoSource.VideoFormats)
                    {
                        if (videoList.IndexOf(format) == -1)
                        {
                            videoList.Add(format);
                        }
                    }

                    videoList.Sort();

                    #endregion

                    #region Audio formats

                    List<string> audioList = new List<string>();

                    foreach (string format2 in videoSource.AudioFormats)
                    {
                        if (audioList.IndexOf(format2) == -1)
                        {
                            audioList.Add(format2);
                        }
                    }

                    audioList.Sort();

                    #endregion

                    info.Fill(device.DevicePath, VFDecklinkDeviceMode.dmIn, haveAudioOutput, videoList, audioList);

                    // Probes six property-page kinds on the video input filter. FillDialogs
                    // receives them in the order source, format, display, TV tuner, capture,
                    // crossbar, and the other two fill methods use the same order.
                    bool vc_PP_source = DSHelper.HaveFilterPropertyPage(videoSource.dsVideoIn.Filter, VFPropertyPage.vfppSource);
                    bool vc_PP_format = DSHelper.HaveFilterPropertyPage(videoSource.dsVideoIn.Filter, VFPropertyPage.vfppFormat);
                    bool vc_PP_display = DSHelper.HaveFilterPropertyPage(videoSource.dsVideoIn.Filter, VFPropertyPage.vfppDisplay);
                    bool vc_PP_display2 = DSHelper.HaveFilterPropertyPage(videoSource.dsVideoIn.Filter, VFPropertyPage.vfppTVTuner);
                    bool vc_PP_display3 = DSHelper.HaveFilterPropertyPage(videoSource.dsVideoIn.Filter, VFPropertyPage.vfppCrossbar);
                    bool vc_PP_capture = DSHelper.HaveFilterPropertyPage(videoSource.dsVideoIn.Filter, VFPropertyPage.vfppCapture);

                    info.FillDialogs(vc_PP_source, vc_PP_format, vc_PP_display, vc_PP_display2, vc_PP_capture, vc_PP_display3);

                    // The source is cleared and disposed before the finally block releases the
                    // graph it was built in.
                    videoSource.Clear();
                    videoSource.Dispose();
                    videoSource = null;

                }
                finally
                {
                    // Releasing in finally frees the graph and builder whether or not probing
                    // threw.
                    Marshal.ReleaseComObject(filterGraph);
                    filterGraph = null;

                    Marshal.ReleaseComObject(captureGraphBuilder);
                    captureGraphBuilder = null;
                }
            }
            catch (Exception e)
            {
                logger.Error(e);
            }
        }

        /// <summary>
        /// Fills video capture device information.
        /// </summary>
        private void FillDeviceInfo(DsDevice device, ref VideoCaptureDeviceInfo info)
        {
            // Follows the same pattern as the Decklink version: a temporary graph, reading the
            // source, filling info, then releasing everything; errors are only logged.
            try
            {
                IFilterGraph2 filterGraph = (IFilterGraph2)new FilterGraph();
                ICaptureGraphBuilder2 captureGraphBuilder = (ICaptureGraphBuilder2)new CaptureGraphBuilder2();

                try
            {
                DSVideoCaptureSource videoCaptureSource = new DSVideoCaptureSource();

                    captureGraphBuilder.SetFiltergraph(filterGraph);

                    videoCaptureSource.Name = device.Name;
                    videoCaptureSource.VideoCaptureMode = false;
                    videoCaptureSource.DirectCapture = false;
                    // Device profiles are loaded from resources again on every call.
                    videoCaptureSource.DevicesProfiles = DSDeviceProfile.LoadDeviceProfilesFromRES();
                    videoCaptureSource.TempMode = true;

                    bool tunerditect = false;
                    IAMCrossbar crossbar;
                    // Init hands back a crossbar interface. It is held until the formats have been
                    // read, and its presence alone then sets tunerditect.
                    videoCaptureSource.Init(filterGraph, captureGraphBuilder, out crossbar, this, false, false);
                    // The TV tuner interface is fetched and released at once; the tuner value
                    // given to Fill comes from videoCaptureSource.TVTuner instead.
                    videoCaptureSource.GetTVTunerInterfaces(captureGraphBuilder, out IAMTVTuner tvTuner);
                    if (tvTuner != null)
                    {
                        Marshal.ReleaseComObject(tvTuner);
                        tvTuner = null;
                    }

                    bool haveAudioOutput = videoCaptureSource.HaveAudioOutput();

                    #region Video formats

                    List<string> videoList = new List<string>();
                // Removes duplicates and sorts, keeping first occurrences; for example
                // ["B","A","B"] becomes ["B","A"] and then ["A","B"].
                foreach (string format in videoCaptureSource.VideoFormats)
                {
                        if (videoList.IndexOf(format) == -1)
                        {
                            videoList.Add(format);
                        }
                    }

                    videoList.Sort();

                    #endregion

                    #region Frame rates

                    List<string> allFrameRates = new List<string>();
                // Frame rates are strings, so the sort is textual rather than numeric:
                // ["5","30","25"] sorts to ["25","30","5"].
                foreach (string frameRate in videoCaptureSource.VideoFrameRates)
                {
                        if (allFrameRates.IndexOf(frameRate) == -1)
                        {
                            allFrameRates.Add(frameRate);
                        }
                    }

                    allFrameRates.Sort();

                    #endregion

                    #region Audio formats

                    List<string> audioList = new List<string>();

                foreach (string format in videoCaptureSource.AudioFormats)
                {
                        if (audioList.IndexOf(format) == -1)
                        {
                            audioList.Add(format);
                        }
                    }

                    audioList.Sort();

                    #endregion

                    // A crossbar is treated as the tuner sign; it is released before Fill so no
                    // COM reference outlives this method.
                    if (crossbar != null)
                    {
                        tunerditect = true;
                        Marshal.ReleaseComObject(crossbar);
                        crossbar = null;
                    }

                    // Passes the device ID and type as the source reported them, not
                    // device.DevicePath as the other fill methods do.
                    info.Fill(videoCaptureSource.DeviceID, videoCaptureSource.DeviceType, videoCaptureSource.TVTuner, haveAudioOutput, tunerditect, videoList, allFrameRates, audioList);

                    bool vc_PP_source = DSHelper.HaveFilterPropertyPage(videoCaptureSource.dsVideoIn.Filter, VFPropertyPage.vfppSource);
                    bool vc_PP_format = DSHelper.HaveFilterPropertyPage(videoCaptureSource.dsVideoIn.Filter, VFPropertyPage.vfppFormat);
                    bool vc_PP_display = DSHelper.HaveFilterPropertyPage(videoCaptureSource.dsVideoIn.Filter, VFPropertyPage.vfppDisplay);
                    bool vc_PP_display2 = DSHelper.HaveFilterPropertyPage(videoCaptureSource.dsVideoIn.Filter, VFPropertyPage.vfppTVTuner);
                    bool vc_PP_capture = DSHelper.HaveFilterPropertyPage(videoCaptureSource.dsVideoIn.Filter, VFPropertyPage.vfppCapture);
                    bool vc_PP_display3 = DSHelper.HaveFilterPropertyPage(videoCaptureSource.dsVideoIn.Filter, VFPropertyPage.vfppCrossbar);

                    info.FillDialogs(vc_PP_source, vc_PP_format, vc_PP_display, vc_PP_display2, vc_PP_capture, vc_PP_display3);

                    // The capture source is torn down before the finally block releases the graph
                    // and builder.
                    videoCaptureSource.Clear();
                    videoCaptureSource.Dispose();
                    videoCaptureSource = null;
            }
            finally
            {
                    Marshal.ReleaseComObject(filterGraph);
                    filterGraph = null;

                    Marshal.ReleaseComObject(captureGraphBuilder);
                    captureGraphBuilder = null;
                }
            }
            catch (Exception e)
            {
                logger.Error(e);
            }
        }

        /// <summary>
        /// Fills audio capture device information.
        /// </summary>
        private void FillAudioDeviceInfo(DsDevice device, ref AudioCaptureDeviceInfo info)
        {
            // Follows the same temporary-graph pattern for an audio input: lines and formats are
            // read, de-duplicated, sorted and stored, and errors are logged.
            try
            {
                IFilterGraph2 filterGraph = (IFilterGraph2)new FilterGraph();
                ICaptureGraphBuilder2 captureGraphBuilder = (ICaptureGraphBuilder2)new CaptureGraphBuilder2();

                try
            {
                DSAudioInput audioCaptureSource = new DSAudioInput();

                    captureGraphBuilder.SetFiltergraph(filterGraph);

                audioCaptureSource.Name = device.Name;
                    // Unlike the video sources, Init here takes only the graph; the builder is
                    // bound to the graph but not passed in.
                    audioCaptureSource.Init(filterGraph);

                #region Lines

                List<string> lineList = new List<string>();
                // Input lines are de-duplicated with first occurrences kept, then sorted.
                foreach (string line in audioCaptureSource.GetLines())
                {
                        if (lineList.IndexOf(line) == -1)
                        {
                            lineList.Add(line);
                        }
                    }

                    lineList.Sort();

                    #endregion

                    #region Formats

                    List<string> formatList = new List<string>();

                foreach (string format in audioCaptureSource.GetFormats())
                {
                        if (formatList.IndexOf(format) == -1)
                        {
                            formatList.Add(format);
                        }
                    }

                    formatList.Sort();

                    #endregion

                // The argument order here is lines, formats, device path, which differs from the
                // video Fill.
                info.Fill(lineList, formatList, device.DevicePath);

                    // Probes the same six property-page kinds on the audio filter and passes them
                    // to FillDialogs in the order used elsewhere.
                    bool ac_PP_source = DSHelper.HaveFilterPropertyPage(audioCaptureSource.Filter, VFPropertyPage.vfppSource);
                    bool ac_PP_format = DSHelper.HaveFilterPropertyPage(audioCaptureSource.Filter, VFPropertyPage.vfppFormat);
                    bool ac_PP_display = DSHelper.HaveFilterPropertyPage(audioCaptureSource.Filter, VFPropertyPage.vfppDisplay);
                    bool ac_PP_display2 = DSHelper.HaveFilterPropertyPage(audioCaptureSource.Filter, VFPropertyPage.vfppTVTuner);
                    bool ac_PP_capture = DSHelper.HaveFilterPropertyPage(audioCaptureSource.Filter, VFPropertyPage.vfppCapture);
                    bool ac_PP_display3 = DSHelper.HaveFilterPropertyPage(audioCaptureSource.Filter, VFPropertyPage.vfppCrossbar);

                    info.FillDialogs(ac_PP_source, ac_PP_format, ac_PP_display, ac_PP_display2, ac_PP_capture, ac_PP_display3);

                    audioCaptureSource.Clear();
                    audioCaptureSource.Dispose();
                    audioCaptureSource = null;
                }
                finally
                {
                    Marshal.ReleaseComObject(filterGraph);
                    filterGraph = null;

                    Marshal.ReleaseComObject(captureGraphBuilder);
                    captureGraphBuilder = null;
                }
            }
            catch (Exception e)
            {
                logger.Error(e);
            }
        }

        #endregion

        #region Decklink - new

        /// <summary>
        /// Shared Decklink storage. It is created lazily by InitDecklinkDevices, GetDecklinkDevices
        /// and each DecklinkGetFormats overload, and Clear disposes it and sets it to null.
        /// </summary>
        private DeckLinkDeviceStorage decklinkDeviceStorage;

        /// <summary>
        /// Creates Decklink device storage and adds Decklink output devices.
        /// </summary>
        private void InitDecklinkDevices()
        {
            // Creates the storage if needed and then enumerates; the true or false result of
            // GetDecklinkDevices is ignored here.
            if (this.decklinkDeviceStorage == null)
            {
                this.decklinkDeviceStorage = new DeckLinkDeviceStorage();
            }

            GetDecklinkDevices();
        }

        /// <summary>
        /// Enumerates Decklink devices and adds them to the device list.
        /// </summary>
        /// <returns>false if no devices found or an error occurred.</returns>
        private bool GetDecklinkDevices()
        {
            try
            {
                if (this.decklinkDeviceStorage == null)
                {
                    this.decklinkDeviceStorage = new DeckLinkDeviceStorage();
                }

                // Enumerate runs on every call and entries are appended to DecklinkDevices without
                // clearing the list, so a second call adds each output device again.
                this.decklinkDeviceStorage.Enumerate();
                if (this.decklinkDeviceStorage.Devices.Count == 0)
                {
                    return false;
                }

                foreach (DeckLinkDevice deckLinkDevice in this.decklinkDeviceStorage.Devices)
                {
                    // Storage devices are listed as outputs (dmOut), with the Decklink handler
                    // attached.
                    DecklinkDeviceInfo deviceInfo = new DecklinkDeviceInfo(deckLinkDevice.Name, VFDecklinkDeviceMode.dmOut);
                    deviceInfo.OnInitiateRequired += new EventHandler<EventArgs>(info_OnInitiateRequired3);

                    this.DecklinkDevices.Add(deviceInfo);
                }
            }
            catch
            {
                // Any exception returns false, and entries added before the failure stay in
                // DecklinkDevices.
                return false;
            }

            return true;
        }

        /// <summary>
        /// Fills formats for every device. Enumeration happens only when the storage is newly
        /// created here; an existing storage is reused without enumerating again.
        /// </summary>
        public bool DecklinkGetFormats()
        {
            try
            {
                if (this.decklinkDeviceStorage == null)
                {
                    this.decklinkDeviceStorage = new DeckLinkDeviceStorage();

                    this.decklinkDeviceStorage.Enumerate();
                    if (this.decklinkDeviceStorage.Devices.Count == 0)
                    {
                        return false;
                    }
                }

                this.decklinkDeviceStorage.FillFormats();

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Looks up the device by exact name. If nothing matches, nothing is filled and the method
        /// still returns true.
        /// </summary>
        public bool DecklinkGetFormats(string deviceName)
        {
            try
            {
                if (this.decklinkDeviceStorage == null)
                {
                    this.decklinkDeviceStorage = new DeckLinkDeviceStorage();

                    this.decklinkDeviceStorage.Enumerate();
                    if (this.decklinkDeviceStorage.Devices.Count == 0)
                    {
                        return false;
                    }
                }

                foreach (DeckLinkDevice deckLinkDevice in this.decklinkDeviceStorage.Devices)
                {
                    if (deviceName == deckLinkDevice.Name)
                    {
                        // Stops at the first device with this name.
                        this.decklinkDeviceStorage.FillFormat(deviceName);
                        break;
                    }
                }
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Fills one device's formats in storage and rebuilds the matching DecklinkDevices entry's
        /// format list with a variant for each pixel format.
        /// </summary>
        public bool DecklinkGetFormats(int deviceIndex)
        {
            try
            {
                if (this.decklinkDeviceStorage == null)
                {
                    this.decklinkDeviceStorage = new DeckLinkDeviceStorage();

                    this.decklinkDeviceStorage.Enumerate();

                    if (this.decklinkDeviceStorage.Devices.Count == 0)
                    {
                        return false;
                    }
                }

                // Also covers a storage that already existed but holds no devices, which the
                // branch above does not check.
                if (this.decklinkDeviceStorage.Devices.Count <= 0)
                {
                    return false;
                }

                // The same index is used for storage.Devices and DecklinkDevices, so the two lists
                // must line up by position. An index out of range throws, which the catch turns
                // into a false result.
                this.decklinkDeviceStorage.FillFormat(this.decklinkDeviceStorage.Devices[deviceIndex].Name);

                // The old list is emptied first, so only the variants built below remain.
                this.DecklinkDevices[deviceIndex].VideoFormats.Clear();

                if (this.decklinkDeviceStorage.Devices[deviceIndex].VideoModes.Any())
                {
                    foreach (DecklinkVideoFormat format in this.decklinkDeviceStorage.Devices[deviceIndex].VideoModes)
                    {
                        // Each HD mode gives four variants, each 2K, 4K, NTSC or PAL mode gives
                        // two, and the unknown and raw modes give none.
                        switch (format.Mode)
                        {
                            case DecklinkVideoMode.Format1080p2398:
                            case DecklinkVideoMode.Format1080p2400:
                            case DecklinkVideoMode.Format1080psf2398:
                            case DecklinkVideoMode.Format1080i50:
                            case DecklinkVideoMode.Format1080i5994:
                            case DecklinkVideoMode.Format1080i6000:
                            case DecklinkVideoMode.Format1080p25:
                            case DecklinkVideoMode.Format1080p2997:
                            case DecklinkVideoMode.Format1080p30:
                            case DecklinkVideoMode.Format1080p50:
                            case DecklinkVideoMode.Format1080p5994:
                            case DecklinkVideoMode.Format1080p6000:
                            case DecklinkVideoMode.Format720p50:
                            case DecklinkVideoMode.Format720p5994:
                            case DecklinkVideoMode.Format720p60:
                                {
                                    // Each variant is a clone with a suffix added to its name, so
                                    // "1080p25" yields four separate entries such as "1080p25 8
                                    // bit YUV" and "1080p25 10 bit RGB".
                                    DecklinkVideoFormat df = (DecklinkVideoFormat)format.Clone();
                                    df.Name += " 8 bit YUV";
                                    this.DecklinkDevices[deviceIndex].VideoFormats.Add(df);

                                    DecklinkVideoFormat df2 = (DecklinkVideoFormat)format.Clone();
                                    df2.Name += " 10 bit YUV";
                                    this.DecklinkDevices[deviceIndex].VideoFormats.Add(df2);

                                    DecklinkVideoFormat df3 = (DecklinkVideoFormat)format.Clone();
                                    df3.Name += " 8 bit BGRA";
                                    this.DecklinkDevices[deviceIndex].VideoFormats.Add(df3);

                                    DecklinkVideoFormat df4 = (DecklinkVideoFormat)format.Clone();
                                    df4.Name += " 10 bit RGB";
                                    this.DecklinkDevices[deviceIndex].VideoFormats.Add(df4);
                                }
                                break;
                            case DecklinkVideoMode.Format2KDCI2398:
                            case DecklinkVideoMode.Format2KDCI24:
                            case DecklinkVideoMode.Format2KDCI25:
                            case DecklinkVideoMode.Format2K2398:
                            case DecklinkVideoMode.Format2K24:
                            case DecklinkVideoMode.Format2K25:
                            case DecklinkVideoMode.Format4KDCI2398:
                            case DecklinkVideoMode.Format4KDCI24:
                            case DecklinkVideoMode.Format4KDCI25:
                            case DecklinkVideoMode.Format4K2398:
                            case DecklinkVideoMode.Format4K24:
                            case DecklinkVideoMode.Format4K25:
                            case DecklinkVideoMode.Format4K2997:
                            case DecklinkVideoMode.Format4K30:
                            case DecklinkVideoMode.Format4K50:
                            case DecklinkVideoMode.Format4K5994:
                            case DecklinkVideoMode.Format4K60:
                            case DecklinkVideoMode.FormatNTSC2398:
                            case DecklinkVideoMode.FormatNTSC:
                            case DecklinkVideoMode.FormatNTSCp:
                            case DecklinkVideoMode.FormatPAL:
                            case DecklinkVideoMode.FormatPALp:
                                {
                                    // Only the two YUV variants are offered for these modes.
                                    DecklinkVideoFormat df = (DecklinkVideoFormat)format.Clone();
                                    df.Name += " 8 bit YUV";
                                    this.DecklinkDevices[deviceIndex].VideoFormats.Add(df);

                                    DecklinkVideoFormat df2 = (DecklinkVideoFormat)format.Clone();
                                    df2.Name += " 10 bit YUV";
                                    this.DecklinkDevices[deviceIndex].VideoFormats.Add(df2);
                                }
                                break;
                            case DecklinkVideoMode.FormatUnknown:
                            case DecklinkVideoMode.FormatRaw12:
                            case DecklinkVideoMode.FormatRaw24:
                            case DecklinkVideoMode.FormatCintelRaw:
                                // These modes add nothing to the list.
                                break;
                            default:
                                // A mode not listed in this switch throws. The catch logs it and
                                // returns false, leaving the list cleared and holding the variants
                                // added so far, unsorted.
                                throw new ArgumentOutOfRangeException();
                        }
                    }
                }

                // Ordinal name sort. After "1080p25 " the character '1' (0x31) comes before '8'
                // (0x38), so "1080p25 10 bit YUV" sorts ahead of "1080p25 8 bit YUV".
                this.DecklinkDevices[deviceIndex].VideoFormats.Sort((a, b) => string.Compare(a.Name, b.Name, StringComparison.Ordinal));
            }
            catch (Exception ex)
            {
                logger.ErrorException(ex.Message, ex);
                return false;
            }

            return true;
        }

        #endregion
        #region IDisposable Members

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            // Cleanup has already run, so the runtime does not need to finalize this object.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        protected virtual void Dispose(bool disposing)
        {
            try
            {
                // The disposed flag makes repeat calls do nothing. Clear catches its own
                // exceptions, so the flag is set even when releasing fails.
                if (!this.disposed)
                {
                    this.Clear();

                    this.disposed = true;
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        /// <summary>
        /// Set only inside Dispose(bool), after Clear has run.
        /// </summary>
        bool disposed = false;

        /// <summary>
        /// Release all objects
        /// </summary>
        void Clear()
        {
            try
            {

            // The storage is disposed and set to null, so a later Decklink call would create a new
            // one.
            if (this.decklinkDeviceStorage != null)
            {
                this.decklinkDeviceStorage.Dispose();
                    this.decklinkDeviceStorage = null;
                }

                // Each non-null device array is handed to FilterHelper.Clear, but the fields are
                // not set to null. Because the steps share one try block, an exception skips the
                // remaining arrays.
                if (this.dsAudioCaptureDevices != null)
                {
                    VisioForge.Shared.Helpers.FilterHelper.Clear(this.dsAudioCaptureDevices);
            }

                if (this.dsAudioOutputDevices != null)
                {
                    VisioForge.Shared.Helpers.FilterHelper.Clear(this.dsAudioOutputDevices);
            }

                if (this.dsTVTunerList != null)
                {
                    VisioForge.Shared.Helpers.FilterHelper.Clear(this.dsTVTunerList);
            }

                if (this.dsVideoCaptureDevices != null)
                {
                    VisioForge.Shared.Helpers.FilterHelper.Clear(this.dsVideoCaptureDevices);
            }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        #endregion
    }
}
