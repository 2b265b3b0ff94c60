/*
 * Builds the output branches of a DirectShow filter graph for the video editing engine: an AVI
 * file writer, two network streamers (an H.264 one and a CUDA H.264 one), and the audio wiring and
 * final build of a separate H.264 file encoder. Each builder throws away any earlier encoder
 * instance and copies the control's current settings onto a new encoder. It then initializes the
 * encoder on engineFilterGraph, connects the current end of the video chain and the audio pins,
 * and builds. They share videoChainEndPin. The AVI path releases it after connecting, so it is
 * left null. The streaming paths replace it with output pin 2 of videoTeeFilter, so another branch
 * can still attach there.
 */
namespace VisioForge.Controls.VideoEdit
{
    using DirectShowLib;
    using NLog;
    using System;
    using System.Runtime.InteropServices;
    using VisioForge.MediaFramework;
    using VisioForge.MediaFramework.Classes;
    using VisioForge.Types;

    public sealed partial class VideoEditSlave : IDisposable
    {
        /// <summary>
        /// Compression settings are copied before Init. The video codec is set only when
        /// compression is on. Audio settings are copied only when audio streams were found.
        /// </summary>
        private void BuildAVIOutput()
        {
            // The old encoder is cleared and disposed before a new one is assigned, so a rebuild
            // does not keep the previous instance alive.
            if (this.avi_encoder != null)
            {
                this.avi_encoder.Clear();
                this.avi_encoder.Dispose();
                this.avi_encoder = null;
            }
            this.avi_encoder = new DSAVIEncoder {
                Filename = this.Output_Filename,
                VideoUseCompression = this.Video_Use_Compression
            };
            if (this.avi_encoder.VideoUseCompression)
            {
                this.avi_encoder.VideoCodec = this.Video_Codec;
            }
            this.avi_encoder.VideoUseCompressionDecodeUncompressedToRGB = this.Video_Use_Compression_DecodeUncompressedToRGB;
            // AudioEnabled follows audioStreamsFound. When it is false, every per-stream flag and
            // LAME value below stays unset on the new encoder.
            this.avi_encoder.AudioEnabled = this.audioStreamsFound;
            if (this.audioStreamsFound)
            {
                this.avi_encoder.AudioBPS = this.Audio_Codec_BPS;
                this.avi_encoder.AudioChannels = this.Audio_Codec_Channels;
                this.avi_encoder.AudioSampleRate = this.Audio_Codec_SampleRate;
                this.avi_encoder.AudioCodec = this.Audio_Codec_Name;
                this.avi_encoder.AudioUseCompression = this.Audio_Use_Compression;
                this.avi_encoder.AudioUseLame = this.Audio_LAME_UseInAVI;
                // The stream flags count from 1 while the pins count from 0. AudioStreamEnabled1
                // tracks audioOutPin0. For example, if only pins 0 and 1 exist, streams 1 and 2
                // are enabled and streams 3 to 8 are disabled.
                this.avi_encoder.AudioStreamEnabled1 = this.audioOutPin0 != null;
                this.avi_encoder.AudioStreamEnabled2 = this.audioOutPin1 != null;
                this.avi_encoder.AudioStreamEnabled3 = this.audioOutPin2 != null;
                this.avi_encoder.AudioStreamEnabled4 = this.audioOutPin3 != null;
                this.avi_encoder.AudioStreamEnabled5 = this.audioOutPin4 != null;
                this.avi_encoder.AudioStreamEnabled6 = this.audioOutPin5 != null;
                this.avi_encoder.AudioStreamEnabled7 = this.audioOutPin6 != null;
                this.avi_encoder.AudioStreamEnabled8 = this.audioOutPin7 != null;
                // LAME parameters are copied only when LAME is selected for AVI audio. Otherwise
                // this method does not touch them.
                if (this.Audio_LAME_UseInAVI)
                {
                    this.avi_encoder.AudioLameCbrBitrate = this.Audio_LAME_CBR_Bitrate;
                    this.avi_encoder.AudioLameChannelsMode = this.Audio_LAME_Channels_Mode;
                    this.avi_encoder.AudioLameCopyright = this.Audio_LAME_Copyright;
                    this.avi_encoder.AudioLameCrcProtected = this.Audio_LAME_CRC_Protected;
                    this.avi_encoder.AudioLameDisableShortBlocks = this.Audio_LAME_Disable_Short_Blocks;
                    this.avi_encoder.AudioLameEnableXingVbrTag = this.Audio_LAME_Enable_Xing_VBR_Tag;
                    this.avi_encoder.AudioLameEncodingQuality = this.Audio_LAME_Encoding_Quality;
                    this.avi_encoder.AudioLameForceMono = this.Audio_LAME_Force_Mono;
                    this.avi_encoder.AudioLameKeepAllFrequencies = this.Audio_LAME_Keep_All_Frequencies;
                    this.avi_encoder.AudioLameModeFixed = this.Audio_LAME_Mode_Fixed;
                    this.avi_encoder.AudioLameOriginal = this.Audio_LAME_Original;
                    this.avi_encoder.AudioLameSampleRate = this.Audio_LAME_Sample_Rate;
                    this.avi_encoder.AudioLameStrictlyEnforceVbrMinBitrate = this.Audio_LAME_Strictly_Enforce_VBR_Min_Bitrate;
                    this.avi_encoder.AudioLameStrictIsoCompliance = this.Audio_LAME_Strict_ISO_Compliance;
                    this.avi_encoder.AudioLameVbrMaxBitrate = this.Audio_LAME_VBR_Max_Bitrate;
                    this.avi_encoder.AudioLameVbrMinBitrate = this.Audio_LAME_VBR_Min_Bitrate;
                    this.avi_encoder.AudioLameVbrMode = this.Audio_LAME_VBR_Mode;
                    this.avi_encoder.AudioLameVbrQuality = this.Audio_LAME_VBR_Quality;
                    this.avi_encoder.AudioLameVoiceEncodingMode = this.Audio_LAME_Voice_Encoding_Mode;
                }
            }
            // Init must succeed before InitIntf and the video connection are attempted.
            if (this.avi_encoder.Init(this.engineFilterGraph))
            {
                this.avi_encoder.InitIntf();
                this.avi_encoder.ConnectVideoIn(this.engineFilterGraph, this.videoChainEndPin);
                if (this.videoChainEndPin != null)
                {
                    // Once video is connected, the end pin is released and nulled. The end of the
                    // video chain then belongs to this branch, and anything later finds
                    // videoChainEndPin null.
                    Marshal.ReleaseComObject(this.videoChainEndPin);
                    this.videoChainEndPin = null;
                }
            }
            else
            {
                // A failed Init is only logged through Cwrq9A2HZC. The method keeps going, and the
                // Build check below still runs.
                Cwrq9A2HZC.Error("Unable to initialize AVI encoder.");
            }
            // Build is called here only when there is no audio. When audio streams exist, this
            // method returns without building, and the encoder's audio inputs are still
            // unconnected.
            if (!this.audioStreamsFound)
            {
                this.avi_encoder.Build(this.engineFilterGraph);
            }
        }

