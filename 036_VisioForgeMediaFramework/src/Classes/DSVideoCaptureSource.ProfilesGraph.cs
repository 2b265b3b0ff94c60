/*
 * Builds the capture part of a DirectShow graph from a device profile and applies only the first
 * profile whose Name equals this device's name and whose DeviceID appears in this device's ID. The
 * profile's source connections are made first, then video and audio output pins are read from the
 * capture filter. Outside temp mode, when the capture filter has no video output or direct MPEG
 * capture is requested, the profile's encoder connections are made. The mux output is then fed,
 * optionally through a tee that also writes a file, into an MPEG demux, and
 * ConnectRemainingStreams attaches decoders to it. On success outputVideoPin and outputAudioPin
 * point at the last pins in the chain, and ConfiguredUsingProfile reports whether that whole path
 * finished.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using DirectShowLib;
using VisioForge.MediaFramework.Helpers;
using VisioForge.MediaFramework.Interfaces;
using VisioForge.Types;


namespace VisioForge.MediaFramework.Classes
{
public partial class DSVideoCaptureSource : IDisposable
{
    /// <summary>
    /// Leaves the graph untouched when the capture filter is missing, when the device is a
    /// terrestrial, satellite or cable BDA card or has the SamsungPCTV1 subtype, or when no
    /// profiles are loaded.
    /// </summary>
    private void ConfigureProfilesGraph(IFilterGraph2 audiovideoCaptureGraph, ICaptureGraphBuilder2 capGraph)
    {
        int i = 0;
        DSDeviceProfile deviceProfile = null;

        IPin videoOut = null;

        if (this.videoInFilter == null)
        {
            if (classLogger != null)
            {
                classLogger.Error("FVideoIn object is null!");
            }

            return;
        }

        // Reset after the capture-filter check, so that every later early return leaves the flag
        // false; it becomes true only after a matching profile has been fully processed.
        this.ConfiguredUsingProfile = false;

        if (DeviceType == VFDeviceType.TerrestrialCardBDA)
        {
            return;
        }

        if ((DeviceType == VFDeviceType.SatelliteCardBDA) || (DeviceType == VFDeviceType.CableCardBDA))
        {
            return;
        }

        if (DeviceSubtype == VFDeviceSubtype.SamsungPCTV1)
        {
            return;
        }

        if (this.DevicesProfiles == null)
        {
            return;
        }

        // Linear search that stops at the first match because of the break below. Name must be
        // equal, while DeviceID is a case-insensitive substring test: a profile DeviceID
        // "vid_1234" matches a device ID "usb#VID_1234&pid_5678".
        while (i <= this.DevicesProfiles.Count - 1)
        {
            if (this.DevicesProfiles[i].Name == this.Name && DeviceID.IndexOf(this.DevicesProfiles[i].DeviceID, StringComparison.InvariantCultureIgnoreCase) != -1)
            {
                deviceProfile = DevicesProfiles[i];

                int j = 0;

                while (j <= deviceProfile.ConnectionsSrc.Count - 1)
                {
                    // A failed connection is only logged, and the loop goes on to the next one, so
                    // a partial profile can still lead on to the later steps.
                    if (!ConnectFilters(audiovideoCaptureGraph, capGraph, deviceProfile.ConnectionsSrc[j], deviceProfile))
                    {
                        if (classLogger != null)
                        {
                            classLogger.Error("DeviceProfile: Unable to connect " + deviceProfile.ConnectionsSrc[j].SrcFilter + "[" + deviceProfile.ConnectionsSrc[j].SrcPin + "] "
                                + "to " + deviceProfile.ConnectionsSrc[j].DestFilter + "[" + deviceProfile.ConnectionsSrc[j].DestPin + "]");
                        }
                    }

                    j++;
                }

                IAMCrossbar crossbar;
                IAMTVTuner tvTuner;
                GetCrossbarIntf(audiovideoCaptureGraph, capGraph, out crossbar);
                GetTVTunerInterfaces(capGraph, out tvTuner);

                // Pins are read from the capture filter after the profile connections exist;
                // ReadVideoPinInfo runs only when a video output pin was found.
                this.outputVideoPin = GetVideoOutputPin(this.videoInFilter.Filter);
                if (this.outputVideoPin != null)
                {
                    ReadVideoPinInfo();
                }

                // A missing audio pin is not an error here; audio formats are queried only when
                // the pin exists.
                this.outputAudioPin = GetAudioOutputPin(this.videoInFilter.Filter);
                if (this.outputAudioPin == null)
                {
                    if (classLogger != null)
                    {
                        classLogger.Debug("Video capture device audio output pin in null.");
                    }
                }
                else
                {
                    GetAudioFormats();
                }

                // True only when video capture mode, direct capture and the MPEG direct format are
                // all set.
                bool directMPEG = this.VideoCaptureMode && this.DirectCapture && this.DirectCaptureFormat == VFDirectCaptureFormat.MPEG;

                // In temp mode the encoder path is never built. Otherwise it runs when there is no
                // raw video pin, or when direct MPEG is requested even though one exists. In that
                // case the raw pins found above are released and nulled, because the demux chain
                // will supply new ones.
                if (!this.TempMode && (this.outputVideoPin == null || directMPEG))
                {
                    if (this.outputVideoPin != null)
                    {
                        Marshal.ReleaseComObject(this.outputVideoPin);
                        this.outputVideoPin = null;
                    }

                    if (this.outputAudioPin != null)
                    {
                        Marshal.ReleaseComObject(this.outputAudioPin);
                        this.outputAudioPin = null;
                    }

                    j = 0;
                    // Failures are logged in the same way as for the source connections, without
                    // stopping the loop.
                    while (j <= deviceProfile.ConnectionsEnc.Count - 1)
                    {
                        if (!ConnectFilters(audiovideoCaptureGraph, capGraph, deviceProfile.ConnectionsEnc[j], deviceProfile))
                        {
                            if (classLogger != null)
                            {
                                classLogger.Error("DeviceProfile: Unable to connect " + deviceProfile.ConnectionsEnc[j].SrcFilter + "[" + deviceProfile.ConnectionsEnc[j].SrcPin + "] " + "to " +
                                    deviceProfile.ConnectionsEnc[j].DestFilter + "[" + deviceProfile.ConnectionsEnc[j].DestPin + "]");
                            }
                        }

                        j++;
                    }

                    // muxFilter must be set by this point, and so must its Filter; if either is
                    // missing the method returns with ConfiguredUsingProfile still false.
                    if (this.muxFilter == null)
                    {
                        if (classLogger != null)
                        {
                            classLogger.Error("dsMPEGEnc is null.");
                        }
                        return;
                    }

                    if (this.muxFilter.Filter == null)
                    {
                        if (classLogger != null)
                        {
                            classLogger.Error("Unable to add MPEG Encoder [profiles].");
                        }
                        return;
                    }

                    // get encoder output pin
                    videoOut = this.muxFilter.GetFreePinByMediaType(PinDirection.Output, MediaType.Stream);

                    // The search falls through a fixed order: first the Stream type, then Video,
                    // then two further media-type GUIDs, then MPEG-2 sections. The first free
                    // output pin found in that order wins.
                    if (videoOut == null)
                    {
                        videoOut = this.muxFilter.GetFreePinByMediaType(PinDirection.Output, MediaType.Video);
                    }

                    if (videoOut == null)
                    {
                        videoOut = this.muxFilter.GetFreePinByMediaType(PinDirection.Output, new Guid("36523B13-8EE5-11d1-8CA3-0060B057664A"));
                    }

                    if (videoOut == null)
                    {
                        videoOut = this.muxFilter.GetFreePinByMediaType(PinDirection.Output, new Guid("e06d8020-db46-11cf-b4d1-00805f6cbbea"));
                    }

                    if (videoOut == null)
                    {
                        // try to get pin by mediatype
                        videoOut = this.muxFilter.GetFreePinByMediaType(PinDirection.Output, MediaType.Mpeg2Sections);
                    }

                    if (videoOut == null)
                    {
                        if (classLogger != null)
                        {
                            classLogger.Error("Unable to get output pin (MPEG) [profiles].");
                        }
                        return;
                    }

                    int retCode;

                    // With direct MPEG, the mux output goes into videoTee. Tee output 1 feeds the
                    // file dump, and tee output 2 becomes outputVideoPin for the demux.
                    if (directMPEG)
                    {
                        this.videoTee.Init(audiovideoCaptureGraph);
                        retCode = this.videoTee.ConnectDirectIn(audiovideoCaptureGraph, videoOut);
                        // The local mux pin reference is released once the tee is connected;
                        // videoOut is then reused for the tee's first output pin.
                        Marshal.ReleaseComObject(videoOut);

                        if (retCode != 0)
                        {
                            if (classLogger != null)
                            {
                                classLogger.Error("Unable to connect SrcInfTee (MPEG) [profiles].");
                            }
                            return;
                        }

                        this.videoTee.GetOutPin(1, out videoOut);

                        // dump
                        this.dumpFilter = new DSDump();
                        // The dump filter gets Filename both as its Name and as its FileName. Init
                        // adds it to the graph before InitIntf is called.
                        this.dumpFilter.OnFilterAdded += this.Filter_OnFilterAdded;
                        this.dumpFilter.Name = this.Filename;
                        this.dumpFilter.Init(audiovideoCaptureGraph);
                        this.dumpFilter.InitIntf();

                        // save the file
                        this.dumpFilter.FileName = this.Filename;

                        // A direct connection is tried first and ConnectIn is the fallback; a
                        // non-zero result after both ends setup with ConfiguredUsingProfile false.
                        retCode = this.dumpFilter.ConnectDirectIn(audiovideoCaptureGraph, videoOut);
                        if (retCode != 0)
                        {
                            retCode = this.dumpFilter.ConnectIn(audiovideoCaptureGraph, videoOut, false, false, null);
                        }

                        if (videoOut != null)
                        {
                            Marshal.ReleaseComObject(videoOut);
                        }

                        if (retCode != 0)
                        {
                            if (classLogger != null)
                            {
                                classLogger.Error("Unable to connect Dump to SrcInfTee (MPEG) [profiles].");
                            }
                            return;
                        }

                        // Tee output 2 is stored directly into the field and is what the demux
                        // connects to next.
                        this.videoTee.GetOutPin(2, out this.outputVideoPin);
                    }
                    else
                    {
                        // Without direct MPEG the mux output pin itself becomes outputVideoPin, so
                        // the field now owns the reference and it is not released here.
                        this.outputVideoPin = videoOut;
                    }

                    // connect to mpeg demux
                    this.mpegDemux = new DSMPEGDemux();
                    // The demux is connected with the same pattern: a direct connection first,
                    // then ConnectIn as the fallback.
                    this.mpegDemux.OnFilterAdded += this.Filter_OnFilterAdded;
                    this.mpegDemux.Init(audiovideoCaptureGraph);
                    this.mpegDemux.InitIntf();

                    retCode = this.mpegDemux.ConnectDirectIn(audiovideoCaptureGraph, this.outputVideoPin);
                    if (retCode != 0)
                    {
                        retCode = this.mpegDemux.ConnectIn(audiovideoCaptureGraph, this.outputVideoPin, false, false, null);
                    }

                    if (retCode != 0)
                    {
                        if (classLogger != null)
                        {
                            classLogger.Error("Unable to connect MPEG Demux to output pin (MPEG) [profiles].");
                        }
                        return;
                    }

                    // Replaces outputVideoPin and outputAudioPin with pins created on the demux,
                    // or with decoder output pins when decoders are attached.
                    this.ConnectRemainingStreams(audiovideoCaptureGraph);
                }

                // Also reached when the encoder branch was skipped, so a profile whose capture
                // filter already exposes raw video counts as configured.
                this.ConfiguredUsingProfile = true;

                break;
            }

            i = i + 1;
        }

        // In debug mode the graph is saved as _prof.grf under DebugDir on every path that reaches
        // here, including the case where no profile matched.
        if (this.DebugMode)
        {
            FilterGraphTools.SaveGraphFile(audiovideoCaptureGraph, this.DebugDir + "\\_prof.grf");
        }
    }

    /// <summary>
    /// Returns false only for a null graph or a failed CheckSplitter; any other failure is logged
    /// and the method still returns true. It creates Video and Audio output pins on the demux and
    /// optionally chains a decoder after each.
    /// </summary>
    private bool ConnectRemainingStreams(IFilterGraph2 a)
    {
        if (a == null)
        {
            return false;
        }

        MPEG1WaveFormat mpeg1audio = new MPEG1WaveFormat();
        IMPEG2StreamIdMap audioStreamIdMap = null;
        AMMediaType mpeg1AudioType = new AMMediaType();
        IMPEG2StreamIdMap videoStreamIdMap = null;
        AMMediaType mpeg2VideoType = new AMMediaType();
        MPEG2VideoInfo mpeg2VideoInfo = new MPEG2VideoInfo();

        bool lav, ms, useLAV;

        IPin videoInPin = null;
        IPin audioInPin = null;

        try
        {
            if (!CheckSplitter(this.mpegDemux))
            {
                return false;
            }

            // The fields are overwritten below by the pins the demux creates.
            this.outputVideoPin = null;
            this.outputAudioPin = null;

            // audio/video pins
            mpeg1audio.wfx = new WaveFormatEx();
            mpeg1audio.wfx.wFormatTag = 0x0050;
            mpeg1audio.wfx.nChannels = 2;
            mpeg1audio.wfx.nSamplesPerSec = 48000;
            mpeg1audio.wfx.nAvgBytesPerSec = 0;
            mpeg1audio.wfx.wBitsPerSample = 16;
            mpeg1audio.wfx.cbSize = 0;
            // Bytes per sample frame: 16 / 8.0 * 2 = 4, rounded and cast to short.
            mpeg1audio.wfx.nBlockAlign = (short)Math.Round(mpeg1audio.wfx.wBitsPerSample / 8.0d * mpeg1audio.wfx.nChannels);

            mpeg1audio.fwHeadLayer = AcmMpegHeadLayer.Layer2;
            mpeg1audio.dwHeadBitrate = 256000;
            mpeg1audio.fwHeadMode = AcmMpegHeadMode.Stereo;
            mpeg1audio.fwHeadModeExt = 1;
            mpeg1audio.wHeadEmphasis = 1;
            mpeg1audio.fwHeadFlags = AcmMpegHeadFlags.None;
            mpeg1audio.dwPTSLow = 0;
            mpeg1audio.dwPTSHigh = 0;
            mpeg1AudioType.majorType = MediaType.Audio;
            mpeg1AudioType.subType = MediaSubType.MPEG1Payload;
            mpeg1AudioType.formatType = FormatType.WaveEx;
            mpeg1AudioType.fixedSizeSamples = false;
            mpeg1AudioType.temporalCompression = false;
            mpeg1AudioType.sampleSize = 0;
            // formatSize is the full MPEG1WaveFormat size, so the MPEG header fields that follow
            // the WaveFormatEx part are also passed in the format block, which is CoTaskMem memory
            // filled by StructureToPtr.
            mpeg1AudioType.formatSize = Marshal.SizeOf(typeof(MPEG1WaveFormat));
            mpeg1AudioType.formatPtr = Marshal.AllocCoTaskMem(Marshal.SizeOf(mpeg1audio));
            Marshal.StructureToPtr(mpeg1audio, mpeg1AudioType.formatPtr, true);

            mpeg2VideoType.majorType = MediaType.Video;
            mpeg2VideoType.subType = MediaSubType.Mpeg2Video;
            mpeg2VideoType.formatType = FormatType.Mpeg2Video;
            mpeg2VideoType.fixedSizeSamples = false;
            mpeg2VideoType.temporalCompression = true;
            mpeg2VideoType.sampleSize = 0;
            mpeg2VideoType.formatSize = Marshal.SizeOf(typeof(MPEG2VideoInfo));
            mpeg2VideoType.formatPtr = Marshal.AllocCoTaskMem(Marshal.SizeOf(mpeg2VideoInfo));
            // mpeg2VideoInfo keeps its default field values, so the video format block only
            // carries zeroed MPEG2VideoInfo content.
            Marshal.StructureToPtr(mpeg2VideoInfo, mpeg2VideoType.formatPtr, true);

            // The demux creates named output pins from the two media types built above and returns
            // them into the fields.
            this.mpegDemux.Intf.CreateOutputPin(mpeg2VideoType, "Video", out this.outputVideoPin);
            this.mpegDemux.Intf.CreateOutputPin(mpeg1AudioType, "Audio", out this.outputAudioPin);

            // set audio/video stream
            if (this.outputVideoPin is IMPEG2StreamIdMap)
            {
                videoStreamIdMap = this.outputVideoPin as IMPEG2StreamIdMap;
                videoStreamIdMap.MapStreamId(224, MPEG2Program.ElementaryStream, 0, 0);
            }

            if (this.outputAudioPin is IMPEG2StreamIdMap)
            {
                audioStreamIdMap = this.outputAudioPin as IMPEG2StreamIdMap;
                audioStreamIdMap.MapStreamId(192, MPEG2Program.ElementaryStream, 0, 0);
            }

            // lav and ms come from one helper and useLAV from a separate status call; a video
            // decoder is added when a decoder name is configured or either lav or useLAV is true.
            Helpers.DSHelper.GetWin7CodecsStatus(out lav, out ms);

            useLAV = Software_DecodersEx_GetStatusLAV();

            if (!string.IsNullOrEmpty(this.MPEGVideoDecoder) || lav || useLAV)
            {
                this.videoDecoderFilter = new DSCatFilter();
                this.videoDecoderFilter.FilterCategory = FilterCategory.LegacyAmFilterCategory;
                this.videoDecoderFilter.OnFilterAdded += this.Filter_OnFilterAdded;

                // A configured decoder name takes priority and is looked up in the legacy filter
                // category. Otherwise the LAV decoder constant is used when useLAV is set, and the
                // Win7 DTV decoder constant is used in every other case, including when only lav
                // is true.
                if (!string.IsNullOrEmpty(this.MPEGVideoDecoder))
                {
                    this.videoDecoderFilter.Name = this.MPEGVideoDecoder;
                    this.videoDecoderFilter.Init(a);
                }
                else
                {
                    if (useLAV)
                    {
                        this.videoDecoderFilter.Filter = FilterGraphTools.AddFilterFromClsid(a, VisioForge.MediaFramework.Interfaces.DSFilterInitInfoConsts.LAVVideoDecoder, null);
                    }
                    else
                    {
                        this.videoDecoderFilter.Filter = FilterGraphTools.AddFilterFromClsid(a, VisioForge.MediaFramework.Interfaces.DSFilterInitInfoConsts.MSWin7DTVVideoDecoder, null);
                    }
                }

                // A free Video input pin is preferred, with the decoder's input pin 1 as the
                // fallback.
                videoInPin = this.videoDecoderFilter.GetFreePinByMediaType(PinDirection.Input, MediaType.Video);
                if (videoInPin == null)
                {
                    this.videoDecoderFilter.GetInPin(1, out videoInPin);
                }

                // ConnectDXFilters is tried first, and a non-zero result falls back to the graph's
                // Connect. Success is then judged by whether the demux pin is connected, not by
                // either return code.
                if (ConnectDXFilters(a, this.outputVideoPin, videoInPin, null) != 0)
                {
                    a.Connect(this.outputVideoPin, videoInPin);
                }

                // If the connection fails, outputVideoPin stays as the demux's video pin.
                if (!PinHelper.PinConnected(this.outputVideoPin))
                {
                    if (classLogger != null)
                    {
                        classLogger.Error("Unable to connect video decoder to MPEG-2 demux.");
                    }
                }
                else
                {
                    if (this.outputVideoPin != null)
                    {
                        // After a successful connection the demux pin reference is released and
                        // replaced by the decoder's free video output. The width, height and frame
                        // rate are read from that output into the videoInput fields.
                        Marshal.ReleaseComObject(this.outputVideoPin);
                    }

                    // get new free video pin
                    this.outputVideoPin = this.videoDecoderFilter.GetFreePinByMediaType(PinDirection.Output, MediaType.Video);

                    if (this.outputVideoPin != null)
                    {
                        PinHelper.GetPinVideoInfo(this.outputVideoPin, out videoInputWidth, out videoInputHeight, out videoInputFrameRate);
                    }
                }
            }

            if (!string.IsNullOrEmpty(this.MPEGAudioDecoder) || lav || useLAV)
            {
                // The audio path mirrors the video path, using the audio decoder name, constants
                // and Audio media type, but no format details are read afterwards.
                this.audioDecoderFilter = new DSCatFilter();
                this.audioDecoderFilter.FilterCategory = FilterCategory.LegacyAmFilterCategory;
                this.audioDecoderFilter.OnFilterAdded += this.Filter_OnFilterAdded;

                if (!string.IsNullOrEmpty(this.MPEGAudioDecoder))
                {
                    this.audioDecoderFilter.Name = this.MPEGAudioDecoder;
                    this.audioDecoderFilter.Init(a);
                }
                else
                {
                    if (useLAV)
                    {
                        this.audioDecoderFilter.Filter = FilterGraphTools.AddFilterFromClsid(a, VisioForge.MediaFramework.Interfaces.DSFilterInitInfoConsts.LAVAudioDecoder, null);
                    }
                    else
                    {
                        this.audioDecoderFilter.Filter = FilterGraphTools.AddFilterFromClsid(a, VisioForge.MediaFramework.Interfaces.DSFilterInitInfoConsts.MSWin7DTVAudioDecoder, null);
                    }
                }

                audioInPin = this.audioDecoderFilter.GetFreePinByMediaType(PinDirection.Input, MediaType.Audio);
                if (audioInPin == null)
                {
                    this.audioDecoderFilter.GetInPin(1, out audioInPin);
                }

                if (ConnectDXFilters(a, this.outputAudioPin, audioInPin, null) != 0)
                {
                    int hr = a.Connect(this.outputAudioPin, audioInPin);
                }

                if (!PinHelper.PinConnected(this.outputAudioPin))
                {
                    if (classLogger != null)
                    {
                        classLogger.Error("Unable to connect audio decoder to MPEG-2 demux.");
                    }
                }
                else
                {
                    // On success outputAudioPin becomes the decoder's free audio output; on
                    // failure it stays the demux's audio pin.
                    this.outputAudioPin = this.audioDecoderFilter.GetFreePinByMediaType(PinDirection.Output, MediaType.Audio);
                }
            }
        }
        catch (Exception ex)
        {
            // The exception is only logged; execution continues to the finally block and the
            // method returns true.
            if (classLogger != null)
            {
                classLogger.Error(ex.Message, ex);
            }
        }
        finally
        {
            // Only the local decoder input pin references are released here; the output pins
            // stored in the fields are kept for later stages of graph building.
            if (videoInPin != null)
            {
                Marshal.ReleaseComObject(videoInPin);
            }

            if (audioInPin != null)
            {
                Marshal.ReleaseComObject(audioInPin);
            }
        }

        return true;
    }
}
}
