/*
 * Extends a capture device's output chain in a DirectShow graph and taps its raw frames. PostInit
 * runs after the capture filter exists. For an MPEG encoder device with direct capture, it routes
 * video and audio through tee filters and, for H264 and one other subtype, adds a decoder. It then
 * inserts a YUV-to-RGB filter when the video output is YUY2 or I420. Each stage moves
 * outputVideoPin to the newest end of the video chain, releasing the old pin first. FillGrabber
 * appends a buffering sample grabber to whatever outputVideoPin holds, and its callback raises
 * each sample through onVideoFrameBufferRAW.
 */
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
        /// <summary>
        /// Sets the shared class logger once for the type, before any instance method can log
        /// through it.
        /// </summary>
        static DSVideoCaptureSource()
        {
            classLogger = NLog.LogManager.GetCurrentClassLogger();
        }

        public void PostInit(IFilterGraph2 filterGraph)
        {
            // Without a capture filter there is nothing to extend, so the method logs and returns
            // with both output pins untouched.
            if (videoInFilter == null)
            {
                if (classLogger != null)
                    classLogger.Error("FVideoIn object is null!");
                return;
            }

            if (DeviceSubtype == VFDeviceSubtype.MPEGEncoder && DirectCapture)
            {
                // The current video output is released because the tee's output pin replaces it
                // below.
                if (outputVideoPin != null)
                    Marshal.ReleaseComObject(outputVideoPin);

                videoTee = new DSInfTee();
                videoTee.OnFilterAdded += Filter_OnFilterAdded;
                videoTee.Init(filterGraph);

                // The media type is read from the capture pin before the tee is attached and later
                // decides whether a decoder is needed.
                IPin videoOut = VisioForge.Shared.Helpers.FilterHelper.GetFreePinByMediaType(videoInFilter.Filter, PinDirection.Output, MediaType.Video);
                AMMediaType mt;
                PinHelper.GetPinVideoInfo(videoOut, out mt);

                videoTee.ConnectIn(filterGraph, videoOut);
                Marshal.ReleaseComObject(videoOut);
                videoTee.GetOut(out outputVideoPin);

                Guid fourCC = new Guid("5634504D-0000-0010-8000-00AA00389B71");

                // A decoder is added only for H264 or the subtype in fourCC; any other format
                // leaves the tee output as the video end.
                if (mt != null && (mt.subType == MediaSubType.H264 || mt.subType == fourCC))
                {
                    videoDecoderFilter = new DSCatFilter()
                    {
                        FilterCategory = FilterCategory.LegacyAmFilterCategory
                    };
                    videoDecoderFilter.OnFilterAdded += Filter_OnFilterAdded;

                    // A decoder named in MPEGVideoDecoder is looked up by name in the legacy
                    // filter category and wins over the built-in choices. Otherwise H264 gets the
                    // DTV decoder CLSID, and the remaining subtype gets a DMO video decoder
                    // created from its CLSID.
                    if (!String.IsNullOrEmpty(MPEGVideoDecoder))
                    {
                        videoDecoderFilter.Name = MPEGVideoDecoder;
                        videoDecoderFilter.Init(filterGraph);
                    }
                    else if (mt.subType == MediaSubType.H264)
                    {
                        videoDecoderFilter.Filter = FilterGraphTools.AddFilterFromClsid(filterGraph, DSFilterInitInfoConsts.MSWin7DTVVideoDecoder, null);
                    }
                    else
                    {
                        Guid clsidDecoder = new Guid("2A11BAE2-FE6E-4249-864B-9E9ED6E8DBC2");
                        videoDecoderFilter.Filter = FilterGraphTools.AddDMOFromClsid(filterGraph, clsidDecoder, DMOCategory.VideoDecoder, "MS MPEG-4 Video Decoder DMO");
                    }

                    // If no free input pin matches the video media type, input pin index 1 is
                    // taken instead.
                    IPin pin = videoDecoderFilter.GetFreePinByMediaType(PinDirection.Input, MediaType.Video);
                    if (pin == null)
                        videoDecoderFilter.GetInPin(1, out pin);

                    // A direct connection is tried first. If it returns nonzero, Connect lets the
                    // graph insert intermediate filters. Its result is not checked here; success
                    // is judged below by whether the tee output is connected.
                    if (filterGraph.ConnectDirect(outputVideoPin, pin, null) != 0)
                    {
                        filterGraph.Connect(outputVideoPin, pin);
                    }

                    if (pin != null)
                        Marshal.ReleaseComObject(pin);

                    // Only a connected tee output moves the chain end to the decoder's video
                    // output; otherwise outputVideoPin stays on the tee.
                    if (PinHelper.PinConnected(outputVideoPin))
                    {
                        if (outputVideoPin != null)
                            Marshal.ReleaseComObject(outputVideoPin);

                        outputVideoPin = videoDecoderFilter.GetFreePinByMediaType(PinDirection.Output, MediaType.Video);
                    }
                }

                audioTee = new DSInfTee();
                audioTee.OnFilterAdded += Filter_OnFilterAdded;
                audioTee.Init(filterGraph);

                // When the capture filter has no free audio-typed output, any free output pin is
                // tried. If none exists, the audio tee stays unconnected, but outputAudioPin is
                // still taken from it.
                IPin audioPin = VisioForge.Shared.Helpers.FilterHelper.GetFreePinByMediaType(videoInFilter.Filter, PinDirection.Output, MediaType.Audio);
                if (audioPin == null)
                    audioPin = VisioForge.Shared.Helpers.FilterHelper.GetFreePin(videoInFilter.Filter, PinDirection.Output);

                if (audioPin != null)
                {
                    audioTee.ConnectIn(filterGraph, audioPin);
                    Marshal.ReleaseComObject(audioPin);
                }
                audioTee.GetOut(out outputAudioPin);
            }

            if (outputVideoPin == null)
                return;

            AMMediaType outType;
            PinHelper.GetPinVideoInfo(outputVideoPin, out outType);

            // Only YUY2 and I420 outputs get the RGB converter; other formats keep the current pin
            // as the chain end.
            if (outType.subType != MediaSubType.YUY2 &&
                    outType.subType != MediaSubType.I420)
                return;

            yuv2rgbFilter = new DSBaseFilter();
            if (!yuv2rgbFilter.InitCLSID(filterGraph, DSFilterInitInfoConsts.VFYUV2RGB))
            {
                if (classLogger != null)
                    classLogger.Error("Unable to init YUV2RGB filter");
                return;
            }

            // If the connection fails, outputVideoPin is left pointing at the unconverted pin.
            if (yuv2rgbFilter.ConnectIn(filterGraph, outputVideoPin, false, false, null) != 0)
            {
                if (classLogger != null)
                    classLogger.Error("Unable to connect YUV2RGB filter to video capture device.");
                return;
            }

            // The old pin is released only after a successful connection, then replaced by the
            // converter's output.
            Marshal.ReleaseComObject(outputVideoPin);
            yuv2rgbFilter.GetOut(out outputVideoPin);
        }

        void FillGrabber(IFilterGraph2 filterGraph, string mediaType)
        {
            videoSampleGrabber = new DSSampleGrabber();
            videoSampleGrabber.Name = "RAW video grabber";
            videoSampleGrabber.Init(filterGraph);

            videoSampleGrabber.OneShot = false;
            videoSampleGrabber.BufferSamples = true;
            videoSampleGrabber.OnBufferCB -= VideoSampleGrabber_OnBufferCB;
            videoSampleGrabber.OnBufferCB += VideoSampleGrabber_OnBufferCB;
            videoSampleGrabber.SetCallback(1);

            videoSampleGrabber.MediaTypeFilled = false;
            videoSampleGrabber.SetMediaType(mediaType);
            videoSampleGrabber.ApplyMediaType();

            // A failed direct connection leaves outputVideoPin unchanged. A successful one
            // releases it and moves the chain end to the grabber's output.
            if (videoSampleGrabber.ConnectDirectIn(filterGraph, outputVideoPin) != 0)
            {
                if (classLogger != null)
                    classLogger.Error("Unable to connect video sample grabber");
            }
            else
            {
                if (outputVideoPin != null)
                {
                    Marshal.ReleaseComObject(outputVideoPin);
                    outputVideoPin = null;
                }

                videoSampleGrabber.GetOut(out outputVideoPin);
            }

            // The grabber's media type is filled whether or not the connection succeeded.
            videoSampleGrabber.FillMediaType();
        }

        void VideoSampleGrabber_OnBufferCB(object sender, SampleGrabberBufferCBEventArgs e)
        {
            try
            {
                if (onVideoFrameBufferRAW != null)
                {
                    bool dataOwner = false;
                    // SampleTime is in seconds and becomes milliseconds, truncated by the cast.
                    // For example, 1.5 s gives 1500. The same value is used for both timestamps,
                    // and dataOwner is passed as false.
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

                    onVideoFrameBufferRAW(this, videoFrameBufferEventArgs);
                }
            }
            catch (Exception ex)
            {
                // Exceptions from the buffer helpers or from subscribers are logged and swallowed
                // so they do not leave the callback.
                if (classLogger != null)
                    classLogger.ErrorException(ex.Message, ex);
            }
        }
    }
}