        private void BuildNetworkStreamingH264Output()
        {
            // Any exception from tearing down the previous encoder is swallowed so a new encoder
            // can still be created. If Clear throws, Dispose and the null assignment are skipped,
            // and the field is simply overwritten below.
            try
            {
                if (this.networkH264Encoder != null)
                {
                    this.networkH264Encoder.Clear();
                    this.networkH264Encoder.Dispose();
                    this.networkH264Encoder = null;
                }
            }
            catch
            {
            }
            // Only the first audio pin is used for streaming. Audio is turned on through both
            // AudioEnabled and Audio_Enabled, and only when audioOutPin0 exists. audioOutPin1 to
            // audioOutPin7 are ignored on this path.
            this.networkH264Encoder = new DSH264Encoder {
                Filename = this.Output_Filename,
                AudioEnabled = this.audioOutPin0 != null
            };
            this.networkH264Encoder.Audio_Enabled = this.audioOutPin0 != null;
            // The video and AAC audio settings are taken from the MP4_ property set.
            this.networkH264Encoder.Video_Bitrate = this.MP4_Video_Bitrate;
            this.networkH264Encoder.Video_BitrateAuto = this.MP4_Video_BitrateAuto;
            this.networkH264Encoder.Video_GOP = this.MP4_Video_GOP;
            this.networkH264Encoder.Video_IDR_Period = this.MP4_Video_IDR_Period;
            this.networkH264Encoder.Video_Level = this.MP4_Video_Level;
            this.networkH264Encoder.Video_MBEncoding = this.MP4_Video_MBEncoding;
            this.networkH264Encoder.Video_P_Period = this.MP4_Video_P_Period;
            this.networkH264Encoder.Video_Profile = this.MP4_Video_Profile;
            this.networkH264Encoder.Video_RateControl = this.MP4_Video_RateControl;
            this.networkH264Encoder.Audio_AAC_Bitrate = this.MP4_Audio_AAC_Bitrate;
            this.networkH264Encoder.Audio_AAC_Object = this.MP4_Audio_AAC_Object;
            this.networkH264Encoder.Audio_AAC_Output = this.MP4_Audio_AAC_Output;
            this.networkH264Encoder.Audio_AAC_Version = this.MP4_Audio_AAC_Version;
            this.networkH264Encoder.Video_Target_Usage = this.MP4_Video_Target_Usage;
            this.networkH264Encoder.Video_Sequential_Timing = this.MP4_Video_Sequential_Timing;
            this.networkH264Encoder.Video_PictureType = this.MP4_Video_PictureType;
            // Streaming is switched on, and the URL and container format are passed through before
            // Init.
            this.networkH264Encoder.NetworkStreaming_Enabled = true;
            this.networkH264Encoder.NetworkStreaming_URL = this.Network_Streaming_URL;
            this.networkH264Encoder.NetworkStreaming_Format = this.Network_Streaming_Format;
            // The order matters: Init, then InitIntf, then Apply, and only then the video
            // connection. Apply runs after the interfaces are obtained and before any pins are
            // connected.
            if (this.networkH264Encoder.Init(this.engineFilterGraph))
            {
                this.networkH264Encoder.InitIntf();
                this.networkH264Encoder.Apply();
                // ConnectVideoIn reports success as 0. On failure the error is logged and
                // videoChainEndPin is left untouched.
                if (this.networkH264Encoder.ConnectVideoIn(this.engineFilterGraph, this.captureGraphBuilder2, this.videoChainEndPin) != 0)
                {
                    Cwrq9A2HZC.Error("Unable to connect network streamer output: video.");
                }
                else
                {
                    if (this.videoChainEndPin != null)
                    {
                        // On success the consumed end pin is released, and the chain end is moved
                        // to output pin 2 of videoTeeFilter. Later outputs then connect from the
                        // tee rather than from the pin this encoder took.
                        Marshal.ReleaseComObject(this.videoChainEndPin);
                        this.videoChainEndPin = null;
                    }
                    this.videoTeeFilter.GetOutPin(2, out this.videoChainEndPin);
                }
            }
            // The audio connection runs whether or not Init succeeded. A nonzero result is only
            // logged.
            if (this.audioOutPin0 != null)
            {
                if (this.networkH264Encoder.ConnectAudioIn(this.engineFilterGraph, this.audioOutPin0) != 0)
                {
                    Cwrq9A2HZC.Error("Unable to connect network streamer output: audio.");
                }
            }
            // Build is always called here and its result is not inspected, so earlier failures
            // show up only as log entries.
            this.networkH264Encoder.Build(this.engineFilterGraph);
        }

