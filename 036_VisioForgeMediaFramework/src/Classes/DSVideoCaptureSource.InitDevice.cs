/*
 * Sets up a DirectShow video capture device and decodes closed-caption samples from it. InitSimple
 * must run first: it adds the device filter to the graph, records the device path and type, and
 * fills the format name, format and frame-rate lists, using a different source for each device
 * type. InitDevice then uses the type and pins stored there to prepare transport control, stop the
 * graph where needed, refresh the audio output pin and apply formats. The closed-caption handler
 * raises a raw buffer event and a decoded text event, each only when a subscriber exists.
 */
using DirectShowLib;
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using VisioForge.Types;

namespace VisioForge.MediaFramework.Classes
{
    /// <summary>
    /// Class describes DirectShow video capture source (device).
    /// </summary>
    public partial class DSVideoCaptureSource : IDisposable
    {
        #region Methods

        /// <summary>
        /// Occurs on closed captions buffer event.
        /// </summary>
        /// <param name="sender">The sender object.</param>
        /// <param name="e">Buffer.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SampleGrabber_OnClosedCaptionsBuffer(object sender, SampleGrabberBufferCBEventArgs e)
        {
            // Any failure while raising either event is logged through classLogger when it exists
            // and is not rethrown, so a faulty subscriber cannot stop sample delivery.
            try
            {
                if (this.onClosedCaptionsBuffer != null)
                {
                    // Sample time is multiplied by 1000 and truncated to a long, so 1.5 becomes
                    // 1500.
                    var ccData = new ClosedCaptionsBufferEventArgs(e.Buffer, e.BufferLen, (long)(e.SampleTime * 1000), 0);

                    this.onClosedCaptionsBuffer(sender, ccData);
                }

                if (this.onClosedCaptionsText != null)
                {
                    // The buffer is read as a CCdata structure, whose data field holds a
                    // two-character pair in its low and high bytes.
                    var ccData = (CCdata)Marshal.PtrToStructure(e.Buffer, typeof(CCdata));

                    byte[] ccPair = new byte[2];

                    // Masking each byte with 0x7F clears its top bit; for example data 0x4548
                    // gives 0x48 then 0x45, decoded below as "HE".
                    ccPair[0] = (byte)(ccData.data & 0x007F);
                    ccPair[1] = (byte)((ccData.data >> 8) & 0x007F);

                    // An all-zero pair carries nothing, so the text event is skipped for it.
                    if (ccPair[0] == 0 && ccPair[1] == 0)
                    {
                        return;
                    }

                    string text = System.Text.Encoding.ASCII.GetString(ccPair);

                    // A first byte below 0x20 is not printable ASCII, so the pair produces empty
                    // text unless one of the two pairs checked next matches.
                    if (ccPair[0] < 0x20)
                    {
                        text = string.Empty;
                    }

                    // These checks run after the empty-text rule, so they override it: pair 0x14
                    // 0x70 becomes a line break and pair 0x14 0x20 becomes a space.
                    if (ccPair[0] == 0x14 && ccPair[1] == 0x70)
                    {
                        text = "\r\n";
                    }

                    if (ccPair[0] == 0x14 && ccPair[1] == 0x20)
                    {
                        text = " ";
                    }

                    if (text != "\0\0")
                    {
                        this.onClosedCaptionsText(this, new ClosedCaptionsTextEventArgs(text, (long)(e.SampleTime * 1000), 0));
                    }
                }
            }
            catch (Exception ex)
            {
                classLogger?.ErrorException(ex.ToString(), ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Localizable(false)]
        private void AddFPS(string s, string fps)
        {
            // Adds an empty format object alongside its name and rate, so the three lists keep the
            // same length and match by index.
            this.videoFormatList.Add(new VFVideoCaptureFormat());
            this.videoFormatNameList.Add(s);
            this.videoFrameRateList.Add(fps);
        }

        /// <summary>
        /// Initializes the video capture device and reads the video formats available.
        /// </summary>
        /// <param name="filterGraph">DirectShow filter graph from control.</param>
        /// <param name="mediaDevices">Media devices installed in system (DeckLink only).</param>
        /// <returns>True if device filter was created; otherwise false.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool InitSimple(IFilterGraph2 filterGraph, MediaDevices mediaDevices)
        {
            // A blank device name returns false before any filter is created or added to the
            // graph.
            if (string.IsNullOrEmpty(this.Name.Trim()))
            {
                return false;
            }

            // The category filter is subscribed to its added event before Add, then named and
            // initialised for the video input category, so Add can find the device by name.
            this.videoInFilter = new DSCatFilter();
            this.videoInFilter.OnFilterAdded += this.Filter_OnFilterAdded;

            this.videoInFilter.Name = this.Name;
            this.videoInFilter.Init(FilterCategory.VideoInputDevice);
            this.videoInFilter.Add(filterGraph);

            this.ConfiguredUsingProfile = false;
            this.DeviceID = string.Empty;

            // DeviceID takes the path of the first enumerated device whose name matches exactly;
            // with no match it stays empty.
            var capDevices = DsDevice.GetDevicesOfCat(FilterCategory.VideoInputDevice, true);

            for (int index = 0; index < capDevices.Length; index++)
            {
                var capDevice = capDevices[index];

                if (capDevice.Name != this.Name)
                {
                    continue;
                }

                this.DeviceID = capDevice.DevicePath;
                break;
            }

            this.DeviceType = this.DetectVideoCaptureDeviceType();
            this.DeviceSubtype = this.DetectVideoCaptureDeviceSubtype();

            this.outputAudioPin = null;

            this.outputVideoPin = null;
            // DV devices get no output video pin lookup, so outputVideoPin stays null for them.
            if (this.DeviceType != VFDeviceType.DV)
            {
                this.outputVideoPin = (IPin)this.videoInFilter.Filter.FindPin(PinDirection.Output, MediaType.Video);
            }

            if (!this.ConfiguredUsingProfile && this.DeviceType != VFDeviceType.DV && this.DeviceType != VFDeviceType.HDV && this.DeviceType != VFDeviceType.Screen && this.DeviceType != VFDeviceType.Decklink)
            {
                this.GetVideoFormatsAll();
                this.GetAudioFormats();
            }
            else if (this.DeviceType == VFDeviceType.Decklink)
            {
                this.videoFormatNameList.Clear();
                this.videoFormatList.Clear();
                this.videoFrameRateList.Clear();

                // Only the first Decklink device's formats are used, and only names are added, so
                // the format and frame-rate lists stay empty; with no Decklink devices all three
                // lists stay empty.
                if (mediaDevices.DecklinkDevices != null && mediaDevices.DecklinkDevices.Count > 0)
                {
                    if (mediaDevices.DecklinkDevices[0].VideoFormats.Any())
                    {
                        foreach (var format in mediaDevices.DecklinkDevices[0].VideoFormats)
                        {
                            this.videoFormatNameList.Add(format.Name);
                        }
                    }
                    else
                    {
                        this.videoFormatNameList.Add("No input connected");
                    }
                }
            }
            else if (this.DeviceType == VFDeviceType.DV)
            {
                this.videoFormatNameList.Clear();
                this.videoFormatList.Clear();
                this.videoFrameRateList.Clear();

                // When the filter does not expose the transport interface, the DV lists stay
                // empty.
                IAMExtTransport transport = this.videoInFilter.Filter as IAMExtTransport;

                if (transport != null)
                {
                    int status;
                    string s;

                    transport.GetTransportBasicParameters(ExtTransportParameters.InputSignal, out status, out s);

                    // Each input signal status listed maps to one format name and frame rate; any
                    // other value adds "Unknown" with rate "0".
                    switch (status)
                    {
                        case 5038:
                            AddFPS("DV - NTSC SD", "29.97");
                            break;
                        case 5039:
                            AddFPS("DV - NTSC SDL", "29.97");
                            break;
                        case 5040:
                            AddFPS("DV - PAL SD", "25");
                            break;
                        case 5041:
                            AddFPS("DV - PAL SDL", "25");
                            break;
                        default:
                            AddFPS("Unknown", "0");
                            break;
                    }
                }
            }

            // Success depends only on whether the device filter was created, not on how many
            // formats were found.
            return this.videoInFilter.Filter != null;
        }

        /// <summary>
        /// Initialize capture model: video device and format selection.
        /// </summary>
        /// <param name="filterGraph">DirectShow filter graph.</param>
        /// <param name="transport">Device transport output (if available, for DV capture).</param>
        /// <param name="videoFormat">Video format string.</param>
        /// <param name="mediaControl">The media control interface.</param>
        /// <returns>True if success; otherwise, false.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool InitDevice(IFilterGraph2 filterGraph, out IAMExtTransport transport, string videoFormat, IMediaControl mediaControl)
        {
            // Transport stays null unless the DV branch fills it.
            transport = null;

            // A null format becomes empty so the '#' search below cannot fail.
            if (videoFormat == null)
            {
                videoFormat = string.Empty;
            }

            if (!this.ConfiguredUsingProfile)
            {
                this.DVAvailable = false;

                if (this.DeviceType == VFDeviceType.Video && this.DeviceSubtype == VFDeviceSubtype.Decklink)
                {
                    var cmd = videoFormat.IndexOf('#');

                    // A Decklink-subtype device stops the graph either in DV-native direct capture
                    // while in capture mode, or when the format string contains '#'.
                    if ((this.DirectCapture && this.DirectCaptureFormat == VFDirectCaptureFormat.DVNative && this.VideoCaptureMode) || cmd != -1)
                    {
                        this.StopGraph(filterGraph, mediaControl);
                    }
                }
                else if (this.DeviceType == VFDeviceType.DV)
                {
                    // For DV the transport interface is returned to the caller through the out
                    // parameter.
                    this.GetDVTransport(filterGraph, true, out transport);
                }
                else if (this.DeviceType == VFDeviceType.HDV)
                {
                    this.DVAvailable = true;
                    this.StopGraph(filterGraph, mediaControl);
                }

                // The previous audio pin's COM reference is released and cleared before
                // FindAudioOutput looks it up again, so repeated calls do not keep stale pins.
                if (this.outputAudioPin != null)
                {
                    Marshal.ReleaseComObject(this.outputAudioPin);
                    this.outputAudioPin = null;
                }

                this.FindAudioOutput();
            }

            // Formats are applied here only when raw sample grabbing is enabled and a raw frame
            // handler is subscribed.
            if (this.VideoRAWSampleGrabber && this.onVideoFrameBufferRAW != null)
            {
                this.SetVideoFormats(filterGraph, videoFormat);
            }

            // This method returns true on every path; failures show up only as exceptions from the
            // calls above.
            return true;
        }
        #endregion
    }
}
