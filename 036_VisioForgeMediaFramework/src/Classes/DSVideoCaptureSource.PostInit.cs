using System;
using System.Runtime.InteropServices;
using System.Text;

using DirectShowLib;
using DirectShowLib.DMO;

using DirectShowLib;
using VisioForge.MediaFramework.Helpers;
using VisioForge.MediaFramework.Interfaces;
using VisioForge.Types;

namespace VisioForge.MediaFramework.Classes
{
    /// <summary>
    /// DirectShow video capture device
    /// </summary>
    public partial class DSVideoCaptureSource : IDisposable
    {
        static DSVideoCaptureSource()
        {
            SNvEqjCDNon = NLog.LogManager.GetCurrentClassLogger();
        }

        public void PostInit(IFilterGraph2 filterGraph)
        {
            if (eimEVPgc4vw == null)
            {
                if (SNvEqjCDNon != null)
                    SNvEqjCDNon.Error("FVideoIn object is null!");
                return;
            }

            if (DeviceSubtype == VFDeviceSubtype.MPEGEncoder && DirectCapture)
            {
                if (QfSEqiVk6ZD != null)
                    Marshal.ReleaseComObject(QfSEqiVk6ZD);

                CL2EV5Ugxpm = new DSInfTee();
                CL2EV5Ugxpm.OnFilterAdded += SXbEVQREKZR;
                CL2EV5Ugxpm.Init(filterGraph);

                // For direct MPEG-encoder capture the video output is routed through an infinite
                // tee first, so the decoder and later stages attach to the tee output rather than
                // to the device pin.
                IPin videoOut = VisioForge.Shared.Helpers.FilterHelper.GetFreePinByMediaType(eimEVPgc4vw.Filter, PinDirection.Output, MediaType.Video);
                AMMediaType mt;
                PinHelper.GetPinVideoInfo(videoOut, out mt);

                CL2EV5Ugxpm.ConnectIn(filterGraph, videoOut);
                Marshal.ReleaseComObject(videoOut);
                CL2EV5Ugxpm.GetOut(out QfSEqiVk6ZD);

                // A second compressed subtype accepted alongside H.264; when no decoder name is
                // set, it takes the DMO branch below.
                Guid fourCC = new Guid("5634504D-0000-0010-8000-00AA00389B71");

                if (mt != null && (mt.subType == MediaSubType.H264 || mt.subType == fourCC))
                {
                    HXCEV8YEonx = new DSCatFilter()
                    {
                        FilterCategory = FilterCategory.LegacyAmFilterCategory
                    };
                    HXCEV8YEonx.OnFilterAdded += SXbEVQREKZR;

                    // A decoder named in MPEGVideoDecoder overrides the built-in choice for both
                    // H.264 and the other subtype.
                    if (!String.IsNullOrEmpty(MPEGVideoDecoder))
                    {
                        HXCEV8YEonx.Name = MPEGVideoDecoder;
                        HXCEV8YEonx.Init(filterGraph);
                    }
                    else if (mt.subType == MediaSubType.H264)
                    {
                        HXCEV8YEonx.Filter = FilterGraphTools.AddFilterFromClsid(filterGraph, DSFilterInitInfoConsts.MSWin7DTVVideoDecoder, null);
                    }
                    else
                    {
                        Guid clsidDecoder = new Guid("2A11BAE2-FE6E-4249-864B-9E9ED6E8DBC2");
                        HXCEV8YEonx.Filter = FilterGraphTools.AddDMOFromClsid(filterGraph, clsidDecoder, DMOCategory.VideoDecoder, "MS MPEG-4 Video Decoder DMO");
                    }

                    IPin pin = HXCEV8YEonx.GetFreePinByMediaType(PinDirection.Input, MediaType.Video);
                    // Falls back to the input pin at index 1 when no free pin advertises the video
                    // major type.
                    if (pin == null)
                        HXCEV8YEonx.GetInPin(1, out pin);

                    // A direct connection is tried first; a non-zero result falls back to Connect,
                    // which lets the graph insert intermediate filters.
                    if (filterGraph.ConnectDirect(QfSEqiVk6ZD, pin, null) != 0)
                    {
                        filterGraph.Connect(QfSEqiVk6ZD, pin);
                    }

                    if (pin != null)
                        Marshal.ReleaseComObject(pin);

                    // The working pin only moves to the decoder output once the tee output is
                    // really connected; otherwise later stages keep using the undecoded tee
                    // output.
                    if (PinHelper.PinConnected(QfSEqiVk6ZD))
                    {
                        if (QfSEqiVk6ZD != null)
                            Marshal.ReleaseComObject(QfSEqiVk6ZD);

                        QfSEqiVk6ZD = HXCEV8YEonx.GetFreePinByMediaType(PinDirection.Output, MediaType.Video);
                    }
                }

                xrqEVkaNUmi = new DSInfTee();
                xrqEVkaNUmi.OnFilterAdded += SXbEVQREKZR;
                xrqEVkaNUmi.Init(filterGraph);

                // Uses the audio output if the device has one, else any free output pin, so the
                // audio tee is still fed.
                IPin audioPin = VisioForge.Shared.Helpers.FilterHelper.GetFreePinByMediaType(eimEVPgc4vw.Filter, PinDirection.Output, MediaType.Audio);
                if (audioPin == null)
                    audioPin = VisioForge.Shared.Helpers.FilterHelper.GetFreePin(eimEVPgc4vw.Filter, PinDirection.Output);

                if (audioPin != null)
                {
                    xrqEVkaNUmi.ConnectIn(filterGraph, audioPin);
                    Marshal.ReleaseComObject(audioPin);
                }
                xrqEVkaNUmi.GetOut(out S0eEqq0lL3a);
            }

            // Without a video output pin there is nothing to convert or grab.
            if (QfSEqiVk6ZD == null)
                return;

            AMMediaType outType;
            PinHelper.GetPinVideoInfo(QfSEqiVk6ZD, out outType);

            // Only YUY2 and I420 output gets the YUV-to-RGB filter; any other subtype is left
            // unchanged.
            if (outType.subType != MediaSubType.YUY2 &&
                    outType.subType != MediaSubType.I420)
                return;

            nu9EVZZAWXI = new DSBaseFilter();
            if (!nu9EVZZAWXI.InitCLSID(filterGraph, DSFilterInitInfoConsts.VFYUV2RGB))
            {
                if (SNvEqjCDNon != null)
                    SNvEqjCDNon.Error("Unable to init YUV2RGB filter");
                return;
            }

            if (nu9EVZZAWXI.ConnectIn(filterGraph, QfSEqiVk6ZD, false, false, null) != 0)
            {
                if (SNvEqjCDNon != null)
                    SNvEqjCDNon.Error("Unable to connect YUV2RGB filter to video capture device.");
                return;
            }

            // The working pin is replaced by the converter output only after a successful
            // connection, so on any failure above it still points at the previous stage.
            Marshal.ReleaseComObject(QfSEqiVk6ZD);
            nu9EVZZAWXI.GetOut(out QfSEqiVk6ZD);
        }

