// More of the members the capture controls forward to: the output settings under their flat names (MP4_*, WMV_*,
// WebM_*, FFMPEG_*...), each on the settings object of its output kind, and Output_Format in the enum form.
using System.Collections.Generic;
using VisioForge.Types;
using VisioForge.Types.OutputFormat;
using BaseVideoSettings = VisioForge.Types.FFMPEGEXE.BaseVideoSettings;
using MPEG2Settings = VisioForge.Types.FFMPEGEXE.MPEG2Settings;
using X264Settings = VisioForge.Types.FFMPEGEXE.X264Settings;

namespace VisioForge.Controls.VideoCapture
{
    public partial class VideoCaptureCore
    {
        /// <summary>
        /// Gets or sets the output format in its enum form: the kind of the Output_Format object as Start works it
        /// out. Setting it puts an output object of that kind in place: the one in place, else the last one of that
        /// kind it replaced, else the one the Core made for the flat names. A format no object stands for (MPEG2 of a
        /// digital TV source, None...) is kept as the format, with no object.
        /// </summary>
        public VFVideoCaptureOutputFormat Output_Format_Type
        {
            get
            {
                switch (this.Output_Format)
                {
                    case VFMP4Output mp4:
                        return mp4.Encryption ? VFVideoCaptureOutputFormat.Encrypted : VFVideoCaptureOutputFormat.MP4;
                    case VFMP4CUDAOutput cuda:
                        return cuda.Encryption ? VFVideoCaptureOutputFormat.Encrypted : VFVideoCaptureOutputFormat.MP4_CUDA;
                    case VFDirectCaptureMP4Output direct when direct.Muxer == VFDirectCaptureMP4Muxer.GDCL:
                        return VFVideoCaptureOutputFormat.DirectCaptureMP4_GDCL;
                    case VFDirectCaptureMP4Output direct when direct.Muxer == VFDirectCaptureMP4Muxer.Monogram:
                        return VFVideoCaptureOutputFormat.DirectCaptureMP4_Monogram;
                }

                foreach (var kind in OutputKinds)
                {
                    if (this.Output_Format?.GetType() == kind.Value)
                    {
                        return kind.Key;
                    }
                }

                return this.GetOutputFormat();
            }

            set
            {
                this.Keep(this.Output_Format, nameof(this.Output_Format));
                switch (value)
                {
                    case VFVideoCaptureOutputFormat.MP4:
                    case VFVideoCaptureOutputFormat.Encrypted:
                        this.MP4Settings.Encryption = value == VFVideoCaptureOutputFormat.Encrypted;
                        this.Output_Format = this.MP4Settings;
                        break;
                    case VFVideoCaptureOutputFormat.MP4_CUDA:
                        this.MP4CUDASettings.Encryption = false;
                        this.Output_Format = this.MP4CUDASettings;
                        break;
                    case VFVideoCaptureOutputFormat.DirectCaptureMP4_GDCL:
                    case VFVideoCaptureOutputFormat.DirectCaptureMP4_Monogram:
                        var direct = this.OutputSettings<VFDirectCaptureMP4Output>();
                        direct.Muxer = value == VFVideoCaptureOutputFormat.DirectCaptureMP4_GDCL ? VFDirectCaptureMP4Muxer.GDCL : VFDirectCaptureMP4Muxer.Monogram;
                        this.Output_Format = direct;
                        break;
                    default:
                        this.Output_Format = OutputKinds.TryGetValue(value, out var kind) ? (IVFVCBaseOutput)this.Kept(kind, nameof(this.Output_Format)) : null;
                        break;
                }

                this.SetOutputFormat(value);
            }
        }

        /// <summary>
        /// The output object of each format as Start tells them apart (the MP4 kinds and the direct-capture MP4 muxers
        /// aside).
        /// </summary>
        private static readonly Dictionary<VFVideoCaptureOutputFormat, System.Type> OutputKinds = new Dictionary<VFVideoCaptureOutputFormat, System.Type>
        {
            { VFVideoCaptureOutputFormat.AVI, typeof(VFAVIOutput) },
            { VFVideoCaptureOutputFormat.MKV, typeof(VFMKVv1Output) },
            { VFVideoCaptureOutputFormat.WMV, typeof(VFWMVOutput) },
            { VFVideoCaptureOutputFormat.DV, typeof(VFDVOutput) },
            { VFVideoCaptureOutputFormat.ACM, typeof(VFACMOutput) },
            { VFVideoCaptureOutputFormat.MP3, typeof(VFMP3Output) },
            { VFVideoCaptureOutputFormat.M4A, typeof(VFM4AOutput) },
            { VFVideoCaptureOutputFormat.WMA, typeof(VFWMAOutput) },
            { VFVideoCaptureOutputFormat.Speex, typeof(VFSpeexOutput) },
            { VFVideoCaptureOutputFormat.DirectCaptureAVI, typeof(VFDirectCaptureAVIOutput) },
            { VFVideoCaptureOutputFormat.FLAC, typeof(VFFLACOutput) },
            { VFVideoCaptureOutputFormat.OggVorbis, typeof(VFOGGVorbisOutput) },
            { VFVideoCaptureOutputFormat.Custom, typeof(VFCustomOutput) },
            { VFVideoCaptureOutputFormat.MOV, typeof(VFMOVOutput) },
            { VFVideoCaptureOutputFormat.FFMPEG, typeof(VFFFMPEGOutput) },
            { VFVideoCaptureOutputFormat.DirectCaptureMKV, typeof(VFDirectCaptureMKVOutput) },
            { VFVideoCaptureOutputFormat.DirectCaptureMPEGTS, typeof(VFDirectCaptureMPEGTSOutput) },
            { VFVideoCaptureOutputFormat.WebM, typeof(VFWebMOutput) },
            { VFVideoCaptureOutputFormat.AnimatedGIF, typeof(VFAnimatedGIFOutput) },
            { VFVideoCaptureOutputFormat.MP4_HW, typeof(VFMP4HWOutput) },
            { VFVideoCaptureOutputFormat.MPEGTS, typeof(VFMPEGTSOutput) },
            { VFVideoCaptureOutputFormat.FFMPEG_EXE, typeof(VFFFMPEGEXEOutput) },
            { VFVideoCaptureOutputFormat.DirectCaptureCustom, typeof(VFDirectCaptureCustomOutput) },
            { VFVideoCaptureOutputFormat.MJPEG, typeof(VFMJPEGOutput) },
            { VFVideoCaptureOutputFormat.Opus, typeof(VFOpusOutput) },
            { VFVideoCaptureOutputFormat.DirectCaptureMOV, typeof(VFDirectCaptureMOVOutput) },
        };

