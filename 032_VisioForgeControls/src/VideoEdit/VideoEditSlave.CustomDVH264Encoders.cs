/*
 * Builds the encoder part of a DirectShow-style filter graph for four output kinds: a custom codec
 * and mux chain, DV, software H264 and CUDA H264. It also hooks up audio for the custom, CUDA, DV
 * and generic output paths. Each refresh method disposes the encoder held in its field, ignoring
 * any errors, and creates a new one from the control's settings. It then initializes the encoder
 * on `graph`, connects the video grabber and, on the paths that release it, drops the grabber's
 * COM reference and nulls the field. When no audio is expected, the refresh method builds the
 * graph itself. Otherwise building is left to the matching audio-connect method, which must run
 * after the refresh so the encoder field is populated.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using VisioForge.MediaFramework.Classes;
using VisioForge.Types;

namespace VisioForge.Controls.VideoEdit
{
    public sealed partial class VideoEditSlave : IDisposable
    {
        /// <summary>
        /// Rebuilds the custom encoder from the Custom_Output_* and Audio_Codec_* settings, then
        /// wires video from vgrabber into it. The graph is built here only when audio is disabled;
        /// otherwise connectCustomEncoderAudio finishes it.
        /// </summary>
        private void referesh_custom_encoder()
        {
            // Errors from tearing down the previous encoder are swallowed so a broken old instance
            // cannot block the rebuild. If Clear throws, the field stays set until it is
            // overwritten below.
            try
            {
                if (custom_encoder != null)
                {
                    custom_encoder.Clear();
                    custom_encoder.Dispose();
                    custom_encoder = null;
                }
            }
            catch
            {
            }
            custom_encoder = new DSCustomEncoder();
            custom_encoder.AudioEnabled = use_audio;
            custom_encoder.AudioBPS = Audio_Codec_BPS;
            custom_encoder.AudioChannels = Audio_Codec_Channels;
            custom_encoder.AudioSampleRate = Audio_Codec_SampleRate;
            custom_encoder.AudioCodec = Custom_Output_Audio_Codec;
            custom_encoder.VideoCodec = Custom_Output_Video_Codec;
            custom_encoder.MuxFilterName = Custom_Output_Mux_Filter_Name;
            custom_encoder.SpecialFileWriterFilterName = Custom_Output_Special_FileWriter_Filter_Name;
            custom_encoder.AudioDS = Custom_Output_Audio_Codec_Use_Filters_Category;
            // Compression is forced on for both streams; no setting in this method can turn it
            // off.
            custom_encoder.AudioUseCompression = true;
            custom_encoder.VideoUseCompression = true;
            custom_encoder.MuxFilterIsEncoder = Custom_Output_Mux_Filter_Is_Encoder;
            custom_encoder.SpecialFileWriterNeeded = Custom_Output_Special_FileWriter_Needed;
            custom_encoder.Filename = Output_Filename;
            custom_encoder.VideoDS = Custom_Output_Video_Codec_Use_Filters_Category;
            // The handler is attached to each new instance, so filters it inserts into the graph
            // are reported through encoder_OnFilterAdded.
            custom_encoder.OnFilterAdded += encoder_OnFilterAdded;
            // On Init failure the method reports an error and returns before the video connect. In
            // that case vgrabber keeps its reference and no Build happens.
            if (!custom_encoder.Init(graph))
            {
                _core.Error("Unable to build custom graph.");
                return;
            }
            // The connect result is not checked. The grabber reference is released right after,
            // whether or not the connection succeeded.
            custom_encoder.ConnectVideoIn(graph, vgrabber, false, null);
            if (vgrabber != null)
            {
                Marshal.ReleaseComObject(vgrabber);
                vgrabber = null;
            }
            // With audio on, Build is deferred so the audio input can be attached first in
            // connectCustomEncoderAudio.
            if (!use_audio)
            {
                custom_encoder.Build(captureGraph);
            }
        }
        /// <summary>
        /// Expects custom_encoder to exist from referesh_custom_encoder. It attaches agrabber,
        /// releases that grabber's COM reference and clears the field, then builds on captureGraph
        /// to complete the graph.
        /// </summary>
        private void connectCustomEncoderAudio()
        {
            custom_encoder.ConnectAudioIn(graph, agrabber);
            if (agrabber != null)
            {
                Marshal.ReleaseComObject(agrabber);
                agrabber = null;
            }
            custom_encoder.Build(captureGraph);
        }
        /// <summary>
        /// Rebuilds the DV encoder from the DV_Capture_* settings and connects video from vgrabber.
        /// Like the custom path, it builds only when audio is off; otherwise connectDVAudio builds.
        /// </summary>
        private void refresh_DV()
        {
            try
            {
                if (dv_encoder != null)
                {
                    dv_encoder.Clear();
                    dv_encoder.Dispose();
                    dv_encoder = null;
                }
            }
            catch
            {
            }
            dv_encoder = new DSDVEncoder();
            dv_encoder.Filename = Output_Filename;
            dv_encoder.Type2 = DV_Capture_Type2;
            dv_encoder.VideoFormat = DV_Capture_Video_Format;
            dv_encoder.AudioEnabled = use_audio;
            // Channel count and sample rate are set only when audio is enabled; otherwise the
            // encoder keeps whatever values it starts with.
            if (use_audio)
            {
                dv_encoder.AudioChannels = DV_Capture_Audio_Channels;
                dv_encoder.AudioSampleRate = DV_Capture_Audio_SampleRate;
            }
            // The chain stops at the first failure. vgrabber is released only when Init succeeds
            // and ConnectVideoIn returns 0. On either failure an error is reported, but execution
            // still falls through to the Build step below.
            if (!dv_encoder.Init(graph))
            {
                _core.Error("");
            }
            else if (dv_encoder.ConnectVideoIn(graph, vgrabber) != 0)
            {
                _core.Error("");
            }
            else
            {
                Marshal.ReleaseComObject(vgrabber);
                vgrabber = null;
            }
            if (!use_audio)
            {
                // Unlike the custom encoder, DV builds on graph rather than captureGraph.
                dv_encoder.Build(graph);
            }
        }
        /// <summary>
        /// Rebuilds the software H264 encoder from the MP4_* and Audio_LAME_* settings, initializes
        /// and configures it, and connects video using both graph and captureGraph.
        /// </summary>
        private void refresh_H264()
        {
            try
            {
                if (h264_encoder != null)
                {
                    h264_encoder.Clear();
                    h264_encoder.Dispose();
                    h264_encoder = null;
                }
            }
            catch (Exception ex)
            {
            }
            // Unset limits are derived from the target bitrate. For example, with
            // MP4_Video_Bitrate 4001 and both limits 0, max becomes 8002 and min becomes 2000
            // through integer division. The derived values are written back to the properties, so
            // later refreshes see them as set and keep them even if the bitrate changes.
            if (MP4_Video_MaxBitrate <= 0)
            {
                MP4_Video_MaxBitrate = MP4_Video_Bitrate * 2;
            }
            if (MP4_Video_MinBitrate <= 0)
            {
                MP4_Video_MinBitrate = MP4_Video_Bitrate / 2;
            }
            // Audio here depends on which grabbers exist rather than on use_audio. Stream 1
            // follows agrabber, and streams 2 to 8 follow agrabber1 to agrabber7.
            DSH264Encoder v2 = new DSH264Encoder
            {
                Filename = Output_Filename,
                AudioEnabled = (agrabber != null),
                Video_Bitrate = MP4_Video_Bitrate,
                Video_BitrateAuto = MP4_Video_BitrateAuto,
                Video_GOP = MP4_Video_GOP,
                Video_IDR_Period = MP4_Video_IDR_Period,
                Video_Level = MP4_Video_Level,
                Video_MBEncoding = MP4_Video_MBEncoding,
                Video_P_Period = MP4_Video_P_Period,
                Video_Profile = MP4_Video_Profile,
                Video_RateControl = MP4_Video_RateControl,
                Audio_AAC_Bitrate = MP4_Audio_AAC_Bitrate,
                Audio_AAC_Object = MP4_Audio_AAC_Object,
                Audio_AAC_Output = MP4_Audio_AAC_Output,
                Audio_AAC_Version = MP4_Audio_AAC_Version,
                Video_Target_Usage = MP4_Video_Target_Usage,
                Video_Sequential_Timing = MP4_Video_Sequential_Timing,
                Video_Picture_Type = MP4_Video_PictureType,
                Video_MaxBitrate = MP4_Video_MaxBitrate,
                Video_MinBitrate = MP4_Video_MinBitrate,
                Video_VBV_Buffer_Size = MP4_Video_VBV_Buffer_Size,
                LegacyCodecs = MP4_LegacyCodecs,
                AudioStreamEnabled1 = (agrabber != null),
                AudioStreamEnabled2 = (this.agrabber1 != null),
                AudioStreamEnabled3 = (this.agrabber2 != null),
                AudioStreamEnabled4 = (this.agrabber3 != null),
                AudioStreamEnabled5 = (this.agrabber4 != null),
                AudioStreamEnabled6 = (this.agrabber5 != null),
                AudioStreamEnabled7 = (this.agrabber6 != null),
                AudioStreamEnabled8 = (this.agrabber7 != null),
                DRMPassword = this.Encryption_Password,
                Encryption_Enabled = (Output_Format == VFVideoEditOutputFormat.Encrypted),
                Audio_Use_LAME = (MP4_Audio_Format == VFMP4AudioEncoder.LAME),
                LAME_CBRBitrate = Audio_LAME_CBR_Bitrate,
                LAME_ChannelsMode = Audio_LAME_Channels_Mode,
                LAME_Copyright = Audio_LAME_Copyright,
                LAME_CRC_Protected = Audio_LAME_CRC_Protected,
                LAME_DisableShortBlocks = Audio_LAME_Disable_Short_Blocks,
                LAME_EnableXingVBRTag = Audio_LAME_Enable_Xing_VBR_Tag,
                LAME_EncodingQuality = Audio_LAME_Encoding_Quality,
                LAME_ForceMono = Audio_LAME_Force_Mono,
                LAME_KeepAllFrequencies = Audio_LAME_Keep_All_Frequencies,
                LAME_ModeFixed = Audio_LAME_Mode_Fixed,
                LAME_Original = Audio_LAME_Original,
                LAME_SampleRate = Audio_LAME_Sample_Rate,
                LAME_StrictlyEnforceVBRMinBitrate = Audio_LAME_Strictly_Enforce_VBR_Min_Bitrate,
                LAME_StrictISOCompliance = Audio_LAME_Strict_ISO_Compliance,
                LAME_VBR_Max_Bitrate = Audio_LAME_VBR_Max_Bitrate,
                LAME_VBRMinBitrate = Audio_LAME_VBR_Min_Bitrate,
                LAME_VBR_Mode = Audio_LAME_VBR_Mode,
                LAME_VBR_Quality = Audio_LAME_VBR_Quality,
                LAME_VoiceEncodingMode = Audio_LAME_Voice_Encoding_Mode
            };
            h264_encoder = v2;
            // For encrypted output with a non-empty license key, a modal message box is shown,
            // which blocks until the user dismisses it.
            if ((Output_Format == VFVideoEditOutputFormat.Encrypted) && (GetStringLength(Encryption_LicenseKey) != 0))
            {
                MessageBox.Show("");
            }
            // Configure and Apply run only after a successful Init and before video is connected.
            // If Init fails, nothing is reported here and the Build step below still runs when
            // there is no audio grabber.
            if (h264_encoder.Init(graph))
            {
                h264_encoder.Configure();
                h264_encoder.Apply();
                if (h264_encoder.ConnectVideoIn(graph, captureGraph, vgrabber) != 0)
                {
                    _core.Error("Unable to connect H264 output: video.");
                }
                else if (vgrabber != null)
                {
                    Marshal.ReleaseComObject(vgrabber);
                    vgrabber = null;
                }
            }
            // When an audio grabber exists, Build is skipped here so audio can be attached before
            // the graph is finished.
            if (agrabber == null)
            {
                h264_encoder.Build(graph);
            }
        }
        /// <summary>
        /// Despite releasing the old instance first, this method also creates a new CUDA H264
        /// encoder from the MP4_CUDA_* settings, connects video and, when audio is off, builds the
        /// graph.
        /// </summary>
        private void releaseH264CUDA()
        {
            try
            {
                if (H264_CUDA_encoder != null)
                {
                    H264_CUDA_encoder.Clear();
                    H264_CUDA_encoder.Dispose();
                    H264_CUDA_encoder = null;
                }
            }
            catch
            {
            }
            H264_CUDA_encoder = new DSH264CUDAEncoder();
            H264_CUDA_encoder.Filename = Output_Filename;
            H264_CUDA_encoder.AudioEnabled = use_audio;
            H264_CUDA_encoder.Video_Bitrate = MP4_CUDA_Video_Bitrate;
            H264_CUDA_encoder.Video_BitrateAuto = MP4_CUDA_Video_BitrateAuto;
            H264_CUDA_encoder.Video_Deblocking = MP4_CUDA_Video_Deblocking;
            H264_CUDA_encoder.Video_GOP = MP4_CUDA_Video_GOP;
            H264_CUDA_encoder.Video_IDR_Period = MP4_CUDA_Video_IDR_Period;
            H264_CUDA_encoder.Video_Level = MP4_CUDA_Video_Level;
            H264_CUDA_encoder.Video_MBEncoding = MP4_CUDA_Video_MBEncoding;
            H264_CUDA_encoder.Video_P_Period = MP4_CUDA_Video_P_Period;
            H264_CUDA_encoder.Video_Profile = MP4_CUDA_Video_Profile;
            H264_CUDA_encoder.Video_RateControl = MP4_CUDA_Video_RateControl;
            H264_CUDA_encoder.Video_Deinterlace = MP4_CUDA_Video_Deinterlace;
            H264_CUDA_encoder.Video_Encoder = MP4_CUDA_Video_Encoder;
            H264_CUDA_encoder.Video_FieldEncoding = MP4_CUDA_Video_FieldEncoding;
            H264_CUDA_encoder.Video_ForceGPU_ID = MP4_CUDA_Video_ForceGPU_ID;
            H264_CUDA_encoder.Video_ForceIDR = MP4_CUDA_Video_ForceIDR;
            H264_CUDA_encoder.Video_ForceIntra = MP4_CUDA_Video_ForceIntra;
            H264_CUDA_encoder.Video_MultiGPU = MP4_CUDA_Video_MultiGPU;
            H264_CUDA_encoder.Video_Peak_Bitrate = MP4_CUDA_Video_Peak_Bitrate;
            H264_CUDA_encoder.Video_QPLevel_InterB = MP4_CUDA_Video_QPLevel_InterB;
            H264_CUDA_encoder.Video_QPLevel_InterP = MP4_CUDA_Video_QPLevel_InterP;
            H264_CUDA_encoder.Video_QPLevel_Intra = MP4_CUDA_Video_QPLevel_Intra;
            H264_CUDA_encoder.Audio_AAC_Bitrate = MP4_CUDA_Audio_AAC_Bitrate;
            H264_CUDA_encoder.Audio_AAC_Object = MP4_CUDA_Audio_AAC_Object;
            H264_CUDA_encoder.Audio_AAC_Output = MP4_CUDA_Audio_AAC_Output;
            H264_CUDA_encoder.Audio_AAC_Version = MP4_CUDA_Audio_AAC_Version;
            H264_CUDA_encoder.AudioStreamEnabled1 = (agrabber != null);
            H264_CUDA_encoder.AudioStreamEnabled2 = (this.agrabber1 != null);
            H264_CUDA_encoder.AudioStreamEnabled3 = (this.agrabber2 != null);
            H264_CUDA_encoder.AudioStreamEnabled4 = (this.agrabber3 != null);
            H264_CUDA_encoder.AudioStreamEnabled5 = (this.agrabber4 != null);
            H264_CUDA_encoder.AudioStreamEnabled6 = (this.agrabber5 != null);
            H264_CUDA_encoder.AudioStreamEnabled7 = (this.agrabber6 != null);
            H264_CUDA_encoder.AudioStreamEnabled8 = (this.agrabber7 != null);
            H264_CUDA_encoder.DRMPassword = this.Encryption_Password;
            H264_CUDA_encoder.Encryption_Enabled = (Output_Format == VFVideoEditOutputFormat.Encrypted);
            // The encoder is given the control's VideoWidth and VideoHeight as its input frame
            // size.
            H264_CUDA_encoder.Video_InputWidth = this.VideoWidth;
            H264_CUDA_encoder.Video_InputHeight = this.VideoHeight;
            if ((Output_Format == VFVideoEditOutputFormat.Encrypted) && (GetStringLength(Encryption_LicenseKey) != 0))
            {
                MessageBox.Show("");
            }
            if (H264_CUDA_encoder.Init(graph))
            {
                H264_CUDA_encoder.Configure();
                H264_CUDA_encoder.Apply();
                if (H264_CUDA_encoder.ConnectVideoIn(graph, captureGraph, vgrabber) != 0)
                {
                    _core.Error("Unable to connect H264 CUDA output: video.");
                }
                else if (vgrabber != null)
                {
                    Marshal.ReleaseComObject(vgrabber);
                    vgrabber = null;
                }
            }
            // When audio is off the graph is built here with both graphs; otherwise
            // connectH264CUDAAudio connects the audio streams and builds.
            if (!use_audio)
            {
                H264_CUDA_encoder.Build(graph, captureGraph);
            }
        }
        /// <summary>
        /// Connects each non-null audio grabber to the encoder input matching its position. Gaps
        /// are allowed: if agrabber and agrabber2 are set but agrabber1 is null, only inputs 0 and
        /// 2 are connected, matching the AudioStreamEnabled flags set at creation. The grabbers are
        /// not released here. A failed Build is reported through _core.Error.
        /// </summary>
        private void connectH264CUDAAudio()
        {
            if (agrabber != null)
            {
                H264_CUDA_encoder.ConnectAudioInX(graph, 0, agrabber);
            }
            if (agrabber1 != null)
            {
                H264_CUDA_encoder.ConnectAudioInX(graph, 1, agrabber1);
            }
            if (agrabber2 != null)
            {
                H264_CUDA_encoder.ConnectAudioInX(graph, 2, agrabber2);
            }
            if (agrabber3 != null)
            {
                H264_CUDA_encoder.ConnectAudioInX(graph, 3, agrabber3);
            }
            if (agrabber4 != null)
            {
                H264_CUDA_encoder.ConnectAudioInX(graph, 4, agrabber4);
            }
            if (agrabber5 != null)
            {
                H264_CUDA_encoder.ConnectAudioInX(graph, 5, agrabber5);
            }
            if (agrabber6 != null)
            {
                H264_CUDA_encoder.ConnectAudioInX(graph, 6, agrabber6);
            }
            if (agrabber7 != null)
            {
                H264_CUDA_encoder.ConnectAudioInX(graph, 7, agrabber7);
            }
            if (!H264_CUDA_encoder.Build(graph, captureGraph))
            {
                _core.Error("Unable to build H264 graph.");
            }
        }
        /// <summary>
        /// Expects dv_encoder from refresh_DV. It attaches agrabber, which stays referenced in its
        /// field, and then builds the graph.
        /// </summary>
        private void connectDVAudio()
        {
            dv_encoder.ConnectAudioIn(graph, agrabber);
            dv_encoder.Build(graph);
        }
        /// <summary>
        /// Audio goes to input index 2 of output_filter. The grabber's COM reference is released
        /// afterwards and the field cleared so it is not reused.
        /// </summary>
        private void connectOutputFilterAudio()
        {
            output_filter.ConnectInX(graph, 2, agrabber);
            if (agrabber != null)
            {
                Marshal.ReleaseComObject(agrabber);
                agrabber = null;
            }
        }
    }
}
