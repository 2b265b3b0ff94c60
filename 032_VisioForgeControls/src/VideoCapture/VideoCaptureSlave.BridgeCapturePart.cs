/*
 * Builds the recording and bridge parts of the capture control's DirectShow graphs. The bridge
 * part resets the separate-capture state and then feeds the separate capture graph in one of two
 * ways: it inserts a source filter through _graphBridge, or it creates and configures two
 * virtual-camera filters. The AVI/MKV and H264 CUDA parts each work in two steps. The video step
 * disposes any earlier writer, copies the control's settings into a new writer, initialises it and
 * connects _videoOutputPin. The audio step connects the audio pins and builds the graph. The video
 * step calls Build itself only when Audio_RecordAudio is false, so when audio is recorded the
 * matching audio step must follow it. After a successful video connection, _videoOutputPin is
 * released and set to null, so each pin is handed to one writer.
 */
using DirectShowLib;
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using VisioForge.MediaFramework.Classes;
using VisioForge.Types;
using VisioForge.MediaFramework.Interfaces;

namespace VisioForge.Controls.VideoCapture
{
    /// <summary>
    /// Video capture slave class.
    /// </summary>
    public sealed partial class VideoCaptureSlave : IDisposable
    {
        /// <summary>
        /// Every failure is logged rather than thrown, so callers get no signal if the separate
        /// graph ends up without a source.
        /// </summary>
        private void AddBridgeCapturePart()
        {
            NoteFeature("SeparateCapture.AddBridgeCapturePart", "SeparateCapture");
            // Clears the running, paused and elapsed state so a new separate capture starts
            // unpaused at zero milliseconds.
            separateCaptureRunning = false;
            separateCaptureElapsedMs = 0;
            separateCapturePaused = false;

            // The bridge path returns after insertion, so no virtual-camera filters are created in
            // this mode.
            if (useGMFBridge)
            {
                try
                {
                    bridgeSourceFilter = new DSBaseFilter();
                    // Needs bridgeSinkFilter to exist already. The out parameter writes straight
                    // into the new wrapper's Filter field, and any nonzero HRESULT is logged as a
                    // graph error.
                    int hr = _graphBridge.InsertSourceFilter(bridgeSinkFilter.Filter, separateCaptureGraph, out bridgeSourceFilter.Filter);
                    if (hr != 0)
                    {
                        _logger.Error(LocRM.GetString("ErrorGraph"));
                    }
                }
                catch (Exception)
                {
                    _logger.Error(ErrorTools.PrepareError(""));
                }
                return;
            }
            try
            {
                this.bridgeVirtualCameraVideoSource = new DSBaseFilter();
                // If the video source cannot be created, the error is logged and execution still
                // goes on to create the audio source.
                if (!this.bridgeVirtualCameraVideoSource.InitCLSID(separateCaptureGraph, new Guid("AA4DA14E-644B-487a-40CB-517A390B4BEE")))
                {
                    _logger.Error("Unable to create separate capture video source");
                }
                else
                {
                    // The as-cast skips configuration when the filter does not expose
                    // IVFVirtualCamera; no error is logged in that case.
                    IVFVirtualCamera virtual_cam = this.bridgeVirtualCameraVideoSource.Filter as IVFVirtualCamera;
                    if (virtual_cam != null)
                    {
                        DSCommon.configure_virtual_camera(virtual_cam, virtualCameraInstance);
                    }
                }
                IVFVirtualCamera virtual_cam_audio;
                bridgeVirtualCameraAudioSource = new DSBaseFilter();
                // Unlike the video source, a failed audio source ends the method early.
                if (!this.bridgeVirtualCameraAudioSource.InitCLSID(this.separateCaptureGraph, new Guid("B5A463DF-4016-4c40-AA4F-48EC1B51C731")))
                {
                    _logger.Error("Unable to create separate capture audio source");
                    return;
                }
                virtual_cam_audio = this.bridgeVirtualCameraAudioSource.Filter as IVFVirtualCamera;
                if (virtual_cam_audio != null)
                {
                    DSCommon.configure_virtual_camera(virtual_cam_audio, virtualCameraInstance);
                }
            }
            catch (Exception)
            {
                _logger.Error((LocRM.GetString("ErrorGraph")));
                return;
            }
        }