        /// <summary>
        /// The output object of kind T the flat names write to: Output_Format when it is one, else the one the Core
        /// keeps for that kind, which Output_Format_Type puts in place.
        /// </summary>
        private T OutputSettings<T>() where T : class, IVFVCBaseOutput, new() => this.Output_Format as T ?? this.Kept<T>(nameof(this.Output_Format));

        private VFAVIOutput AVISettings => this.OutputSettings<VFAVIOutput>();

        private VFMP4Output MP4Settings => this.OutputSettings<VFMP4Output>();

        private VFMP4CUDAOutput MP4CUDASettings => this.OutputSettings<VFMP4CUDAOutput>();

        private VFWMVOutput WMVSettings => this.OutputSettings<VFWMVOutput>();

        private VFWebMOutput WebMSettings => this.OutputSettings<VFWebMOutput>();

        private VFFLACOutput FLACSettings => this.OutputSettings<VFFLACOutput>();

        private VFSpeexOutput SpeexSettings => this.OutputSettings<VFSpeexOutput>();

        private VFFFMPEGOutput FFMPEGSettings => this.OutputSettings<VFFFMPEGOutput>();

        private VFFFMPEGEXEOutput FFMPEGEXESettings => this.OutputSettings<VFFFMPEGEXEOutput>();

        // Network streaming: Network_Streaming_Output when it is of the kind, else the one the Core keeps for
        // streaming, which "UseMain..." false puts in place (true puts the main output's settings there).
        private VFFFMPEGEXEOutput StreamingFFMPEGEXE => this.Network_Streaming_Output as VFFFMPEGEXEOutput ?? this.Kept<VFFFMPEGEXEOutput>(nameof(this.Network_Streaming_Output));

        private VFWMVOutput StreamingWMV => this.Network_Streaming_Output as VFWMVOutput ?? this.Kept<VFWMVOutput>(nameof(this.Network_Streaming_Output));

        public bool Network_Streaming_FFMPEG_EXE_UseMainFFMPEGEXEOutputSettings
        {
            get => this.Network_Streaming_Output == this.FFMPEGEXESettings;
            set => this.Network_Streaming_Output = value ? this.FFMPEGEXESettings : this.Kept<VFFFMPEGEXEOutput>(nameof(this.Network_Streaming_Output));
        }

        public bool Network_Streaming_WMV_UseMain_WMV_Settings
        {
            get => this.Network_Streaming_Output == this.WMVSettings;
            set => this.Network_Streaming_Output = value ? this.WMVSettings : this.Kept<VFWMVOutput>(nameof(this.Network_Streaming_Output));
        }

        /// <summary>
        /// The video settings of an FFMPEG (executable) output as the kind the encoder's own names need (X264Settings
        /// for H264, MPEG2Settings for GOP and B-frames): a read of another kind gives that kind's defaults; a write
        /// makes the output's video settings of that kind, with the common ones carried over.
        /// </summary>
        private static T EncoderSettings<T>(VFFFMPEGEXEOutput output, bool write) where T : BaseVideoSettings, new()
        {
            if (output.Video is T settings)
            {
                return settings;
            }

            settings = new T();
            if (write)
            {
                var common = output.Video ?? new BaseVideoSettings();
                settings.BasicMode = common.BasicMode;
                settings.Bitrate = common.Bitrate;
                settings.Quality = common.Quality;
                settings.TVSystem = common.TVSystem;
                settings.Width = common.Width;
                settings.Height = common.Height;
                settings.Letterbox = common.Letterbox;
                settings.AspectRatioW = common.AspectRatioW;
                settings.AspectRatioH = common.AspectRatioH;
                output.Video = settings;
            }

            return settings;
        }

        // The H264 level and rate control, which the MP4 output's settings keep as numbers, and its GOP switch (0 off).
        public VFH264Level MP4_Video_H264_Level { get => (VFH264Level)this.MP4Settings.Video.Level; set => this.MP4Settings.Video.Level = (int)value; }
        public VFH264RateControl MP4_Video_H264_RateControl { get => (VFH264RateControl)this.MP4Settings.Video.RateControl; set => this.MP4Settings.Video.RateControl = (int)value; }
        public bool MP4_Video_H264_GOP { get => this.MP4Settings.Video.GOP != 0; set => this.MP4Settings.Video.GOP = value ? 1 : 0; }

        // The MP4 output's legacy codecs (its Legacy mode; off, a fresh output's mode), and its key as a password.
        public bool MP4_LegacyCodecs
        {
            get => this.MP4Settings.MP4Mode == VFMP4Mode.Legacy;
            set
            {
                if (value || this.MP4_LegacyCodecs)
                {
                    this.MP4Settings.MP4Mode = value ? VFMP4Mode.Legacy : default;
                }
            }
        }

        public string Encryption_Password
        {
            get => this.MP4Settings.Encryption_Key as string;
            set
            {
                this.MP4Settings.Encryption_Key = value;
                this.MP4Settings.Encryption_KeyType = VFEncryptionKeyType.Password;
            }
        }

        // AVI output
        public bool Video_Use_Compression { get => this.AVISettings.Video_UseCompression; set => this.AVISettings.Video_UseCompression = value; }
        public bool Video_Use_Compression_DecodeUncompressedToRGB { get => this.AVISettings.Video_UseCompression_DecodeUncompressedToRGB; set => this.AVISettings.Video_UseCompression_DecodeUncompressedToRGB = value; }