        void FillGrabber(IFilterGraph2 filterGraph, string mediaType)
        {
            clLEqdb69iU = new DSSampleGrabber();
            clLEqdb69iU.Name = "RAW video grabber";
            clLEqdb69iU.Init(filterGraph);

            clLEqdb69iU.OneShot = false;
            clLEqdb69iU.BufferSamples = true;
            // Unsubscribing before subscribing keeps the handler attached once even if this method
            // runs more than once on the same grabber.
            clLEqdb69iU.OnBufferCB -= VideoSampleGrabber_OnBufferCB;
            clLEqdb69iU.OnBufferCB += VideoSampleGrabber_OnBufferCB;
            clLEqdb69iU.SetCallback(1);

            clLEqdb69iU.MediaTypeFilled = false;
            // The requested media type is applied before connecting, so the connection is
            // constrained to it.
            clLEqdb69iU.SetMediaType(mediaType);
            clLEqdb69iU.ApplyMediaType();

            // On failure the working pin stays the upstream one, so later stages attach there and
            // bypass the grabber.
            if (clLEqdb69iU.ConnectDirectIn(filterGraph, QfSEqiVk6ZD) != 0)
            {
                if (SNvEqjCDNon != null)
                    SNvEqjCDNon.Error("Unable to connect video sample grabber");
            }
            else
            {
                if (QfSEqiVk6ZD != null)
                {
                    Marshal.ReleaseComObject(QfSEqiVk6ZD);
                    QfSEqiVk6ZD = null;
                }

                clLEqdb69iU.GetOut(out QfSEqiVk6ZD);
            }

            // Runs whether or not the connection succeeded.
            clLEqdb69iU.FillMediaType();
        }

        /// <summary>
        /// Runs on the grabber callback for each sample; exceptions are logged here so none escape
        /// into the graph's streaming code.
        /// </summary>
        void VideoSampleGrabber_OnBufferCB(object sender, SampleGrabberBufferCBEventArgs e)
        {
            try
            {
                if (aDLEqXpMOqf != null)
                {
                    bool dataOwner = false;
                    VideoFrameBufferEventArgs videoFrameBufferEventArgs = new VideoFrameBufferEventArgs(
                        SampleGrabberBufferCBHelper.GetBufferData(e),
                        SampleGrabberBufferCBHelper.GetBufferSize(e),
                        SampleGrabberBufferCBHelper.GetWidth(e),
                        SampleGrabberBufferCBHelper.GetHeight(e),
                        0, 
                        RAWImageColorSpace.None, 
                        0, 
                        (long)(e.SampleTime * 1000), 
                        (long)(e.SampleTime * 1000),
                        ref dataOwner, VFVideoStreamType.MainVideoStream);
                    videoFrameBufferEventArgs.SourceName = this.Name;
                    videoFrameBufferEventArgs.BitDepth = SampleGrabberBufferCBHelper.GetBitDepth(e);

                    aDLEqXpMOqf(this, videoFrameBufferEventArgs);
                }
            }
            catch (Exception ex)
            {
                if (SNvEqjCDNon != null)
                    SNvEqjCDNon.ErrorException(ex.Message, ex);
            }
        }
    }
}
