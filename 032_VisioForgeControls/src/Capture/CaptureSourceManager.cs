/*
 * Holds the settings and DirectShow filter wrappers for one picture-in-picture source, along with
 * the crossbar pin lists used to route a chosen input pin to the decoder outputs. The constructor
 * creates the wrappers that match the source kind, and it creates a sample grabber for every kind
 * it accepts. The network, VLC, LAV and RTSP source fields are public, and nothing here assigns
 * them. The pin lists are only read here, so their contents come from callers through the list
 * references that the getters return. ConnectVideoDecoder reads those lists and the source pin
 * name and appends routes to crossBarConnections. Dispose clears every filter first and then
 * disposes each one, catching errors per filter so that one failure does not stop the rest.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using DirectShowLib;
using VisioForge.MediaFramework.Classes;
using VisioForge.Types;
using VisioForge.Types.Sources;

// ReSharper disable PossibleNullReferenceException

namespace Capture
{
    internal class CaptureSourceManager : IDisposable
    {
        #region Private fields

        private double opacity;

        private bool isEnabled;

        private bool isPreviewing;

        private int frameRate;

        private int bufferSize;

        private string deviceName;

        private string sourcePinName;

        private string sourceUrl;

        private bool isLive;

        private int rotation;

        private IPCameraSourceSettings ipCameraSettings;

        private ScreenCaptureSourceSettings screenCaptureSettings;

        private VFPIPSource pipSource;

        private string displayName;

        private int selectedIndex;

        private bool isInitialized;

        private readonly List<VFCrossBarOutputPin> outputPins = new List<VFCrossBarOutputPin>();
        /// <summary>
        /// ConnectVideoDecoder only appends to this list, adding up to two entries per call, and
        /// nothing in this class clears it, so repeated calls add more entries.
        /// </summary>
        private readonly List<VFCrossBarConnections> crossBarConnections = new List<VFCrossBarConnections>();

        /// <summary>
        /// Searched by Name from the start, so the first pin with a matching name wins; each pin's
        /// RelatedPinIndex is used as an index back into this same list.
        /// </summary>
        private readonly List<VFCrossBarInputPin> inputPins = new List<VFCrossBarInputPin>();
        /// <summary>
        /// The index found here by name is used directly on outputPins, so this list and outputPins
        /// must stay in the same order and length for the routes to land on the right output.
        /// </summary>
        private readonly List<string> inputPinNames = new List<string>();

        private DSVideoCaptureSource videoCaptureSource;

        /// <summary>
        /// Held as a raw COM reference; MyFinalize releases it with Marshal.ReleaseComObject and
        /// sets it to null.
        /// </summary>
        public IPin OutputPin;

        private DSBaseFilter baseFilter;

        private DSScreenSource screenSource;

        /// <summary>
        /// This field and the other public filter fields stay null unless a caller assigns them,
        /// except CatFilter, which the constructor creates for CustomSource; Dispose clears and
        /// disposes whichever of them are set.
        /// </summary>
        public DSNetworkSource NetworkSourceFilter;

        public DSNetworkSourceFFMPEG FfmpegNetworkSource;

        public DSVLCSource VlcSource;

        public DSLAVSource LavSource;

        public DSRTSPSourceLive555 RtspSource;

        public DSCatFilter CatFilter;

        /// <summary>
        /// Created by the constructor for every accepted source kind, so after construction it is
        /// non-null until Dispose.
        /// </summary>
        private DSSampleGrabber sampleGrabber;

        #endregion

        #region Properties

        public int Height { get; set; }

        public int Width { get; set; }

        public double GetOpacity()
        {
            return opacity;
        }

        public void SetOpacity(double value)
        {
            opacity = value;
        }

        public bool GetIsEnabled()
        {
            return isEnabled;
        }

        public void SetIsEnabled(bool value)
        {
            isEnabled = value;
        }

        public bool GetIsPreviewing()
        {
            return isPreviewing;
        }

        public void SetIsPreviewing(bool value)
        {
            isPreviewing = value;
        }

        public int GetFrameRate()
        {
            return frameRate;
        }

        public void SetFrameRate(int value)
        {
            frameRate = value;
        }

        public int GetBufferSize()
        {
            return bufferSize;
        }

        public void SetBufferSize(int value)
        {
            bufferSize = value;
        }

        public string GetDeviceName()
        {
            return deviceName;
        }

        public void SetDeviceName(string value)
        {
            deviceName = value;
        }

        public string GetSourcePinName()
        {
            return sourcePinName;
        }

        public void SetSourcePinName(string value)
        {
            sourcePinName = value;
        }

        /// <summary>
        ///     Network URL to HLS/DASH/RTSP/RTMP/other stream.
        /// </summary>
        public string GetSourceUrl()
        {
            return sourceUrl;
        }

        public void SetSourceUrl(string value)
        {
            sourceUrl = value;
        }

        public bool GetIsLive()
        {
            return isLive;
        }

        public void SetIsLive(bool value)
        {
            isLive = value;
        }

        public int GetRotation()
        {
            return rotation;
        }

        public void SetRotation(int value)
        {
            rotation = value;
        }

        public IPCameraSourceSettings GetIpCameraSettings()
        {
            return ipCameraSettings;
        }

        public void SetIpCameraSettings(IPCameraSourceSettings value)
        {
            ipCameraSettings = value;
        }

        public ScreenCaptureSourceSettings GetScreenCaptureSettings()
        {
            return screenCaptureSettings;
        }

        public void SetScreenCaptureSettings(ScreenCaptureSourceSettings value)
        {
            screenCaptureSettings = value;
        }

        public VFPIPSource GetPipSource()
        {
            return pipSource;
        }

        public void SetPipSource(VFPIPSource value)
        {
            pipSource = value;
        }

        public string GetDisplayName()
        {
            return displayName;
        }

        public void SetDisplayName(string value)
        {
            displayName = value;
        }

        public int GetSelectedIndex()
        {
            return selectedIndex;
        }

        public void SetSelectedIndex(int value)
        {
            selectedIndex = value;
        }

        public bool GetIsInitialized()
        {
            return isInitialized;
        }

        public void SetIsInitialized(bool value)
        {
            isInitialized = value;
        }

        /// <summary>
        /// Returns the field itself, so anything a caller adds through this reference is what
        /// ConnectVideoDecoder later reads.
        /// </summary>
        public List<VFCrossBarOutputPin> GetOutputPins()
        {
            return outputPins;
        }

        public List<VFCrossBarConnections> GetCrossBarConnections()
        {
            return crossBarConnections;
        }

        public List<VFCrossBarInputPin> GetInputPins()
        {
            return inputPins;
        }

        public List<string> GetInputPinNames()
        {
            return inputPinNames;
        }

        public DSVideoCaptureSource GetVideoCaptureSource()
        {
            return videoCaptureSource;
        }

        public void SetVideoCaptureSource(DSVideoCaptureSource value)
        {
            videoCaptureSource = value;
        }

        public DSBaseFilter GetBaseFilter()
        {
            return baseFilter;
        }

        public DSScreenSource GetScreenSource()
        {
            return screenSource;
        }

        public void SetScreenSource(DSScreenSource value)
        {
            screenSource = value;
        }

        public DSSampleGrabber GetSampleGrabber()
        {
            return sampleGrabber;
        }

        public void SetSampleGrabber(DSSampleGrabber value)
        {
            sampleGrabber = value;
        }

        #endregion

        #region Constructors

        /// <summary>
        ///     Initialize CaptureSourceManager class
        /// </summary>
        /// <param name="sourceType">Type of the source to create</param>
        public CaptureSourceManager(VFPIPSource sourceType)
        {
            SetPipSource(sourceType);

            switch (sourceType)
            {
                case VFPIPSource.VideoCaptureDevice:
                    // Only this source kind gets empty strings here; for the other kinds these
                    // fields stay null until set, so a null source pin name matches no input in
                    // ConnectVideoDecoder.
                    SetSourceUrl(string.Empty);
                    SetSourcePinName(string.Empty);
                    SetDeviceName(string.Empty);
                    videoCaptureSource = new DSVideoCaptureSource();
                    break;
                // No wrapper is created for an IP camera; the network source fields remain null
                // until a caller assigns them.
                case VFPIPSource.IPCamera:
                    break;
                case VFPIPSource.ScreenCapture:
                    screenSource = new DSScreenSource();
                    break;
                // A custom source gets both a base filter and a CatFilter, and Dispose releases
                // both.
                case VFPIPSource.CustomSource:
                    baseFilter = new DSBaseFilter();
                    CatFilter = new DSCatFilter();
                    break;
                // An unlisted enum value throws here, before the sample grabber is created, so the
                // object is never built in a half-configured state.
                default:
                    throw new ArgumentOutOfRangeException("sourceType");
            }

            // Runs after every accepted case, so each instance that is constructed has a sample
            // grabber.
            sampleGrabber = new DSSampleGrabber();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// </summary>
        private void MyFinalize()
        {
            // Each wrapper is cleared inside its own try block, so an exception from one filter's
            // Clear does not skip the filters after it.
            try
            {
                if (videoCaptureSource != null)
                {
                    videoCaptureSource.Clear();
                }
            }
            catch 
            {
                //catch if underlying filter doesn't like it
            }
            try
            {
                if (screenSource != null)
                {
                    screenSource.Clear();
                }
            }
            catch 
            {
                //catch if underlying filter doesn't like it
            }
            try
            {
                if (NetworkSourceFilter != null)
                {
                    NetworkSourceFilter.Clear();
                }
            }
            catch 
            {
                //catch if underlying filter doesn't like it
            }
            try
            {
                if (CatFilter != null)
                {
                    CatFilter.Clear();
                }
            }
            catch
            {
                //catch if underlying filter doesn't like it
            }
            try
            {
                if (sampleGrabber != null)
                {
                    sampleGrabber.Clear();
                }
            }
            catch 
            {
                //catch if underlying filter doesn't like it
            }
            try
            {
                if (FfmpegNetworkSource != null)
                {
                    FfmpegNetworkSource.Clear();
                }
            }
            catch
            {
            }
            try
            {
                if (VlcSource != null)
                {
                    VlcSource.Clear();
                }
            }
            catch
            {
            }
            try
            {
                if (LavSource != null)
                {
                    LavSource.Clear();
                }
            }
            catch
            {
            }
            try
            {
                if (RtspSource != null)
                {
                    RtspSource.Clear();
                }
            }
            catch
            {
            }
            // Setting the field to null after releasing it means a second call to MyFinalize finds
            // nothing to release.
            try
            {
                if (OutputPin != null)
                {
                    Marshal.ReleaseComObject(OutputPin);
                    OutputPin = null;
                }
            }
            catch
            {
            }
        }

        #endregion

        #region IDisposable interface

        /// <summary>
        ///     Destructor
        /// </summary>
        public void Dispose()
        {
            // Passes true, although both the disposing and non-disposing paths run the same
            // cleanup.
            Dispose(true);
            // Take yourself off the Finalization queue 
            // to prevent finalization code for this object
            // from executing a second time.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// </summary>
        /// <param name="disposing"></param>
        private void Dispose(bool disposing)
        {
            // Runs first, so every wrapper has Clear called on it before any wrapper is disposed.
            MyFinalize();

            // Each wrapper's field is set to null after Dispose, so calling Dispose again skips
            // the wrappers that are already gone.
            try
            {
                if (videoCaptureSource != null)
                {
                    videoCaptureSource.Dispose();
                    videoCaptureSource = null;
                }
            }
            catch 
            {
            }
            try
            {
                if (screenSource != null)
                {
                    screenSource.Dispose();
                    screenSource = null;
                }
            }
            catch 
            {
            }
            try
            {
                if (FfmpegNetworkSource != null)
                {
                    FfmpegNetworkSource.Dispose();
                    FfmpegNetworkSource = null;
                }
            }
            catch 
            {
            }
            try
            {
                if (VlcSource != null)
                {
                    VlcSource.Dispose();
                    VlcSource = null;
                }
            }
            catch 
            {
            }
            try
            {
                if (LavSource != null)
                {
                    LavSource.Dispose();
                    LavSource = null;
                }
            }
            catch 
            {
            }
            try
            {
                if (NetworkSourceFilter != null)
                {
                    NetworkSourceFilter.Dispose();
                    NetworkSourceFilter = null;
                }
            }
            catch 
            {
            }
            try
            {
                if (RtspSource != null)
                {
                    RtspSource.Dispose();
                    RtspSource = null;
                }
            }
            catch
            {
            }
            try
            {
                if (CatFilter != null)
                {
                    CatFilter.Dispose();
                    CatFilter = null;
                }
            }
            catch 
            {
            }
            try
            {
                if (baseFilter != null)
                {
                    baseFilter.Dispose();
                    baseFilter = null;
                }
            }
            catch 
            {
            }
            try
            {
                if (sampleGrabber != null)
                {
                    sampleGrabber.Dispose();
                    sampleGrabber = null;
                }
            }
            catch
            {
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Looks up the input whose name equals the source pin name and routes it to the output
        /// named "Video Decoder". It then uses the related pins to route a second input to the
        /// related output. It returns true only when both routes are recorded. If a later step
        /// fails, the first route's RoutedTo value and connection entry stay in place even though
        /// the method returns false. Example: inputPinNames = ["Video Decoder", "Audio Decoder"],
        /// outputPins[0].RelatedPinIndex = 1, and the source pin is at inputPins[0] with
        /// RelatedPinIndex 2. The routes become (input 0, output 0) and (input 2, output 1).
        /// </summary>
        public bool ConnectVideoDecoder()
        {
            try
            {
                VFCrossBarConnections connection = null;

                int iInputIndex = -1;
                // The match is exact and case-sensitive, and a missing entry returns false before
                // any route is recorded.
                int Video_Decoder = inputPinNames.IndexOf("Video Decoder");

                if (Video_Decoder == -1)
                {
                    return false;
                }

                //CHECK TO SEE IF THE DESIRED INPUT MATCHES ANY OF THE INPUT SOURCES AVAILABLE
                for (int i = 0; i < inputPins.Count; i++)
                {
                    // The comparison is an ordinal string equality, so the source pin name must
                    // match a pin name exactly.
                    if (inputPins[i].Name == GetSourcePinName())
                    {
                        iInputIndex = i;
                        break;
                    }
                }

                //if the video pin =-1, then the requested video pin was not found
                if (iInputIndex == -1)
                {
                    return false;
                }

                // The index comes from inputPinNames but is applied to outputPins, which relies on
                // the two lists sharing the same order.
                outputPins[Video_Decoder].RoutedTo = iInputIndex;
                connection = new VFCrossBarConnections { InPin = iInputIndex, OutPin = Video_Decoder };
                crossBarConnections.Add(connection);

                string videoConnection;
                string audioConnection;

                // After this call, videoConnection holds the name of the input related to the
                // source pin, and audioConnection holds the name of the output related to "Video
                // Decoder". Both are empty if any lookup failed.
                FindRelatedPinName(GetSourcePinName(), "Video Decoder", out videoConnection, out audioConnection);

                //GET THE AUDIO DECODER OUTPUT
                int audioDecoderIndex = inputPinNames.IndexOf(audioConnection);

                // An empty audioConnection from a failed lookup normally has no match in
                // inputPinNames, so the method returns false here while the first route stays
                // recorded.
                if (audioDecoderIndex == -1)
                {
                    return false;
                }

                //GET THE RELATED INPUT PIN
                iInputIndex = -1;
                // In the example, videoConnection is inputPins[2].Name, so this search finds index
                // 2, which is then routed to output 1.
                for (int i = 0; i < inputPins.Count; i++)
                {
                    if (inputPins[i].Name == videoConnection)
                    {
                        iInputIndex = i;
                        break;
                    }
                }

                if (iInputIndex == -1)
                {
                    return false;
                }

                outputPins[audioDecoderIndex].RoutedTo = iInputIndex;
                connection = new VFCrossBarConnections { InPin = iInputIndex, OutPin = audioDecoderIndex };
                crossBarConnections.Add(connection);

                return true;
            }
            catch
            {
                //catch errors finding the index
            }
            // Reached after any exception in the lookups, such as an out-of-range list index, and
            // also returns false without undoing the routes added before the failure.
            return false;
        }

        /// <summary>
        /// get the input pin names for the user selected output pin
        /// </summary>
        protected void FindRelatedPinName(string source, string Video_Decoder, out string selectedVideo, out string
            selectedAudio)
        {
            int index;
            // Both outputs start empty, so each early return gives the caller empty names rather
            // than unassigned out parameters.
            selectedVideo = string.Empty;
            selectedAudio = string.Empty;

            // The second parameter is used as the name of the output to look up in inputPinNames.
            index = inputPinNames.IndexOf(Video_Decoder);
            if (index == -1)
            {
                return;
            }

            try
            {
                // The output's RelatedPinIndex is read as a position in inputPinNames; in the
                // example, output 0 has related index 1, which gives "Audio Decoder".
                int relPinIndex = outputPins[index].RelatedPinIndex;
                selectedAudio = inputPinNames[relPinIndex];

                int audioPin = -1;

                //our list is populated in the same order as it was filled in the dialog. So we should be able to compare the strings to get the index we need.
                for (int y = 0; y < inputPins.Count; y++)
                {
                    // The first input with the source name supplies a RelatedPinIndex, which
                    // points to another entry in inputPins.
                    if (inputPins[y].Name == source)
                    {
                        audioPin = inputPins[y].RelatedPinIndex;
                        break;
                    }
                }

                // This is still -1 when no input has the source name, and it is also -1 when the
                // matched pin's RelatedPinIndex is itself -1.
                if (audioPin == -1)
                {
                    return;
                }

                // An out-of-range related index throws here, and the exception is caught, which
                // leaves selectedAudio set while selectedVideo stays empty.
                selectedVideo = inputPins[audioPin].Name;
            }
            catch
            {
                //catch underflow Errors
            }
        }

        #endregion
    }
}