        // MP4 output (H264 / AAC): its video (H264) and audio (AAC) settings, and its encryption
        public int MP4_Video_H264_Bitrate { get => this.MP4Settings.Video.Bitrate; set => this.MP4Settings.Video.Bitrate = value; }
        public bool MP4_Video_H264_BitrateAuto { get => this.MP4Settings.Video.BitrateAuto; set => this.MP4Settings.Video.BitrateAuto = value; }
        public int MP4_Video_H264_IDR_Period { get => this.MP4Settings.Video.IDR_Period; set => this.MP4Settings.Video.IDR_Period = value; }
        public VFH264MBEncoding MP4_Video_H264_MBEncoding { get => this.MP4Settings.Video.MBEncoding; set => this.MP4Settings.Video.MBEncoding = value; }
        public int MP4_Video_H264_MaxBitrate { get => this.MP4Settings.Video.MaxBitrate; set => this.MP4Settings.Video.MaxBitrate = value; }
        public int MP4_Video_H264_MinBitrate { get => this.MP4Settings.Video.MinBitrate; set => this.MP4Settings.Video.MinBitrate = value; }
        public int MP4_Video_H264_P_Period { get => this.MP4Settings.Video.P_Period; set => this.MP4Settings.Video.P_Period = value; }
        public int MP4_Video_H264_Preset { get => this.MP4Settings.Video.Preset; set => this.MP4Settings.Video.Preset = value; }
        public VFH264Profile MP4_Video_H264_Profile { get => this.MP4Settings.Video.Profile; set => this.MP4Settings.Video.Profile = value; }
        public VFH264TimeType MP4_Video_H264_Sequential_Timing { get => this.MP4Settings.Video.SequentialTiming; set => this.MP4Settings.Video.SequentialTiming = value; }
        public VFH264TargetUsage MP4_Video_H264_Target_Usage { get => this.MP4Settings.Video.TargetUsage; set => this.MP4Settings.Video.TargetUsage = value; }
        public bool MP4_Video_H264_Deblocking { get; set; }
        public VFH264PictureType MP4_Video_PictureType { get => this.MP4Settings.Video.PictureType; set => this.MP4Settings.Video.PictureType = value; }
        public int MP4_Video_VBV_Buffer_Size { get => this.MP4Settings.Video.VBV_BufferSize; set => this.MP4Settings.Video.VBV_BufferSize = value; }
        public int MP4_Video_Bitrate { get => this.MP4_Video_H264_Bitrate; set => this.MP4_Video_H264_Bitrate = value; }
        public bool MP4_Video_BitrateAuto { get => this.MP4_Video_H264_BitrateAuto; set => this.MP4_Video_H264_BitrateAuto = value; }
        public bool MP4_Video_Deblocking { get => this.MP4_Video_H264_Deblocking; set => this.MP4_Video_H264_Deblocking = value; }
        public bool MP4_Video_GOP { get => this.MP4_Video_H264_GOP; set => this.MP4_Video_H264_GOP = value; }
        public int MP4_Video_IDR_Period { get => this.MP4_Video_H264_IDR_Period; set => this.MP4_Video_H264_IDR_Period = value; }
        public VFH264Level MP4_Video_Level { get => this.MP4_Video_H264_Level; set => this.MP4_Video_H264_Level = value; }
        public VFH264MBEncoding MP4_Video_MBEncoding { get => this.MP4_Video_H264_MBEncoding; set => this.MP4_Video_H264_MBEncoding = value; }
        public int MP4_Video_MaxBitrate { get => this.MP4_Video_H264_MaxBitrate; set => this.MP4_Video_H264_MaxBitrate = value; }
        public int MP4_Video_MinBitrate { get => this.MP4_Video_H264_MinBitrate; set => this.MP4_Video_H264_MinBitrate = value; }
        public int MP4_Video_P_Period { get => this.MP4_Video_H264_P_Period; set => this.MP4_Video_H264_P_Period = value; }
        public VFH264Profile MP4_Video_Profile { get => this.MP4_Video_H264_Profile; set => this.MP4_Video_H264_Profile = value; }
        public VFH264RateControl MP4_Video_RateControl { get => this.MP4_Video_H264_RateControl; set => this.MP4_Video_H264_RateControl = value; }
        public VFH264TimeType MP4_Video_Sequential_Timing { get => this.MP4_Video_H264_Sequential_Timing; set => this.MP4_Video_H264_Sequential_Timing = value; }
        public VFH264TargetUsage MP4_Video_Target_Usage { get => this.MP4_Video_H264_Target_Usage; set => this.MP4_Video_H264_Target_Usage = value; }
        public int MP4_Audio_AAC_Bitrate { get => this.MP4Settings.Audio_AAC.Bitrate; set => this.MP4Settings.Audio_AAC.Bitrate = value; }
        public VFAACObject MP4_Audio_AAC_Object { get => this.MP4Settings.Audio_AAC.Object; set => this.MP4Settings.Audio_AAC.Object = value; }
        public VFAACOutput MP4_Audio_AAC_Output { get => this.MP4Settings.Audio_AAC.Output; set => this.MP4Settings.Audio_AAC.Output = value; }
        public VFAACVersion MP4_Audio_AAC_Version { get => this.MP4Settings.Audio_AAC.Version; set => this.MP4Settings.Audio_AAC.Version = value; }
        public VFEncryptionFormat Encryption_Format { get => this.MP4Settings.Encryption_Format; set => this.MP4Settings.Encryption_Format = value; }
        public object Encryption_Key { get => this.MP4Settings.Encryption_Key; set => this.MP4Settings.Encryption_Key = value; }
        public VFEncryptionKeyType Encryption_KeyType { get => this.MP4Settings.Encryption_KeyType; set => this.MP4Settings.Encryption_KeyType = value; }
        public string Encryption_LicenseKey { get => this.MP4Settings.Encryption_LicenseKey; set => this.MP4Settings.Encryption_LicenseKey = value; }
        public VFEncryptionMode Encryption_Mode { get => this.MP4Settings.Encryption_Mode; set => this.MP4Settings.Encryption_Mode = value; }