        /// <summary>
        /// Second step of the AVI build when audio is recorded. The main audio pin is connected
        /// first, then each additional input, then the audio output, and Build runs last.
        /// </summary>
        private void add_audio()
        {
            NoteFeature("AVI.AddAudio", "VideoCapture");
            if (aviMkvEncoder.ConnectAudioIn(this.mainFilterGraph, this._audioOutputPin) != 0)
            {
                _logger.Error(("Unable to connect AVI audio"));
            }

            if (additionalAudioInputList.Count > 0)
            {
                // Additional inputs use stream indices starting at 1. With three inputs they get
                // 1, 2 and 3, which lines up with AudioStreamEnabled2 to AudioStreamEnabled4 being
                // set by create_avi_graph.
                for (int num = 0; num < additionalAudioInputList.Count; num++)
                {
                    IPin audioInput;
                    additionalAudioInputList[num].FindOutput(out audioInput);
                    aviMkvEncoder.ConnectAudioIn(this.mainFilterGraph, num + 1, audioInput);
                    // The output pin returned by FindOutput is released each time through the
                    // loop, after it has been passed to the encoder.
                    Marshal.ReleaseComObject(audioInput);
                }
            }

            if (!aviMkvEncoder.ConnectAudioOut(this.mainFilterGraph))
            {
                _logger.Error(("Unable to connect AVI audio"));
            }

            // create_avi_graph left Build to this step when audio is recorded.
            aviMkvEncoder.Build(this.mainFilterGraph);
        }