        /// <summary>
        /// This mirrors the H.264 streaming path, using the MP4_CUDA settings and an encoder whose
        /// Build also takes captureGraphBuilder2.
        /// </summary>
        private void BuildNetworkStreamingCUDAOutput()
        {
            try
            {
                // Teardown works as in the H.264 path: exceptions are swallowed so creating a
                // replacement is never blocked.
                if (this.networkCudaEncoder != null)
                {
                    this.networkCudaEncoder.Clear();
                    this.networkCudaEncoder.Dispose();
                    this.networkCudaEncoder = null;
                }
            }
            catch
            {
            }
            // This encoder has a Deblocking setting that the other path lacks. It sets no target
            // usage, sequential timing or picture type. Audio is again tied only to audioOutPin0.
            this.networkCudaEncoder = new DSH264CUDAEncoder {
                Filename = this.Output_Filename
            };
            this.networkCudaEncoder.AudioEnabled = this.audioOutPin0 != null;
            this.networkCudaEncoder.Video_Bitrate = this.MP4_CUDA_Video_Bitrate;
            this.networkCudaEncoder.Video_BitrateAuto = this.MP4_CUDA_Video_BitrateAuto;
            this.networkCudaEncoder.Video_Deblocking = this.MP4_CUDA_Video_Deblocking;
            this.networkCudaEncoder.Video_GOP = this.MP4_CUDA_Video_GOP;
            this.networkCudaEncoder.Video_IDR_Period = this.MP4_CUDA_Video_IDR_Period;
            this.networkCudaEncoder.Video_Level = this.MP4_CUDA_Video_Level;
            this.networkCudaEncoder.Video_MBEncoding = this.MP4_CUDA_Video_MBEncoding;
            this.networkCudaEncoder.Video_P_Period = this.MP4_CUDA_Video_P_Period;
            this.networkCudaEncoder.Video_Profile = this.MP4_CUDA_Video_Profile;
            this.networkCudaEncoder.Video_RateControl = this.MP4_CUDA_Video_RateControl;
            this.networkCudaEncoder.Audio_AAC_Bitrate = this.MP4_CUDA_Audio_AAC_Bitrate;
            this.networkCudaEncoder.Audio_AAC_Object = this.MP4_CUDA_Audio_AAC_Object;
            this.networkCudaEncoder.Audio_AAC_Output = this.MP4_CUDA_Audio_AAC_Output;
            this.networkCudaEncoder.Audio_AAC_Version = this.MP4_CUDA_Audio_AAC_Version;
            this.networkCudaEncoder.NetworkStreaming_Enabled = true;
            this.networkCudaEncoder.NetworkStreaming_URL = this.Network_Streaming_URL;
            this.networkCudaEncoder.NetworkStreaming_Format = this.Network_Streaming_Format;
            // Init, InitIntf and Apply run in the same order as in the H.264 streaming path,
            // before any connection.
            if (this.networkCudaEncoder.Init(this.engineFilterGraph))
            {
                this.networkCudaEncoder.InitIntf();
                this.networkCudaEncoder.Apply();
                // A zero return means success. After a success the old end pin is released and
                // replaced with tee output pin 2. After a failure the end pin is left as it was.
                if (this.networkCudaEncoder.ConnectVideoIn(this.engineFilterGraph, this.captureGraphBuilder2, this.videoChainEndPin) != 0)
                {
                    Cwrq9A2HZC.Error("Unable to connect network streamer CUDA output: video.");
                }
                else
                {
                    if (this.videoChainEndPin != null)
                    {
                        Marshal.ReleaseComObject(this.videoChainEndPin);
                        this.videoChainEndPin = null;
                    }
                    this.videoTeeFilter.GetOutPin(2, out this.videoChainEndPin);
                }
            }
            if (this.audioOutPin0 != null)
            {
                // Only audioOutPin0 is connected. A nonzero result is logged, and building
                // continues.
                if (this.networkCudaEncoder.ConnectAudioIn(this.engineFilterGraph, this.audioOutPin0) != 0)
                {
                    Cwrq9A2HZC.Error("Unable to connect network streamer CUDA output: audio.");
                }
            }
            // Build returns a bool here, and a false result is logged. Execution still ends
            // normally, with no exception.
            if (!this.networkCudaEncoder.Build(this.engineFilterGraph, this.captureGraphBuilder2))
            {
                Cwrq9A2HZC.Error("Unable to build network streamer CUDA graph.");
            }
        }