        // MP4 output with the CUDA H264 encoder
        public bool MP4_CUDA_Video_H264_Deblocking { get => this.MP4CUDASettings.Video_H264_Deblocking; set => this.MP4CUDASettings.Video_H264_Deblocking = value; }
        public VFCUDAVideoEncoder MP4_CUDA_Video_H264_Encoder { get => this.MP4CUDASettings.Video_Encoder; set => this.MP4CUDASettings.Video_Encoder = value; }
        public bool MP4_CUDA_Video_H264_GOP { get => this.MP4CUDASettings.Video_H264_GOP; set => this.MP4CUDASettings.Video_H264_GOP = value; }
        public VFCUDAH264LevelIDC MP4_CUDA_Video_H264_Level { get => this.MP4CUDASettings.Video_H264_Level; set => this.MP4CUDASettings.Video_H264_Level = value; }
        public VFCUDAH264MBEncoding MP4_CUDA_Video_H264_MBEncoding { get => this.MP4CUDASettings.Video_H264_MBEncoding; set => this.MP4CUDASettings.Video_H264_MBEncoding = value; }
        public int MP4_CUDA_Video_H264_P_Period { get => this.MP4CUDASettings.Video_H264_P_Period; set => this.MP4CUDASettings.Video_H264_P_Period = value; }
        public int MP4_CUDA_Video_H264_Peak_Bitrate { get => this.MP4CUDASettings.Video_H264_PeakBitrate; set => this.MP4CUDASettings.Video_H264_PeakBitrate = value; }
        public int MP4_CUDA_Video_H264_QPLevel_InterP { get => this.MP4CUDASettings.Video_H264_QPLevel_InterP; set => this.MP4CUDASettings.Video_H264_QPLevel_InterP = value; }
        public VFCUDAH264RateControl MP4_CUDA_Video_H264_RateControl { get => this.MP4CUDASettings.Video_H264_RateControl; set => this.MP4CUDASettings.Video_H264_RateControl = value; }
        public int MP4_CUDA_Video_H264_Bitrate { get; set; }
        public bool MP4_CUDA_Video_H264_BitrateAuto { get; set; }
        public bool MP4_CUDA_Video_H264_Deinterlace { get; set; }
        public VFCUDAH264FieldEncoding MP4_CUDA_Video_H264_FieldEncoding { get; set; }
        public bool MP4_CUDA_Video_H264_ForceIDR { get; set; }
        public bool MP4_CUDA_Video_H264_ForceIntra { get; set; }
        public int MP4_CUDA_Video_H264_IDR_Period { get; set; }
        public VFCUDAH264ProfileIDC MP4_CUDA_Video_H264_Profile { get; set; }
        public int MP4_CUDA_Video_H264_QPLevel_InterB { get; set; }
        public int MP4_CUDA_Video_H264_QPLevel_Intra { get; set; }
        public int MP4_CUDA_ForceGPU_ID { get; set; }
        public bool MP4_CUDA_MultiGPU { get; set; }
        public int MP4_CUDA_Audio_AAC_Bitrate { get; set; }
        public VFAACObject MP4_CUDA_Audio_AAC_Object { get; set; }
        public VFAACOutput MP4_CUDA_Audio_AAC_Output { get; set; }
        public VFAACVersion MP4_CUDA_Audio_AAC_Version { get; set; }
        public int MP4_CUDA_Video_Bitrate { get => this.MP4_CUDA_Video_H264_Bitrate; set => this.MP4_CUDA_Video_H264_Bitrate = value; }
        public bool MP4_CUDA_Video_BitrateAuto { get => this.MP4_CUDA_Video_H264_BitrateAuto; set => this.MP4_CUDA_Video_H264_BitrateAuto = value; }
        public bool MP4_CUDA_Video_Deblocking { get => this.MP4_CUDA_Video_H264_Deblocking; set => this.MP4_CUDA_Video_H264_Deblocking = value; }
        public bool MP4_CUDA_Video_Deinterlace { get => this.MP4_CUDA_Video_H264_Deinterlace; set => this.MP4_CUDA_Video_H264_Deinterlace = value; }
        public VFCUDAVideoEncoder MP4_CUDA_Video_Encoder { get => this.MP4_CUDA_Video_H264_Encoder; set => this.MP4_CUDA_Video_H264_Encoder = value; }
        public VFCUDAH264FieldEncoding MP4_CUDA_Video_FieldEncoding { get => this.MP4_CUDA_Video_H264_FieldEncoding; set => this.MP4_CUDA_Video_H264_FieldEncoding = value; }
        public int MP4_CUDA_Video_ForceGPU_ID { get => this.MP4_CUDA_ForceGPU_ID; set => this.MP4_CUDA_ForceGPU_ID = value; }
        public bool MP4_CUDA_Video_ForceIDR { get => this.MP4_CUDA_Video_H264_ForceIDR; set => this.MP4_CUDA_Video_H264_ForceIDR = value; }
        public bool MP4_CUDA_Video_ForceIntra { get => this.MP4_CUDA_Video_H264_ForceIntra; set => this.MP4_CUDA_Video_H264_ForceIntra = value; }
        public bool MP4_CUDA_Video_GOP { get => this.MP4_CUDA_Video_H264_GOP; set => this.MP4_CUDA_Video_H264_GOP = value; }
        public int MP4_CUDA_Video_IDR_Period { get => this.MP4_CUDA_Video_H264_IDR_Period; set => this.MP4_CUDA_Video_H264_IDR_Period = value; }
        public VFCUDAH264LevelIDC MP4_CUDA_Video_Level { get => this.MP4_CUDA_Video_H264_Level; set => this.MP4_CUDA_Video_H264_Level = value; }
        public VFCUDAH264MBEncoding MP4_CUDA_Video_MBEncoding { get => this.MP4_CUDA_Video_H264_MBEncoding; set => this.MP4_CUDA_Video_H264_MBEncoding = value; }
        public bool MP4_CUDA_Video_MultiGPU { get => this.MP4_CUDA_MultiGPU; set => this.MP4_CUDA_MultiGPU = value; }
        public int MP4_CUDA_Video_P_Period { get => this.MP4_CUDA_Video_H264_P_Period; set => this.MP4_CUDA_Video_H264_P_Period = value; }
        public int MP4_CUDA_Video_Peak_Bitrate { get => this.MP4_CUDA_Video_H264_Peak_Bitrate; set => this.MP4_CUDA_Video_H264_Peak_Bitrate = value; }
        public VFCUDAH264ProfileIDC MP4_CUDA_Video_Profile { get => this.MP4_CUDA_Video_H264_Profile; set => this.MP4_CUDA_Video_H264_Profile = value; }
        public int MP4_CUDA_Video_QPLevel_InterB { get => this.MP4_CUDA_Video_H264_QPLevel_InterB; set => this.MP4_CUDA_Video_H264_QPLevel_InterB = value; }
        public int MP4_CUDA_Video_QPLevel_InterP { get => this.MP4_CUDA_Video_H264_QPLevel_InterP; set => this.MP4_CUDA_Video_H264_QPLevel_InterP = value; }
        public int MP4_CUDA_Video_QPLevel_Intra { get => this.MP4_CUDA_Video_H264_QPLevel_Intra; set => this.MP4_CUDA_Video_H264_QPLevel_Intra = value; }
        public VFCUDAH264RateControl MP4_CUDA_Video_RateControl { get => this.MP4_CUDA_Video_H264_RateControl; set => this.MP4_CUDA_Video_H264_RateControl = value; }