        /// <summary>
        /// useInfTee is passed straight to the encoder. When audio is recorded, this method leaves
        /// the graph unbuilt for add_audio.
        /// </summary>
        private void create_avi_graph(bool useInfTee)
        {
            NoteFeature("AVI.AddVideo", "VideoCapture");
            try
            {
                // The old encoder's filters are removed from the graph before it is disposed. Any
                // exception during this teardown is ignored, so a new encoder is still created.
                if (this.aviMkvEncoder != null)
                {
                    this.aviMkvEncoder.RemoveFilters();
                    this.aviMkvEncoder.Dispose();
                    this.aviMkvEncoder = null;
                }
            }
            catch (Exception)
            {
            }
            var DSAVIEncoder = new DSAVIEncoder();
            DSAVIEncoder.Filename = Output_Filename;
            DSAVIEncoder.VideoUseCompression = this.Video_Use_Compression;
            DSAVIEncoder.Video_Use_Compression_DecodeUncompressedToRGB =
                this.Video_Use_Compression_DecodeUncompressedToRGB;
            DSAVIEncoder.AudioEnabled = this.Audio_RecordAudio;
            DSAVIEncoder.UseInfTee = useInfTee;
            this.aviMkvEncoder = DSAVIEncoder;

            // A video codec is assigned only when compression is on. Otherwise the encoder keeps
            // its own default.
            if (Video_Use_Compression)
            {
                this.aviMkvEncoder.VideoCodec = this.Video_Codec;
            }

            if (Audio_RecordAudio)
            {
                DSAVIEncoder.AudioBPS = Audio_Codec_BPS;
                DSAVIEncoder.AudioChannels = Audio_Codec_Channels;
                DSAVIEncoder.AudioSamplesPerSec = Audio_Codec_SampleRate;
                DSAVIEncoder.AudioCodec = Audio_Codec_Name;
                DSAVIEncoder.AudioUseCompression = this.Audio_Use_Compression;
                DSAVIEncoder.AudioLameUseInAVI = this.Audio_LAME_UseInAVI;

                // The capture frame rate is set only inside the audio branch. Screen capture
                // without audio therefore leaves CaptureFrameRateEnabled untouched.
                if (Mode == VFVideoCaptureMode.ScreenCapture)
                {
                    DSAVIEncoder.CaptureFrameRateEnabled = true;
                    DSAVIEncoder.CaptureFrameRate = Screen_Capture_FrameRate;
                }

                // The LAME settings are copied only when LAME is used inside AVI. Otherwise the
                // encoder keeps its own values.
                if (this.Audio_LAME_UseInAVI)
                {
                    DSAVIEncoder.AudioLameCbrBitrate = Audio_LAME_CBR_Bitrate;
                    DSAVIEncoder.AudioLameChannelsMode = Audio_LAME_Channels_Mode;
                    DSAVIEncoder.AudioLameCopyright = Audio_LAME_Copyright;
                    DSAVIEncoder.AudioLameCrcProtected = Audio_LAME_CRC_Protected;
                    DSAVIEncoder.AudioLameDisableShortBlocks = Audio_LAME_Disable_Short_Blocks;
                    DSAVIEncoder.AudioLameEnableXingVbrTag = Audio_LAME_Enable_Xing_VBR_Tag;
                    DSAVIEncoder.AudioLameEncodingQuality = Audio_LAME_Encoding_Quality;
                    DSAVIEncoder.AudioLameForceMono = Audio_LAME_Force_Mono;
                    DSAVIEncoder.AudioLameKeepAllFrequencies = Audio_LAME_Keep_All_Frequencies;
                    DSAVIEncoder.AudioLameModeFixed = Audio_LAME_Mode_Fixed;
                    DSAVIEncoder.AudioLameOriginal = Audio_LAME_Original;
                    DSAVIEncoder.AudioLameSampleRate = Audio_LAME_Sample_Rate;
                    DSAVIEncoder.AudioLameStrictlyEnforceVbrMinBitrate = Audio_LAME_Strictly_Enforce_VBR_Min_Bitrate;
                    DSAVIEncoder.AudioLameStrictISOCompliance = Audio_LAME_Strict_ISO_Compliance;
                    DSAVIEncoder.AudioLameVbrMaxBitrate = Audio_LAME_VBR_Max_Bitrate;
                    DSAVIEncoder.AudioLameVbrMinBitrate = Audio_LAME_VBR_Min_Bitrate;
                    DSAVIEncoder.AudioLameVbrMode = Audio_LAME_VBR_Mode;
                    DSAVIEncoder.AudioLameVbrQuality = Audio_LAME_VBR_Quality;
                    DSAVIEncoder.AudioLameVoiceEncodingMode = Audio_LAME_Voice_Encoding_Mode;
                }

                // Each extra stream flag depends on how many additional inputs there are. With 0
                // inputs all flags are false, with 3 inputs streams 2 to 4 are on, and 7 or more
                // inputs switch on all of streams 2 to 8.
                DSAVIEncoder.AudioStreamEnabled2 = additionalAudioInputList.Count > 0;
                DSAVIEncoder.AudioStreamEnabled3 = additionalAudioInputList.Count > 1;
                DSAVIEncoder.AudioStreamEnabled4 = additionalAudioInputList.Count > 2;
                DSAVIEncoder.AudioStreamEnabled5 = additionalAudioInputList.Count > 3;
                DSAVIEncoder.AudioStreamEnabled6 = additionalAudioInputList.Count > 4;
                DSAVIEncoder.AudioStreamEnabled7 = additionalAudioInputList.Count > 5;
                DSAVIEncoder.AudioStreamEnabled8 = additionalAudioInputList.Count > 6;
            }

            // If Init fails, no video is connected, but Build below still runs when audio is off.
            if (this.aviMkvEncoder.Init(this.mainFilterGraph))
            {
                this.aviMkvEncoder.AddVideoCapture();
                // A nonzero result is logged as an invalid compressor and the pin is kept. On
                // success the pin is released and cleared so it cannot be connected again.
                if (aviMkvEncoder.ConnectVideoIn(this.mainFilterGraph, this._videoOutputPin) != 0)
                {
                    _logger.Error((LocRM.GetString("InvalidVideoCompressor")));
                }
                else if (this._videoOutputPin != null)
                {
                    global::VisioForge.Shared.ComHelper.ReleaseComObject(this._videoOutputPin);
                    this._videoOutputPin = null;
                }
            }

            // Build runs here only when audio is off. When audio is on, the graph stays unbuilt
            // until add_audio is called.
            if (!Audio_RecordAudio)
            {
                this.aviMkvEncoder.Build(mainFilterGraph);
            }
        }

