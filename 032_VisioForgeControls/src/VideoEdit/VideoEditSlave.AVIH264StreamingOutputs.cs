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
        /// Replaces any earlier AVI encoder and configures it from the current settings. When audio
        /// is enabled, this method does not build the graph.
        /// </summary>
        private void BuildAVIOutput()
        {
            // The old encoder is cleared and disposed before a new one is made. Unlike the
            // streaming builders, this teardown is not wrapped in a try/catch, so its exceptions
            // propagate.
            if (this.nI19IDZpDY != null)
            {
                this.nI19IDZpDY.Clear();
                this.nI19IDZpDY.Dispose();
                this.nI19IDZpDY = null;
            }
            this.nI19IDZpDY = new DSAVIEncoder {
                Filename = this.Output_Filename,
                VideoUseCompression = this.Video_Use_Compression
            };
            // The codec is assigned only with compression on; otherwise the encoder keeps whatever
            // codec it defaults to.
            if (this.nI19IDZpDY.VideoUseCompression)
            {
                this.nI19IDZpDY.VideoCodec = this.Video_Codec;
            }
            this.nI19IDZpDY.VideoUseCompressionDecodeUncompressedToRGB = this.Video_Use_Compression_DecodeUncompressedToRGB;
            this.nI19IDZpDY.AudioEnabled = this.vsk9cWiI6x;
            if (this.vsk9cWiI6x)
            {
                this.nI19IDZpDY.AudioBPS = this.Audio_Codec_BPS;
                this.nI19IDZpDY.AudioChannels = this.Audio_Codec_Channels;
                this.nI19IDZpDY.AudioSampleRate = this.Audio_Codec_SampleRate;
                this.nI19IDZpDY.AudioCodec = this.Audio_Codec_Name;
                this.nI19IDZpDY.AudioUseCompression = this.Audio_Use_Compression;
                this.nI19IDZpDY.AudioUseLame = this.Audio_LAME_UseInAVI;
                // Each stream flag follows whether its source is non-null, so gaps are allowed;
                // for example, sources 1 and 3 set give flags true, false, true.
                this.nI19IDZpDY.AudioStreamEnabled1 = this.audioOutPin0 != null;
                this.nI19IDZpDY.AudioStreamEnabled2 = this.audioOutPin1 != null;
                this.nI19IDZpDY.AudioStreamEnabled3 = this.audioOutPin2 != null;
                this.nI19IDZpDY.AudioStreamEnabled4 = this.audioOutPin3 != null;
                this.nI19IDZpDY.AudioStreamEnabled5 = this.audioOutPin4 != null;
                this.nI19IDZpDY.AudioStreamEnabled6 = this.audioOutPin5 != null;
                this.nI19IDZpDY.AudioStreamEnabled7 = this.audioOutPin6 != null;
                this.nI19IDZpDY.AudioStreamEnabled8 = this.audioOutPin7 != null;
                // The LAME settings are copied only when LAME is used in AVI; otherwise the
                // encoder keeps its own values.
                if (this.Audio_LAME_UseInAVI)
                {
                    this.nI19IDZpDY.AudioLameCbrBitrate = this.Audio_LAME_CBR_Bitrate;
                    this.nI19IDZpDY.AudioLameChannelsMode = this.Audio_LAME_Channels_Mode;
                    this.nI19IDZpDY.AudioLameCopyright = this.Audio_LAME_Copyright;
                    this.nI19IDZpDY.AudioLameCrcProtected = this.Audio_LAME_CRC_Protected;
                    this.nI19IDZpDY.AudioLameDisableShortBlocks = this.Audio_LAME_Disable_Short_Blocks;
                    this.nI19IDZpDY.AudioLameEnableXingVbrTag = this.Audio_LAME_Enable_Xing_VBR_Tag;
                    this.nI19IDZpDY.AudioLameEncodingQuality = this.Audio_LAME_Encoding_Quality;
                    this.nI19IDZpDY.AudioLameForceMono = this.Audio_LAME_Force_Mono;
                    this.nI19IDZpDY.AudioLameKeepAllFrequencies = this.Audio_LAME_Keep_All_Frequencies;
                    this.nI19IDZpDY.AudioLameModeFixed = this.Audio_LAME_Mode_Fixed;
                    this.nI19IDZpDY.AudioLameOriginal = this.Audio_LAME_Original;
                    this.nI19IDZpDY.AudioLameSampleRate = this.Audio_LAME_Sample_Rate;
                    this.nI19IDZpDY.AudioLameStrictlyEnforceVbrMinBitrate = this.Audio_LAME_Strictly_Enforce_VBR_Min_Bitrate;
                    this.nI19IDZpDY.AudioLameStrictIsoCompliance = this.Audio_LAME_Strict_ISO_Compliance;
                    this.nI19IDZpDY.AudioLameVbrMaxBitrate = this.Audio_LAME_VBR_Max_Bitrate;
                    this.nI19IDZpDY.AudioLameVbrMinBitrate = this.Audio_LAME_VBR_Min_Bitrate;
                    this.nI19IDZpDY.AudioLameVbrMode = this.Audio_LAME_VBR_Mode;
                    this.nI19IDZpDY.AudioLameVbrQuality = this.Audio_LAME_VBR_Quality;
                    this.nI19IDZpDY.AudioLameVoiceEncodingMode = this.Audio_LAME_Voice_Encoding_Mode;
                }
            }
            // If Init fails, the error is only logged. Execution continues, and Build still runs
            // when audio is off.
            if (this.nI19IDZpDY.Init(this.engineFilterGraph))
            {
                this.nI19IDZpDY.InitIntf();
                this.nI19IDZpDY.ConnectVideoIn(this.engineFilterGraph, this.videoChainEndPin);
                // The pin has been handed to ConnectVideoIn. Setting the field to null after the
                // release keeps a later cleanup from releasing it a second time.
                if (this.videoChainEndPin != null)
                {
                    Marshal.ReleaseComObject(this.videoChainEndPin);
                    this.videoChainEndPin = null;
                }
            }
            else
            {
                Cwrq9A2HZC.Error("Unable to initialize AVI encoder.");
            }
            // With audio enabled, Build is not called here, so the graph stays unbuilt after this
            // method.
            if (!this.vsk9cWiI6x)
            {
                this.nI19IDZpDY.Build(this.engineFilterGraph);
            }
        }

        /// <summary>
        /// Streaming always uses only the first audio source; sources 2 to 8 are ignored here.
        /// </summary>
        private void BuildNetworkStreamingH264Output()
        {
            // Failures while tearing down the old streamer are swallowed, so they cannot stop a
            // new one from being created.
            try
            {
                if (this.lOa9jPenea != null)
                {
                    this.lOa9jPenea.Clear();
                    this.lOa9jPenea.Dispose();
                    this.lOa9jPenea = null;
                }
            }
            catch
            {
            }
            this.lOa9jPenea = new DSH264Encoder {
                Filename = this.Output_Filename,
                AudioEnabled = this.audioOutPin0 != null
            };
            // Both audio flags are set from the same test so they cannot disagree.
            this.lOa9jPenea.Audio_Enabled = this.audioOutPin0 != null;
            this.lOa9jPenea.Video_Bitrate = this.MP4_Video_Bitrate;
            this.lOa9jPenea.Video_BitrateAuto = this.MP4_Video_BitrateAuto;
            this.lOa9jPenea.Video_GOP = this.MP4_Video_GOP;
            this.lOa9jPenea.Video_IDR_Period = this.MP4_Video_IDR_Period;
            this.lOa9jPenea.Video_Level = this.MP4_Video_Level;
            this.lOa9jPenea.Video_MBEncoding = this.MP4_Video_MBEncoding;
            this.lOa9jPenea.Video_P_Period = this.MP4_Video_P_Period;
            this.lOa9jPenea.Video_Profile = this.MP4_Video_Profile;
            this.lOa9jPenea.Video_RateControl = this.MP4_Video_RateControl;
            this.lOa9jPenea.Audio_AAC_Bitrate = this.MP4_Audio_AAC_Bitrate;
            this.lOa9jPenea.Audio_AAC_Object = this.MP4_Audio_AAC_Object;
            this.lOa9jPenea.Audio_AAC_Output = this.MP4_Audio_AAC_Output;
            this.lOa9jPenea.Audio_AAC_Version = this.MP4_Audio_AAC_Version;
            this.lOa9jPenea.Video_Target_Usage = this.MP4_Video_Target_Usage;
            this.lOa9jPenea.Video_Sequential_Timing = this.MP4_Video_Sequential_Timing;
            this.lOa9jPenea.Video_PictureType = this.MP4_Video_PictureType;
            this.lOa9jPenea.NetworkStreaming_Enabled = true;
            this.lOa9jPenea.NetworkStreaming_URL = this.Network_Streaming_URL;
            this.lOa9jPenea.NetworkStreaming_Format = this.Network_Streaming_Format;
            // An Init failure is not logged here. The audio connection and Build below still run.
            if (this.lOa9jPenea.Init(this.engineFilterGraph))
            {
                this.lOa9jPenea.InitIntf();
                // Apply runs before any pin is connected, so the settings are in place when video
                // connects.
                this.lOa9jPenea.Apply();
                // A nonzero return means the connection failed.
                if (this.lOa9jPenea.ConnectVideoIn(this.engineFilterGraph, this.eyy9XbPC53, this.videoChainEndPin) != 0)
                {
                    Cwrq9A2HZC.Error("Unable to connect network streamer output: video.");
                }
                else
                {
                    // On success, the pin just consumed is released and the field is reassigned
                    // from output pin 2. The result of GetOutPin is not checked.
                    if (this.videoChainEndPin != null)
                    {
                        Marshal.ReleaseComObject(this.videoChainEndPin);
                        this.videoChainEndPin = null;
                    }
                    this.videoTeeFilter.GetOutPin(2, out this.videoChainEndPin);
                }
            }
            // This runs even when Init or the video connection failed.
            if (this.audioOutPin0 != null)
            {
                if (this.lOa9jPenea.ConnectAudioIn(this.engineFilterGraph, this.audioOutPin0) != 0)
                {
                    Cwrq9A2HZC.Error("Unable to connect network streamer output: audio.");
                }
            }
            // The result of Build is ignored, unlike in the CUDA path.
            this.lOa9jPenea.Build(this.engineFilterGraph);
        }

        /// <summary>
        /// This mirrors the H.264 streaming path, using the MP4_CUDA settings and an encoder whose
        /// Build also takes eyy9XbPC53.
        /// </summary>
        private void BuildNetworkStreamingCUDAOutput()
        {
            try
            {
                if (this.QTs9YgjPmg != null)
                {
                    this.QTs9YgjPmg.Clear();
                    this.QTs9YgjPmg.Dispose();
                    this.QTs9YgjPmg = null;
                }
            }
            catch
            {
            }
            this.QTs9YgjPmg = new DSH264CUDAEncoder {
                Filename = this.Output_Filename
            };
            this.QTs9YgjPmg.AudioEnabled = this.audioOutPin0 != null;
            this.QTs9YgjPmg.Video_Bitrate = this.MP4_CUDA_Video_Bitrate;
            this.QTs9YgjPmg.Video_BitrateAuto = this.MP4_CUDA_Video_BitrateAuto;
            this.QTs9YgjPmg.Video_Deblocking = this.MP4_CUDA_Video_Deblocking;
            this.QTs9YgjPmg.Video_GOP = this.MP4_CUDA_Video_GOP;
            this.QTs9YgjPmg.Video_IDR_Period = this.MP4_CUDA_Video_IDR_Period;
            this.QTs9YgjPmg.Video_Level = this.MP4_CUDA_Video_Level;
            this.QTs9YgjPmg.Video_MBEncoding = this.MP4_CUDA_Video_MBEncoding;
            this.QTs9YgjPmg.Video_P_Period = this.MP4_CUDA_Video_P_Period;
            this.QTs9YgjPmg.Video_Profile = this.MP4_CUDA_Video_Profile;
            this.QTs9YgjPmg.Video_RateControl = this.MP4_CUDA_Video_RateControl;
            this.QTs9YgjPmg.Audio_AAC_Bitrate = this.MP4_CUDA_Audio_AAC_Bitrate;
            this.QTs9YgjPmg.Audio_AAC_Object = this.MP4_CUDA_Audio_AAC_Object;
            this.QTs9YgjPmg.Audio_AAC_Output = this.MP4_CUDA_Audio_AAC_Output;
            this.QTs9YgjPmg.Audio_AAC_Version = this.MP4_CUDA_Audio_AAC_Version;
            this.QTs9YgjPmg.NetworkStreaming_Enabled = true;
            this.QTs9YgjPmg.NetworkStreaming_URL = this.Network_Streaming_URL;
            this.QTs9YgjPmg.NetworkStreaming_Format = this.Network_Streaming_Format;
            if (this.QTs9YgjPmg.Init(this.engineFilterGraph))
            {
                this.QTs9YgjPmg.InitIntf();
                this.QTs9YgjPmg.Apply();
                if (this.QTs9YgjPmg.ConnectVideoIn(this.engineFilterGraph, this.eyy9XbPC53, this.videoChainEndPin) != 0)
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
                    // The field ends up holding output pin 2 only when the video connection
                    // succeeded; otherwise it keeps the pin passed in.
                    this.videoTeeFilter.GetOutPin(2, out this.videoChainEndPin);
                }
            }
            if (this.audioOutPin0 != null)
            {
                if (this.QTs9YgjPmg.ConnectAudioIn(this.engineFilterGraph, this.audioOutPin0) != 0)
                {
                    Cwrq9A2HZC.Error("Unable to connect network streamer CUDA output: audio.");
                }
            }
            // A Build failure is logged, not thrown, so callers get no signal of it.
            if (!this.QTs9YgjPmg.Build(this.engineFilterGraph, this.eyy9XbPC53))
            {
                Cwrq9A2HZC.Error("Unable to build network streamer CUDA graph.");
            }
        }

        /// <summary>
        /// Connects every non-null audio source to the H.264 encoder and then builds the graph.
        /// With no sources set, the graph is built with video only. The return values of the
        /// connect calls are not checked.
        /// </summary>
        private void ConnectH264AudioAndBuild()
        {
            if (this.audioOutPin0 != null)
            {
                this.opb9EfZhZi.ConnectAudioInX(this.engineFilterGraph, 0, this.audioOutPin0);
            }
            if (this.audioOutPin1 != null)
            {
                this.opb9EfZhZi.ConnectAudioInX(this.engineFilterGraph, 1, this.audioOutPin1);
            }
            if (this.audioOutPin2 != null)
            {
                this.opb9EfZhZi.ConnectAudioInX(this.engineFilterGraph, 2, this.audioOutPin2);
            }
            if (this.audioOutPin3 != null)
            {
                this.opb9EfZhZi.ConnectAudioInX(this.engineFilterGraph, 3, this.audioOutPin3);
            }
            if (this.audioOutPin4 != null)
            {
                this.opb9EfZhZi.ConnectAudioInX(this.engineFilterGraph, 4, this.audioOutPin4);
            }
            if (this.audioOutPin5 != null)
            {
                this.opb9EfZhZi.ConnectAudioInX(this.engineFilterGraph, 5, this.audioOutPin5);
            }
            if (this.audioOutPin6 != null)
            {
                this.opb9EfZhZi.ConnectAudioInX(this.engineFilterGraph, 6, this.audioOutPin6);
            }
            if (this.audioOutPin7 != null)
            {
                this.opb9EfZhZi.ConnectAudioInX(this.engineFilterGraph, 7, this.audioOutPin7);
            }
            // A Build failure is only logged.
            if (!this.opb9EfZhZi.Build(this.engineFilterGraph))
            {
                Cwrq9A2HZC.Error("Unable to build H264 graph.");
            }
        }
    }
}