        // WMV output
        public VFWMVMode WMV_Mode { get => this.WMVSettings.Mode; set => this.WMVSettings.Mode = value; }
        public string WMV_Internal_Profile_Name { get => this.WMVSettings.Internal_Profile_Name; set => this.WMVSettings.Internal_Profile_Name = value; }
        public string WMV_External_Profile_File_Name { get => this.WMVSettings.External_Profile_FileName; set => this.WMVSettings.External_Profile_FileName = value; }
        public string WMV_External_Profile_Text { get => this.WMVSettings.External_Profile_Text; set => this.WMVSettings.External_Profile_Text = value; }
        public string WMV_Custom_Profile_Name { get => this.WMVSettings.Custom_Profile_Name; set => this.WMVSettings.Custom_Profile_Name = value; }
        public string WMV_Custom_Profile_Description { get => this.WMVSettings.Custom_Profile_Description; set => this.WMVSettings.Custom_Profile_Description = value; }
        public string WMV_Custom_Profile_Language { get => this.WMVSettings.Custom_Profile_Language; set => this.WMVSettings.Custom_Profile_Language = value; }
        public bool WMV_Custom_Audio_StreamPresent { get => this.WMVSettings.Custom_Audio_StreamPresent; set => this.WMVSettings.Custom_Audio_StreamPresent = value; }
        public string WMV_Custom_Audio_Format { get => this.WMVSettings.Custom_Audio_Format; set => this.WMVSettings.Custom_Audio_Format = value; }
        public VFWMVStreamMode WMV_Custom_Audio_Mode { get => this.WMVSettings.Custom_Audio_Mode; set => this.WMVSettings.Custom_Audio_Mode = value; }
        public int WMV_Custom_Audio_PeakBitrate { get => this.WMVSettings.Custom_Audio_PeakBitrate; set => this.WMVSettings.Custom_Audio_PeakBitrate = value; }
        public byte WMV_Custom_Audio_PeakBufferSize { get => this.WMVSettings.Custom_Audio_PeakBufferSize; set => this.WMVSettings.Custom_Audio_PeakBufferSize = value; }
        public VFWMVStreamMode WMV_Custom_Video_Mode { get => this.WMVSettings.Custom_Video_Mode; set => this.WMVSettings.Custom_Video_Mode = value; }
        public int WMV_Custom_Video_Bitrate { get => this.WMVSettings.Custom_Video_Bitrate; set => this.WMVSettings.Custom_Video_Bitrate = value; }
        public int WMV_Custom_Video_PeakBitRate { get => this.WMVSettings.Custom_Video_Peak_BitRate; set => this.WMVSettings.Custom_Video_Peak_BitRate = value; }
        public bool WMV_Custom_Video_Buffer_UseDefault { get => this.WMVSettings.Custom_Video_Buffer_UseDefault; set => this.WMVSettings.Custom_Video_Buffer_UseDefault = value; }
        public int WMV_Custom_Video_Width { get => this.WMVSettings.Custom_Video_Width; set => this.WMVSettings.Custom_Video_Width = value; }
        public int WMV_Custom_Video_Height { get => this.WMVSettings.Custom_Video_Height; set => this.WMVSettings.Custom_Video_Height = value; }
        public bool WMV_Custom_Video_SizeSameAsInput { get => this.WMVSettings.Custom_Video_SizeSameAsInput; set => this.WMVSettings.Custom_Video_SizeSameAsInput = value; }
        public double WMV_Custom_Video_FrameRate { get => this.WMVSettings.Custom_Video_FrameRate; set => this.WMVSettings.Custom_Video_FrameRate = value; }
        public byte WMV_Custom_Video_KeyFrameInterval { get => this.WMVSettings.Custom_Video_KeyFrameInterval; set => this.WMVSettings.Custom_Video_KeyFrameInterval = value; }
        public byte WMV_Custom_Video_Quality { get => this.WMVSettings.Custom_Video_Quality; set => this.WMVSettings.Custom_Video_Quality = value; }
        public byte WMV_Custom_Video_Smoothness { get => this.WMVSettings.Custom_Video_Smoothness; set => this.WMVSettings.Custom_Video_Smoothness = value; }
        public VFWMVTVSystem WMV_Custom_Video_TVSystem { get => this.WMVSettings.Custom_Video_TVSystem; set => this.WMVSettings.Custom_Video_TVSystem = value; }
        public string WMV_Custom_Audio_Codec { get; set; }
        public string WMV_Custom_Audio_LanguageID { get; set; }
        public byte WMV_Custom_Audio_Quality { get; set; }
        public string WMV_Custom_Video_Codec { get; set; }
        public int WMV_Custom_Video_Buffer_Size { get; set; }
        public byte WMV_Custom_Video_PeakBufferSizeSeconds { get; set; }
        public bool WMV_Custom_Video_StreamPresent { get; set; }
        public string WMV_V8_Profile_Name { get; set; }
        public string Network_Streaming_WMV_Profile_FileName { get => this.StreamingWMV.External_Profile_FileName; set => this.StreamingWMV.External_Profile_FileName = value; }

        // WebM output
        public int WebM_Audio_Quality { get => this.WebMSettings.Audio_Quality; set => this.WebMSettings.Audio_Quality = value; }
        public bool WebM_Video_AutoAltRef { get => this.WebMSettings.Video_AutoAltRef; set => this.WebMSettings.Video_AutoAltRef = value; }
        public VP8EndUsageMode WebM_Video_EndUsage { get => this.WebMSettings.Video_EndUsage; set => this.WebMSettings.Video_EndUsage = value; }
        public int WebM_Video_KeyframeMaxInterval { get => this.WebMSettings.Video_Keyframe_MaxInterval; set => this.WebMSettings.Video_Keyframe_MaxInterval = value; }
        public int WebM_Video_LagInFrames { get => this.WebMSettings.Video_LagInFrames; set => this.WebMSettings.Video_LagInFrames = value; }
        public bool WebM_Video_SpatialResamplingAllowed { get => this.WebMSettings.Video_SpatialResampling_Allowed; set => this.WebMSettings.Video_SpatialResampling_Allowed = value; }
        public int WebM_Video_SpatialResamplingUpThreshold { get => this.WebMSettings.Video_SpatialResampling_UpThreshold; set => this.WebMSettings.Video_SpatialResampling_UpThreshold = value; }
        public int WebM_Video_StaticThreshold { get => this.WebMSettings.Video_StaticThreshold; set => this.WebMSettings.Video_StaticThreshold = value; }
        public int WebM_Video_TokenPartition { get => this.WebMSettings.Video_TokenPartition; set => this.WebMSettings.Video_TokenPartition = value; }
        public int WebM_Video_ARNR_MaxFrames { get; set; }
        public int WebM_Video_ARNR_Strength { get; set; }
        public int WebM_Video_ARNR_Type { get; set; }
        public int WebM_Video_Bitrate { get; set; }
        public int WebM_Video_CPUUsed { get; set; }
        public int WebM_Video_Decimate { get; set; }
        public int WebM_Video_DecoderBufferInitialSize { get; set; }
        public int WebM_Video_DecoderBufferOptimalSize { get; set; }
        public int WebM_Video_DecoderBufferSize { get; set; }
        public int WebM_Video_DropframeThreshold { get; set; }
        public WebMVideoEncoder WebM_Video_Encoder { get; set; }
        public bool WebM_Video_ErrorResilient { get; set; }
        public int WebM_Video_FixedKeyframeInterval { get; set; }
        public int WebM_Video_KeyframeMinInterval { get; set; }
        public VP8KeyframeMode WebM_Video_KeyframeMode { get; set; }
        public int WebM_Video_MaxQuantizer { get; set; }
        public int WebM_Video_MinQuantizer { get; set; }
        public VP8QualityMode WebM_Video_Mode { get; set; }
        public int WebM_Video_OvershootPct { get; set; }
        public int WebM_Video_SpatialResamplingDownThreshold { get; set; }
        public int WebM_Video_ThreadCount { get; set; }
        public int WebM_Video_UndershootPct { get; set; }