        /// <summary>
        /// h264OutputEncoder must already exist, since it is used without a null check. Each
        /// present pin goes to the input with the same index, 0 to 7. A missing pin is skipped
        /// without shifting the ones after it. For example, with pins 0 and 2 present, inputs 0 and
        /// 2 are connected and input 1 is left empty.
        /// </summary>
        private void ConnectH264AudioAndBuild()
        {
            if (this.audioOutPin0 != null)
            {
                // The result of ConnectAudioInX is not checked, so a failed audio link is not
                // reported at this point.
                this.h264OutputEncoder.ConnectAudioInX(this.engineFilterGraph, 0, this.audioOutPin0);
            }
            if (this.audioOutPin1 != null)
            {
                this.h264OutputEncoder.ConnectAudioInX(this.engineFilterGraph, 1, this.audioOutPin1);
            }
            if (this.audioOutPin2 != null)
            {
                this.h264OutputEncoder.ConnectAudioInX(this.engineFilterGraph, 2, this.audioOutPin2);
            }
            if (this.audioOutPin3 != null)
            {
                this.h264OutputEncoder.ConnectAudioInX(this.engineFilterGraph, 3, this.audioOutPin3);
            }
            if (this.audioOutPin4 != null)
            {
                this.h264OutputEncoder.ConnectAudioInX(this.engineFilterGraph, 4, this.audioOutPin4);
            }
            if (this.audioOutPin5 != null)
            {
                this.h264OutputEncoder.ConnectAudioInX(this.engineFilterGraph, 5, this.audioOutPin5);
            }
            if (this.audioOutPin6 != null)
            {
                this.h264OutputEncoder.ConnectAudioInX(this.engineFilterGraph, 6, this.audioOutPin6);
            }
            if (this.audioOutPin7 != null)
            {
                this.h264OutputEncoder.ConnectAudioInX(this.engineFilterGraph, 7, this.audioOutPin7);
            }
            // Build runs after every available audio pin has been attached. A false result is
            // logged and not thrown.
            if (!this.h264OutputEncoder.Build(this.engineFilterGraph))
            {
                Cwrq9A2HZC.Error("Unable to build H264 graph.");
            }
        }
    }
}