        /// <summary>
        /// Audio step of the H264 CUDA writer. It must run after create_h264_cuda_graph_video,
        /// because it uses h264CUDAWriter and is the step that builds the graph when audio is
        /// recorded.
        /// </summary>
        private void create_h264_cuda_graph_audio()
        {
            NoteFeature("MP4CUDA.AddAudio", "VideoCapture");
            // A failed audio connection is only logged, and Build is still attempted afterwards.
            if (h264CUDAWriter.ConnectAudioIn(mainFilterGraph, _audioOutputPin) != 0)
            {
                _logger.Error(("Unable to connect H264 CUDA output: audio."));
            }
            if (!h264CUDAWriter.Build(this.mainFilterGraph, this.captureBuilder))
            {
                _logger.Error(("Unable to build H264 CUDA graph."));
            }
        }

        /// <summary>
        /// Video step of the H264 CUDA writer. It tears down any earlier writer, copies every
        /// MP4_CUDA setting, then initialises the writer and connects the video pin.
        /// </summary>
        private void create_h264_cuda_graph_video()
        {
            NoteFeature("MP4CUDA.AddVideo", "VideoCapture");
            try
            {
                // Teardown exceptions are ignored here, the same way as in create_avi_graph.
                if (this.h264CUDAWriter != null)
                {
                    this.h264CUDAWriter.RemoveFilters();
                    this.h264CUDAWriter.Dispose();
                    this.h264CUDAWriter = null;
                }
            }
            catch (Exception)
            {
            }
            var DSH264CUDAEncoder = new DSH264CUDAEncoder();
            DSH264CUDAEncoder.Filename = Output_Filename;
            DSH264CUDAEncoder.AudioEnabled = Audio_RecordAudio;
            DSH264CUDAEncoder.Video_Bitrate = MP4_CUDA_Video_Bitrate;
            DSH264CUDAEncoder.Video_BitrateAuto = MP4_CUDA_Video_BitrateAuto;
            DSH264CUDAEncoder.Video_Deblocking = MP4_CUDA_Video_Deblocking;
            DSH264CUDAEncoder.Video_GOP = MP4_CUDA_Video_GOP;
            DSH264CUDAEncoder.Video_IDR_Period = MP4_CUDA_Video_IDR_Period;
            DSH264CUDAEncoder.Video_Level = MP4_CUDA_Video_Level;
            DSH264CUDAEncoder.Video_MBEncoding = MP4_CUDA_Video_MBEncoding;
            DSH264CUDAEncoder.Video_P_Period = MP4_CUDA_Video_P_Period;
            DSH264CUDAEncoder.Video_Profile = MP4_CUDA_Video_Profile;
            DSH264CUDAEncoder.Video_RateControl = MP4_CUDA_Video_RateControl;
            DSH264CUDAEncoder.Video_Deinterlace = MP4_CUDA_Video_Deinterlace;
            DSH264CUDAEncoder.Video_Encoder = MP4_CUDA_Video_Encoder;
            DSH264CUDAEncoder.Video_FieldEncoding = MP4_CUDA_Video_FieldEncoding;
            DSH264CUDAEncoder.Video_ForceGPU_ID = MP4_CUDA_Video_ForceGPU_ID;
            DSH264CUDAEncoder.Video_ForceIDR = MP4_CUDA_Video_ForceIDR;
            DSH264CUDAEncoder.Video_ForceIntra = MP4_CUDA_Video_ForceIntra;
            DSH264CUDAEncoder.Video_MultiGPU = MP4_CUDA_Video_MultiGPU;
            DSH264CUDAEncoder.Video_Peak_Bitrate = MP4_CUDA_Video_Peak_Bitrate;
            DSH264CUDAEncoder.Video_QPLevel_InterB = MP4_CUDA_Video_QPLevel_InterB;
            DSH264CUDAEncoder.Video_QPLevel_InterP = MP4_CUDA_Video_QPLevel_InterP;
            DSH264CUDAEncoder.Video_QPLevel_Intra = MP4_CUDA_Video_QPLevel_Intra;
            DSH264CUDAEncoder.Audio_AAC_Bitrate = MP4_CUDA_Audio_AAC_Bitrate;
            DSH264CUDAEncoder.Audio_AAC_Object = MP4_CUDA_Audio_AAC_Object;
            DSH264CUDAEncoder.Audio_AAC_Output = MP4_CUDA_Audio_AAC_Output;
            DSH264CUDAEncoder.Audio_AAC_Version = MP4_CUDA_Audio_AAC_Version;
            DSH264CUDAEncoder.Encryption_Password = Encryption_Password;
            // Encryption is switched on by the output format alone, not by a separate flag. The
            // password is copied in either case.
            DSH264CUDAEncoder.Encryption_Enabled = Output_Format == VFVideoCaptureOutputFormat.MP4_H264_CUDA_ENCRYPTED;
            DSH264CUDAEncoder.Network_Streaming_Enabled = Network_Streaming_Enabled;
            DSH264CUDAEncoder.Network_Streaming_Format = Network_Streaming_Format;
            DSH264CUDAEncoder.Network_Streaming_URL = Network_Streaming_URL;
            // The writer receives the control's current input frame size, so VideoInWidth and
            // VideoInHeight must be known before this method runs.
            DSH264CUDAEncoder.Video_InputWidth = this.VideoInWidth;
            DSH264CUDAEncoder.Video_InputHeight = this.VideoInHeight;
            h264CUDAWriter = DSH264CUDAEncoder;

            // A nonzero result for the license key only shows a message box; the graph is still
            // built afterwards.
            if (Output_Format == VFVideoCaptureOutputFormat.MP4_H264_CUDA_ENCRYPTED
                && yeldbDcUxQ(Encryption_LicenseKey) != 0)
            {
                MessageBox.Show(("Unregistered Video Encryption SDK usage."));
            }
            if (h264CUDAWriter.Init(this.mainFilterGraph))
            {
                h264CUDAWriter.AddVideoCapture();
                // Apply runs between adding the video capture part and connecting the input pin.
                h264CUDAWriter.Apply();
                // Unlike the AVI path, the connection also gets captureBuilder. The pin is
                // released only when the connection succeeds.
                if (h264CUDAWriter.ConnectVideoIn(this.mainFilterGraph, this.captureBuilder, this._videoOutputPin) != 0)
                {
                    _logger.Error(("Unable to connect H264 CUDA output: video."));
                }
                else if (this._videoOutputPin != null)
                {
                    Marshal.ReleaseComObject(this._videoOutputPin);
                    this._videoOutputPin = null;
                }
            }

            // Without audio the graph is built here. With audio, building is left to
            // create_h264_cuda_graph_audio.
            if (!this.Audio_RecordAudio)
            {
                h264CUDAWriter.Build(this.mainFilterGraph, this.captureBuilder);
            }
        }
    }
}