        // FLAC output
        public bool FLAC_AdaptiveMidSideCoding { get => this.FLACSettings.AdaptiveMidSideCoding; set => this.FLACSettings.AdaptiveMidSideCoding = value; }
        public int FLAC_LPCOrder { get => this.FLACSettings.LPCOrder; set => this.FLACSettings.LPCOrder = value; }
        public bool FLAC_MidSideCoding { get => this.FLACSettings.MidSideCoding; set => this.FLACSettings.MidSideCoding = value; }
        public int FLAC_RiceMax { get => this.FLACSettings.RiceMax; set => this.FLACSettings.RiceMax = value; }
        public int FLAC_RiceMin { get => this.FLACSettings.RiceMin; set => this.FLACSettings.RiceMin = value; }
        public int FLAC_BlockSize { get; set; }
        public bool FLAC_ExhaustiveModelSearch { get; set; }
        public int FLAC_Level { get; set; }

        // Speex output
        public int Speex_BitRate { get => this.SpeexSettings.BitRate; set => this.SpeexSettings.BitRate = value; }
        public bool Speex_UseAGC { get => this.SpeexSettings.UseAGC; set => this.SpeexSettings.UseAGC = value; }
        public bool Speex_UseDenoise { get => this.SpeexSettings.UseDenoise; set => this.SpeexSettings.UseDenoise = value; }
        public SpeexBitrateControl Speex_BitrateControl { get; set; }
        public int Speex_Complexity { get; set; }
        public int Speex_MaxBitRate { get; set; }
        public SpeexEncodeMode Speex_Mode { get; set; }
        public int Speex_Quality { get; set; }
        public bool Speex_UseDTX { get; set; }
        public bool Speex_UseVAD { get; set; }

        // FFMPEG (DLL) output
        public FFMPEGOutputFormat FFMPEG_DLL_OutputFormat { get => this.FFMPEGSettings.OutputFormat; set => this.FFMPEGSettings.OutputFormat = value; }
        public int FFMPEG_DLL_Audio_Bitrate { get; set; }
        public int FFMPEG_DLL_Audio_Channels { get; set; }
        public int FFMPEG_DLL_Audio_SampleRate { get; set; }
        public int FFMPEG_DLL_Video_AspectRatioH { get; set; }
        public int FFMPEG_DLL_Video_AspectRatioW { get; set; }
        public int FFMPEG_DLL_Video_Bitrate { get; set; }
        public int FFMPEG_DLL_Video_BufferSize { get; set; }
        public int FFMPEG_DLL_Video_Height { get; set; }
        public bool FFMPEG_DLL_Video_Interlace { get; set; }
        public int FFMPEG_DLL_Video_MaxBitrate { get; set; }
        public int FFMPEG_DLL_Video_MinBitrate { get; set; }
        public VFFFMPEGDLLTVSystem FFMPEG_DLL_Video_TVSystem { get; set; }
        public int FFMPEG_DLL_Video_Width { get; set; }

        // FFMPEG (executable) output
        public int FFMPEG_EXE_Audio_Bitrate { get => this.FFMPEGEXESettings.Audio.Bitrate; set => this.FFMPEGEXESettings.Audio.Bitrate = value; }
        public int FFMPEG_EXE_Audio_Channels { get => this.FFMPEGEXESettings.Audio.Channels; set => this.FFMPEGEXESettings.Audio.Channels = value; }
        public VisioForge.Types.FFMPEGEXE.AudioEncoder FFMPEG_EXE_Audio_Encoder { get => this.FFMPEGEXESettings.Audio.Encoder; set => this.FFMPEGEXESettings.Audio.Encoder = value; }
        public VisioForge.Types.FFMPEGEXE.AudioMode FFMPEG_EXE_Audio_Mode { get => this.FFMPEGEXESettings.Audio.Mode; set => this.FFMPEGEXESettings.Audio.Mode = value; }
        public int FFMPEG_EXE_Audio_Quality { get => this.FFMPEGEXESettings.Audio.Quality; set => this.FFMPEGEXESettings.Audio.Quality = value; }
        public int FFMPEG_EXE_Audio_SampleRate { get => this.FFMPEGEXESettings.Audio.SampleRate; set => this.FFMPEGEXESettings.Audio.SampleRate = value; }
        public string FFMPEG_EXE_Custom_AdditionalAudioArgs { get => this.FFMPEGEXESettings.Custom_AdditionalAudioArgs; set => this.FFMPEGEXESettings.Custom_AdditionalAudioArgs = value; }
        public string FFMPEG_EXE_Custom_AdditionalCommonArgs { get => this.FFMPEGEXESettings.Custom_AdditionalCommonArgs; set => this.FFMPEGEXESettings.Custom_AdditionalCommonArgs = value; }
        public string FFMPEG_EXE_Custom_AdditionalVideoArgs { get => this.FFMPEGEXESettings.Custom_AdditionalVideoArgs; set => this.FFMPEGEXESettings.Custom_AdditionalVideoArgs = value; }
        public string FFMPEG_EXE_Custom_AllFFMPEGArgs { get => this.FFMPEGEXESettings.Custom_AllFFMPEGArgs; set => this.FFMPEGEXESettings.Custom_AllFFMPEGArgs = value; }
        public int FFMPEG_EXE_ThreadsCount { get => this.FFMPEGEXESettings.ThreadsCount; set => this.FFMPEGEXESettings.ThreadsCount = value; }
        public int FFMPEG_EXE_Video_AspectRatioH { get => this.FFMPEGEXESettings.Video.AspectRatioH; set => this.FFMPEGEXESettings.Video.AspectRatioH = value; }
        public int FFMPEG_EXE_Video_AspectRatioW { get => this.FFMPEGEXESettings.Video.AspectRatioW; set => this.FFMPEGEXESettings.Video.AspectRatioW = value; }
        public int FFMPEG_EXE_Video_Bitrate { get => this.FFMPEGEXESettings.Video.Bitrate; set => this.FFMPEGEXESettings.Video.Bitrate = value; }
        public int FFMPEG_EXE_Video_BufferSize { get => this.FFMPEGEXESettings.VideoBufferSize; set => this.FFMPEGEXESettings.VideoBufferSize = value; }
        public int FFMPEG_EXE_Video_Height { get => this.FFMPEGEXESettings.Video.Height; set => this.FFMPEGEXESettings.Video.Height = value; }
        public bool FFMPEG_EXE_Video_Letterbox { get => this.FFMPEGEXESettings.Video.Letterbox; set => this.FFMPEGEXESettings.Video.Letterbox = value; }
        public VisioForge.Types.FFMPEGEXE.VideoMode FFMPEG_EXE_Video_Mode { get => this.FFMPEGEXESettings.Video.BasicMode; set => this.FFMPEGEXESettings.Video.BasicMode = value; }
        public int FFMPEG_EXE_Video_Quality { get => this.FFMPEGEXESettings.Video.Quality; set => this.FFMPEGEXESettings.Video.Quality = value; }
        public VisioForge.Types.FFMPEGEXE.TVSystem FFMPEG_EXE_Video_TVSystem { get => this.FFMPEGEXESettings.Video.TVSystem; set => this.FFMPEGEXESettings.Video.TVSystem = value; }
        public int FFMPEG_EXE_Video_Width { get => this.FFMPEGEXESettings.Video.Width; set => this.FFMPEGEXESettings.Video.Width = value; }
        public int FFMPEG_EXE_Video_GOPSize { get => EncoderSettings<MPEG2Settings>(this.FFMPEGEXESettings, false).GOPSize; set => EncoderSettings<MPEG2Settings>(this.FFMPEGEXESettings, true).GOPSize = value; }
        public int FFMPEG_EXE_Video_BFrames { get => EncoderSettings<MPEG2Settings>(this.FFMPEGEXESettings, false).BFrames; set => EncoderSettings<MPEG2Settings>(this.FFMPEGEXESettings, true).BFrames = value; }
        public VisioForge.Types.FFMPEGEXE.H264Level FFMPEG_EXE_Video_H264_Level { get => EncoderSettings<X264Settings>(this.FFMPEGEXESettings, false).Level; set => EncoderSettings<X264Settings>(this.FFMPEGEXESettings, true).Level = value; }
        public VisioForge.Types.FFMPEGEXE.X264Mode FFMPEG_EXE_Video_H264_Mode { get => EncoderSettings<X264Settings>(this.FFMPEGEXESettings, false).Mode; set => EncoderSettings<X264Settings>(this.FFMPEGEXESettings, true).Mode = value; }
        public VisioForge.Types.FFMPEGEXE.H264Profile FFMPEG_EXE_Video_H264_Profile { get => EncoderSettings<X264Settings>(this.FFMPEGEXESettings, false).Profile; set => EncoderSettings<X264Settings>(this.FFMPEGEXESettings, true).Profile = value; }
        public int FFMPEG_EXE_Video_H264_Quantizer { get => EncoderSettings<X264Settings>(this.FFMPEGEXESettings, false).Quantizer; set => EncoderSettings<X264Settings>(this.FFMPEGEXESettings, true).Quantizer = value; }
        public bool FFMPEG_EXE_Video_H264_QuickTime_Compatibility { get => EncoderSettings<X264Settings>(this.FFMPEGEXESettings, false).QuickTimeCompatibility; set => EncoderSettings<X264Settings>(this.FFMPEGEXESettings, true).QuickTimeCompatibility = value; }
        public bool FFMPEG_EXE_Video_H264_WebFastStart { get => EncoderSettings<X264Settings>(this.FFMPEGEXESettings, false).WebFastStart; set => EncoderSettings<X264Settings>(this.FFMPEGEXESettings, true).WebFastStart = value; }
        public bool FFMPEG_EXE_Video_H264_ZeroTolerance { get => EncoderSettings<X264Settings>(this.FFMPEGEXESettings, false).ZeroTolerance; set => EncoderSettings<X264Settings>(this.FFMPEGEXESettings, true).ZeroTolerance = value; }
        public int FFMPEG_EXE_Video_MaxBitrate { get => EncoderSettings<X264Settings>(this.FFMPEGEXESettings, false).MaxBitrate; set => EncoderSettings<X264Settings>(this.FFMPEGEXESettings, true).MaxBitrate = value; }
        public int FFMPEG_EXE_Video_MinBitrate { get => EncoderSettings<X264Settings>(this.FFMPEGEXESettings, false).MinBitrate; set => EncoderSettings<X264Settings>(this.FFMPEGEXESettings, true).MinBitrate = value; }
        public VFFFMPEGEXEVideoEncoder FFMPEG_EXE_Video_Encoder { get; set; }
        public VFFFMPEGEXEH264Preset FFMPEG_EXE_Video_H264_Preset { get; set; }
        public bool FFMPEG_EXE_Video_Interlace { get; set; }
        public VFFFMPEGEXEOutputMuxer FFMPEG_EXE_OutputMuxer { get; set; }

        // FFMPEG (executable) network streaming: Network_Streaming_Output
        public int Network_Streaming_FFMPEG_EXE_Audio_Bitrate { get => this.StreamingFFMPEGEXE.Audio.Bitrate; set => this.StreamingFFMPEGEXE.Audio.Bitrate = value; }
        public int Network_Streaming_FFMPEG_EXE_Audio_Channels { get => this.StreamingFFMPEGEXE.Audio.Channels; set => this.StreamingFFMPEGEXE.Audio.Channels = value; }
        public VisioForge.Types.FFMPEGEXE.AudioEncoder Network_Streaming_FFMPEG_EXE_Audio_Encoder { get => this.StreamingFFMPEGEXE.Audio.Encoder; set => this.StreamingFFMPEGEXE.Audio.Encoder = value; }
        public VisioForge.Types.FFMPEGEXE.AudioMode Network_Streaming_FFMPEG_EXE_Audio_Mode { get => this.StreamingFFMPEGEXE.Audio.Mode; set => this.StreamingFFMPEGEXE.Audio.Mode = value; }
        public int Network_Streaming_FFMPEG_EXE_Audio_Quality { get => this.StreamingFFMPEGEXE.Audio.Quality; set => this.StreamingFFMPEGEXE.Audio.Quality = value; }
        public int Network_Streaming_FFMPEG_EXE_Audio_SampleRate { get => this.StreamingFFMPEGEXE.Audio.SampleRate; set => this.StreamingFFMPEGEXE.Audio.SampleRate = value; }
        public string Network_Streaming_FFMPEG_EXE_Custom_AdditionalAudioArgs { get => this.StreamingFFMPEGEXE.Custom_AdditionalAudioArgs; set => this.StreamingFFMPEGEXE.Custom_AdditionalAudioArgs = value; }
        public string Network_Streaming_FFMPEG_EXE_Custom_AdditionalCommonArgs { get => this.StreamingFFMPEGEXE.Custom_AdditionalCommonArgs; set => this.StreamingFFMPEGEXE.Custom_AdditionalCommonArgs = value; }
        public string Network_Streaming_FFMPEG_EXE_Custom_AdditionalVideoArgs { get => this.StreamingFFMPEGEXE.Custom_AdditionalVideoArgs; set => this.StreamingFFMPEGEXE.Custom_AdditionalVideoArgs = value; }
        public string Network_Streaming_FFMPEG_EXE_Custom_AllFFMPEGArgs { get => this.StreamingFFMPEGEXE.Custom_AllFFMPEGArgs; set => this.StreamingFFMPEGEXE.Custom_AllFFMPEGArgs = value; }
        public int Network_Streaming_FFMPEG_EXE_ThreadsCount { get => this.StreamingFFMPEGEXE.ThreadsCount; set => this.StreamingFFMPEGEXE.ThreadsCount = value; }
        public int Network_Streaming_FFMPEG_EXE_Video_AspectRatioH { get => this.StreamingFFMPEGEXE.Video.AspectRatioH; set => this.StreamingFFMPEGEXE.Video.AspectRatioH = value; }
        public int Network_Streaming_FFMPEG_EXE_Video_AspectRatioW { get => this.StreamingFFMPEGEXE.Video.AspectRatioW; set => this.StreamingFFMPEGEXE.Video.AspectRatioW = value; }
        public int Network_Streaming_FFMPEG_EXE_Video_Bitrate { get => this.StreamingFFMPEGEXE.Video.Bitrate; set => this.StreamingFFMPEGEXE.Video.Bitrate = value; }
        public int Network_Streaming_FFMPEG_EXE_Video_BufferSize { get => this.StreamingFFMPEGEXE.VideoBufferSize; set => this.StreamingFFMPEGEXE.VideoBufferSize = value; }
        public int Network_Streaming_FFMPEG_EXE_Video_Height { get => this.StreamingFFMPEGEXE.Video.Height; set => this.StreamingFFMPEGEXE.Video.Height = value; }
        public bool Network_Streaming_FFMPEG_EXE_Video_Letterbox { get => this.StreamingFFMPEGEXE.Video.Letterbox; set => this.StreamingFFMPEGEXE.Video.Letterbox = value; }
        public VisioForge.Types.FFMPEGEXE.VideoMode Network_Streaming_FFMPEG_EXE_Video_Mode { get => this.StreamingFFMPEGEXE.Video.BasicMode; set => this.StreamingFFMPEGEXE.Video.BasicMode = value; }
        public int Network_Streaming_FFMPEG_EXE_Video_Quality { get => this.StreamingFFMPEGEXE.Video.Quality; set => this.StreamingFFMPEGEXE.Video.Quality = value; }
        public VisioForge.Types.FFMPEGEXE.TVSystem Network_Streaming_FFMPEG_EXE_Video_TVSystem { get => this.StreamingFFMPEGEXE.Video.TVSystem; set => this.StreamingFFMPEGEXE.Video.TVSystem = value; }
        public int Network_Streaming_FFMPEG_EXE_Video_Width { get => this.StreamingFFMPEGEXE.Video.Width; set => this.StreamingFFMPEGEXE.Video.Width = value; }
        public int Network_Streaming_FFMPEG_EXE_Video_GOPSize { get => EncoderSettings<MPEG2Settings>(this.StreamingFFMPEGEXE, false).GOPSize; set => EncoderSettings<MPEG2Settings>(this.StreamingFFMPEGEXE, true).GOPSize = value; }
        public int Network_Streaming_FFMPEG_EXE_Video_BFrames { get => EncoderSettings<MPEG2Settings>(this.StreamingFFMPEGEXE, false).BFrames; set => EncoderSettings<MPEG2Settings>(this.StreamingFFMPEGEXE, true).BFrames = value; }
        public VisioForge.Types.FFMPEGEXE.H264Level Network_Streaming_FFMPEG_EXE_Video_H264_Level { get => EncoderSettings<X264Settings>(this.StreamingFFMPEGEXE, false).Level; set => EncoderSettings<X264Settings>(this.StreamingFFMPEGEXE, true).Level = value; }
        public VisioForge.Types.FFMPEGEXE.X264Mode Network_Streaming_FFMPEG_EXE_Video_H264_Mode { get => EncoderSettings<X264Settings>(this.StreamingFFMPEGEXE, false).Mode; set => EncoderSettings<X264Settings>(this.StreamingFFMPEGEXE, true).Mode = value; }
        public VisioForge.Types.FFMPEGEXE.H264Profile Network_Streaming_FFMPEG_EXE_Video_H264_Profile { get => EncoderSettings<X264Settings>(this.StreamingFFMPEGEXE, false).Profile; set => EncoderSettings<X264Settings>(this.StreamingFFMPEGEXE, true).Profile = value; }
        public int Network_Streaming_FFMPEG_EXE_Video_H264_Quantizer { get => EncoderSettings<X264Settings>(this.StreamingFFMPEGEXE, false).Quantizer; set => EncoderSettings<X264Settings>(this.StreamingFFMPEGEXE, true).Quantizer = value; }
        public bool Network_Streaming_FFMPEG_EXE_Video_H264_QuickTime_Compatibility { get => EncoderSettings<X264Settings>(this.StreamingFFMPEGEXE, false).QuickTimeCompatibility; set => EncoderSettings<X264Settings>(this.StreamingFFMPEGEXE, true).QuickTimeCompatibility = value; }
        public bool Network_Streaming_FFMPEG_EXE_Video_H264_WebFastStart { get => EncoderSettings<X264Settings>(this.StreamingFFMPEGEXE, false).WebFastStart; set => EncoderSettings<X264Settings>(this.StreamingFFMPEGEXE, true).WebFastStart = value; }
        public bool Network_Streaming_FFMPEG_EXE_Video_H264_ZeroTolerance { get => EncoderSettings<X264Settings>(this.StreamingFFMPEGEXE, false).ZeroTolerance; set => EncoderSettings<X264Settings>(this.StreamingFFMPEGEXE, true).ZeroTolerance = value; }
        public int Network_Streaming_FFMPEG_EXE_Video_MaxBitrate { get => EncoderSettings<X264Settings>(this.StreamingFFMPEGEXE, false).MaxBitrate; set => EncoderSettings<X264Settings>(this.StreamingFFMPEGEXE, true).MaxBitrate = value; }
        public int Network_Streaming_FFMPEG_EXE_Video_MinBitrate { get => EncoderSettings<X264Settings>(this.StreamingFFMPEGEXE, false).MinBitrate; set => EncoderSettings<X264Settings>(this.StreamingFFMPEGEXE, true).MinBitrate = value; }
        public VFFFMPEGEXEVideoEncoder Network_Streaming_FFMPEG_EXE_Video_Encoder { get; set; }
        public VFFFMPEGEXEH264Preset Network_Streaming_FFMPEG_EXE_Video_H264_Preset { get; set; }
        public bool Network_Streaming_FFMPEG_EXE_Video_Interlace { get; set; }
        public VFFFMPEGEXEOutputMuxer Network_Streaming_FFMPEG_EXE_OutputMuxer { get; set; }
    }
}
