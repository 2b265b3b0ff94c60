/*
 * Exposes the capture control's settings as public properties, each forwarding to the member of
 * Core with the same name. The settings cover FFMPEG_EXE network streaming, BDA source, separate
 * capture, OpenCL, IP camera decoders, DirectCapture, MP4 CUDA, barcode reading, encryption, face
 * tracking and MP4/H264/AAC output. The control stores none of these values itself; Core is the
 * single place they live, so code that reads or writes Core directly sees the same settings as
 * code that goes through these wrappers. The Category attribute from System.ComponentModel only
 * groups the properties in a designer property grid and has no effect at run time. Three members
 * do more than pass a value through: SeparateCapture_TimeThreshold converts between milliseconds
 * and TimeSpan, and the getters of Encryption_Key and Encryption_LicenseKey return an empty string
 * instead of reading Core.
 */
using System;
using System.ComponentModel;
using System.Windows.Controls;

namespace VisioForge.Controls.WPF
{
    public sealed partial class VideoCapture : Grid, IDisposable
    {
        #region Network streaming

        /// <summary>
        /// Width of the video sent by FFMPEG_EXE network streaming. The wrapper does no range
        /// check, so zero or a negative number reaches Core unchanged. It is read together with
        /// Network_Streaming_FFMPEG_EXE_Video_Height below.
        /// </summary>
        [Category("Network streaming")]
        public int Network_Streaming_FFMPEG_EXE_Video_Width
        {
            get
            {
                return this.Core.Network_Streaming_FFMPEG_EXE_Video_Width;
            }
            set
            {
                this.Core.Network_Streaming_FFMPEG_EXE_Video_Width = value;
            }
        }


        /// <summary>
        /// Height partner of the width above; any int is forwarded as it is, with no check against
        /// the width or the aspect ratio properties.
        /// </summary>
        [Category("Network streaming")]
        public int Network_Streaming_FFMPEG_EXE_Video_Height
        {
            get
            {
                return this.Core.Network_Streaming_FFMPEG_EXE_Video_Height;
            }
            set
            {
                this.Core.Network_Streaming_FFMPEG_EXE_Video_Height = value;
            }
        }

        /// <summary>
        /// Horizontal term of an aspect ratio pair made with
        /// Network_Streaming_FFMPEG_EXE_Video_AspectRatioH, for example 16 here and 9 there for
        /// 16:9. Nothing here reduces the pair or rejects a zero term.
        /// </summary>
        [Category("Network streaming")]
        public int Network_Streaming_FFMPEG_EXE_Video_AspectRatioW
        {
            get
            {
                return this.Core.Network_Streaming_FFMPEG_EXE_Video_AspectRatioW;
            }
            set
            {
                this.Core.Network_Streaming_FFMPEG_EXE_Video_AspectRatioW = value;
            }
        }

        /// <summary>
        /// Vertical term of the aspect ratio pair begun above; forwarded unchanged.
        /// </summary>
        [Category("Network streaming")]
        public int Network_Streaming_FFMPEG_EXE_Video_AspectRatioH
        {
            get
            {
                return this.Core.Network_Streaming_FFMPEG_EXE_Video_AspectRatioH;
            }
            set
            {
                this.Core.Network_Streaming_FFMPEG_EXE_Video_AspectRatioH = value;
            }
        }

        /// <summary>
        /// Bitrate for the streamed video. No unit conversion happens in this wrapper, so the
        /// number must already be in whatever unit Core works with.
        /// </summary>
        [Category("Network streaming")]
        public int Network_Streaming_FFMPEG_EXE_Video_Bitrate
        {
            get
            {
                return this.Core.Network_Streaming_FFMPEG_EXE_Video_Bitrate;
            }
            set
            {
                this.Core.Network_Streaming_FFMPEG_EXE_Video_Bitrate = value;
            }
        }

        /// <summary>
        /// Upper bitrate bound. Nothing here keeps it at or above
        /// Network_Streaming_FFMPEG_EXE_Video_Bitrate or the minimum below, so any ordering among
        /// the three is left to Core.
        /// </summary>
        [Category("Network streaming")]
        public int Network_Streaming_FFMPEG_EXE_Video_MaxBitrate
        {
            get
            {
                return this.Core.Network_Streaming_FFMPEG_EXE_Video_MaxBitrate;
            }
            set
            {
                this.Core.Network_Streaming_FFMPEG_EXE_Video_MaxBitrate = value;
            }
        }

        /// <summary>
        /// Lower bitrate bound, the third member of the bitrate trio; forwarded as is, with no
        /// comparison to the other two.
        /// </summary>
        [Category("Network streaming")]
        public int Network_Streaming_FFMPEG_EXE_Video_MinBitrate
        {
            get
            {
                return this.Core.Network_Streaming_FFMPEG_EXE_Video_MinBitrate;
            }
            set
            {
                this.Core.Network_Streaming_FFMPEG_EXE_Video_MinBitrate = value;
            }
        }

        /// <summary>
        /// Buffer size value passed straight to Core; as with the bitrates, no unit is applied
        /// here.
        /// </summary>
        [Category("Network streaming")]
        public int Network_Streaming_FFMPEG_EXE_Video_BufferSize
        {
            get
            {
                return this.Core.Network_Streaming_FFMPEG_EXE_Video_BufferSize;
            }
            set
            {
                this.Core.Network_Streaming_FFMPEG_EXE_Video_BufferSize = value;
            }
        }

        /// <summary>
        /// Interlace flag for the streamed video, stored in Core only.
        /// </summary>
        [Category("Network streaming")]
        public bool Network_Streaming_FFMPEG_EXE_Video_Interlace
        {
            get
            {
                return this.Core.Network_Streaming_FFMPEG_EXE_Video_Interlace;
            }
            set
            {
                this.Core.Network_Streaming_FFMPEG_EXE_Video_Interlace = value;
            }
        }

        /// <summary>
        /// TV system taken from the FFMPEGEXE TVSystem enum. C# lets an enum hold any number of its
        /// underlying type, so a cast value outside the named members would also pass through this
        /// setter.
        /// </summary>
        [Category("Network streaming")]
        public VisioForge.Types.FFMPEGEXE.TVSystem Network_Streaming_FFMPEG_EXE_Video_TVSystem
        {
            get
            {
                return this.Core.Network_Streaming_FFMPEG_EXE_Video_TVSystem;
            }
            set
            {
                this.Core.Network_Streaming_FFMPEG_EXE_Video_TVSystem = value;
            }
        }

        /// <summary>
        /// Output muxer for network streaming; its enum type differs from the TVSystem one above
        /// and comes from the VisioForge.Types namespace directly.
        /// </summary>
        [Category("Network streaming")]
        public VisioForge.Types.VFFFMPEGEXEOutputMuxer Network_Streaming_FFMPEG_EXE_OutputMuxer
        {
            get
            {
                return this.Core.Network_Streaming_FFMPEG_EXE_OutputMuxer;
            }
            set
            {
                this.Core.Network_Streaming_FFMPEG_EXE_OutputMuxer = value;
            }
        }

        /// <summary>
        /// Video encoder choice for network streaming. The H264 properties further down hold the
        /// settings that go with an H264 choice here.
        /// </summary>
        [Category("Network streaming")]
        public VisioForge.Types.VFFFMPEGEXEVideoEncoder Network_Streaming_FFMPEG_EXE_Video_Encoder
        {
            get
            {
                return this.Core.Network_Streaming_FFMPEG_EXE_Video_Encoder;
            }
            set
            {
                this.Core.Network_Streaming_FFMPEG_EXE_Video_Encoder = value;
            }
        }

        /// <summary>
        /// Audio encoder choice. Network_Streaming_FFMPEG_EXE_Audio_Mode and
        /// Network_Streaming_FFMPEG_EXE_Audio_Quality further down hold the other audio settings.
        /// </summary>
        [Category("Network streaming")]
        public VisioForge.Types.FFMPEGEXE.AudioEncoder Network_Streaming_FFMPEG_EXE_Audio_Encoder
        {
            get
            {
                return this.Core.Network_Streaming_FFMPEG_EXE_Audio_Encoder;
            }
            set
            {
                this.Core.Network_Streaming_FFMPEG_EXE_Audio_Encoder = value;
            }
        }

        /// <summary>
        /// First of the H264 settings for network streaming: profile, level, QuickTime
        /// compatibility, zero tolerance, preset, mode, quantizer and web fast start all follow and
        /// are forwarded one to one.
        /// </summary>
        [Category("Network streaming")]
        public VisioForge.Types.FFMPEGEXE.H264Profile Network_Streaming_FFMPEG_EXE_Video_H264_Profile
        {
            get
            {
                return this.Core.Network_Streaming_FFMPEG_EXE_Video_H264_Profile;
            }
            set
            {
                this.Core.Network_Streaming_FFMPEG_EXE_Video_H264_Profile = value;
            }
        }

        /// <summary>
        /// H264 level enum; the wrapper does not check it against the profile chosen above.
        /// </summary>
        [Category("Network streaming")]
        public VisioForge.Types.FFMPEGEXE.H264Level Network_Streaming_FFMPEG_EXE_Video_H264_Level
        {
            get
            {
                return this.Core.Network_Streaming_FFMPEG_EXE_Video_H264_Level;
            }
            set
            {
                this.Core.Network_Streaming_FFMPEG_EXE_Video_H264_Level = value;
            }
        }

        /// <summary>
        /// Flag forwarded to Core unchanged; like the other booleans it has only two states and
        /// needs no check.
        /// </summary>
        [Category("Network streaming")]
        public bool Network_Streaming_FFMPEG_EXE_Video_H264_QuickTime_Compatibility
        {
            get
            {
                return this.Core.Network_Streaming_FFMPEG_EXE_Video_H264_QuickTime_Compatibility;
            }
            set
            {
                this.Core.Network_Streaming_FFMPEG_EXE_Video_H264_QuickTime_Compatibility = value;
            }
        }

        /// <summary>
        /// Boolean H264 option, kept in Core like the others in this group.
        /// </summary>
        [Category("Network streaming")]
        public bool Network_Streaming_FFMPEG_EXE_Video_H264_ZeroTolerance
        {
            get
            {
                return this.Core.Network_Streaming_FFMPEG_EXE_Video_H264_ZeroTolerance;
            }
            set
            {
                this.Core.Network_Streaming_FFMPEG_EXE_Video_H264_ZeroTolerance = value;
            }
        }

        /// <summary>
        /// H264 preset. Its enum type is VFFFMPEGEXEH264Preset, not a member of the FFMPEGEXE
        /// namespace like the profile and level types.
        /// </summary>
        [Category("Network streaming")]
        public VisioForge.Types.VFFFMPEGEXEH264Preset Network_Streaming_FFMPEG_EXE_Video_H264_Preset
        {
            get
            {
                return this.Core.Network_Streaming_FFMPEG_EXE_Video_H264_Preset;
            }
            set
            {
                this.Core.Network_Streaming_FFMPEG_EXE_Video_H264_Preset = value;
            }
        }

        /// <summary>
        /// H264 mode from the FFMPEGEXE X264Mode enum; it sits beside the quantizer that follows.
        /// </summary>
        [Category("Network streaming")]
        public VisioForge.Types.FFMPEGEXE.X264Mode Network_Streaming_FFMPEG_EXE_Video_H264_Mode
        {
            get
            {
                return this.Core.Network_Streaming_FFMPEG_EXE_Video_H264_Mode;
            }
            set
            {
                this.Core.Network_Streaming_FFMPEG_EXE_Video_H264_Mode = value;
            }
        }

        /// <summary>
        /// Integer quantizer for H264, passed through with no range check.
        /// </summary>
        [Category("Network streaming")]
        public int Network_Streaming_FFMPEG_EXE_Video_H264_Quantizer
        {
            get
            {
                return this.Core.Network_Streaming_FFMPEG_EXE_Video_H264_Quantizer;
            }
            set
            {
                this.Core.Network_Streaming_FFMPEG_EXE_Video_H264_Quantizer = value;
            }
        }

        /// <summary>
        /// Web fast start flag for H264 output.
        /// </summary>
        [Category("Network streaming")]
        public bool Network_Streaming_FFMPEG_EXE_Video_H264_WebFastStart
        {
            get
            {
                return this.Core.Network_Streaming_FFMPEG_EXE_Video_H264_WebFastStart;
            }
            set
            {
                this.Core.Network_Streaming_FFMPEG_EXE_Video_H264_WebFastStart = value;
            }
        }

        /// <summary>
        /// Letterbox flag for the streamed video.
        /// </summary>
        [Category("Network streaming")]
        public bool Network_Streaming_FFMPEG_EXE_Video_Letterbox
        {
            get
            {
                return this.Core.Network_Streaming_FFMPEG_EXE_Video_Letterbox;
            }
            set
            {
                this.Core.Network_Streaming_FFMPEG_EXE_Video_Letterbox = value;
            }
        }

        /// <summary>
        /// Audio mode enum for network streaming, next to the audio quality value that follows.
        /// </summary>
        [Category("Network streaming")]
        public VisioForge.Types.FFMPEGEXE.AudioMode Network_Streaming_FFMPEG_EXE_Audio_Mode
        {
            get
            {
                return this.Core.Network_Streaming_FFMPEG_EXE_Audio_Mode;
            }
            set
            {
                this.Core.Network_Streaming_FFMPEG_EXE_Audio_Mode = value;
            }
        }

        /// <summary>
        /// Audio quality as an int; any value, including zero or negative, reaches Core unchanged.
        /// </summary>
        [Category("Network streaming")]
        public int Network_Streaming_FFMPEG_EXE_Audio_Quality
        {
            get
            {
                return this.Core.Network_Streaming_FFMPEG_EXE_Audio_Quality;
            }
            set
            {
                this.Core.Network_Streaming_FFMPEG_EXE_Audio_Quality = value;
            }
        }

        /// <summary>
        /// Thread count for the streaming encoder; zero is not turned into a default here, it is
        /// stored as given.
        /// </summary>
        [Category("Network streaming")]
        public int Network_Streaming_FFMPEG_EXE_ThreadsCount
        {
            get
            {
                return this.Core.Network_Streaming_FFMPEG_EXE_ThreadsCount;
            }
            set
            {
                this.Core.Network_Streaming_FFMPEG_EXE_ThreadsCount = value;
            }
        }

        /// <summary>
        /// Number of B frames; forwarded with no bound.
        /// </summary>
        [Category("Network streaming")]
        public int Network_Streaming_FFMPEG_EXE_Video_BFrames
        {
            get
            {
                return this.Core.Network_Streaming_FFMPEG_EXE_Video_BFrames;
            }
            set
            {
                this.Core.Network_Streaming_FFMPEG_EXE_Video_BFrames = value;
            }
        }

        /// <summary>
        /// GOP size as an int. Unlike MP4_Video_H264_GOP further down, which is a bool, this one
        /// holds a number.
        /// </summary>
        [Category("Network streaming")]
        public int Network_Streaming_FFMPEG_EXE_Video_GOPSize
        {
            get
            {
                return this.Core.Network_Streaming_FFMPEG_EXE_Video_GOPSize;
            }
            set
            {
                this.Core.Network_Streaming_FFMPEG_EXE_Video_GOPSize = value;
            }
        }

        /// <summary>
        /// Video quality value, separate from the audio quality above.
        /// </summary>
        [Category("Network streaming")]
        public int Network_Streaming_FFMPEG_EXE_Video_Quality
        {
            get
            {
                return this.Core.Network_Streaming_FFMPEG_EXE_Video_Quality;
            }
            set
            {
                this.Core.Network_Streaming_FFMPEG_EXE_Video_Quality = value;
            }
        }

        /// <summary>
        /// Video mode enum for network streaming.
        /// </summary>
        [Category("Network streaming")]
        public VisioForge.Types.FFMPEGEXE.VideoMode Network_Streaming_FFMPEG_EXE_Video_Mode
        {
            get
            {
                return this.Core.Network_Streaming_FFMPEG_EXE_Video_Mode;
            }
            set
            {
                this.Core.Network_Streaming_FFMPEG_EXE_Video_Mode = value;
            }
        }

        /// <summary>
        /// Extra audio arguments as free text. The wrapper neither quotes nor validates the text,
        /// and null or an empty string is stored as given.
        /// </summary>
        [Category("Network streaming")]
        public string Network_Streaming_FFMPEG_EXE_Custom_AdditionalAudioArgs
        {
            get
            {
                return this.Core.Network_Streaming_FFMPEG_EXE_Custom_AdditionalAudioArgs;
            }
            set
            {
                this.Core.Network_Streaming_FFMPEG_EXE_Custom_AdditionalAudioArgs = value;
            }
        }

        /// <summary>
        /// Extra video arguments, handled exactly like the audio ones above.
        /// </summary>
        [Category("Network streaming")]
        public string Network_Streaming_FFMPEG_EXE_Custom_AdditionalVideoArgs
        {
            get
            {
                return this.Core.Network_Streaming_FFMPEG_EXE_Custom_AdditionalVideoArgs;
            }
            set
            {
                this.Core.Network_Streaming_FFMPEG_EXE_Custom_AdditionalVideoArgs = value;
            }
        }

        /// <summary>
        /// Extra arguments common to audio and video, also stored as given.
        /// </summary>
        [Category("Network streaming")]
        public string Network_Streaming_FFMPEG_EXE_Custom_AdditionalCommonArgs
        {
            get
            {
                return this.Core.Network_Streaming_FFMPEG_EXE_Custom_AdditionalCommonArgs;
            }
            set
            {
                this.Core.Network_Streaming_FFMPEG_EXE_Custom_AdditionalCommonArgs = value;
            }
        }

        /// <summary>
        /// A full argument string. It is kept in Core beside the three partial argument strings
        /// above; no parsing or merging happens in this wrapper.
        /// </summary>
        [Category("Network streaming")]
        public string Network_Streaming_FFMPEG_EXE_Custom_AllFFMPEGArgs
        {
            get
            {
                return this.Core.Network_Streaming_FFMPEG_EXE_Custom_AllFFMPEGArgs;
            }
            set
            {
                this.Core.Network_Streaming_FFMPEG_EXE_Custom_AllFFMPEGArgs = value;
            }
        }


        #endregion

        #region BDA source

        /// <summary>
        /// Name of the BDA source; a plain string, so null is accepted here and passed on.
        /// </summary>
        [Category("BDA source")]
        public string BDA_Source_Name
        {
            get { return this.Core.BDA_Source_Name; }
            set { this.Core.BDA_Source_Name = value; }

        }

        /// <summary>
        /// Name of the BDA receiver, forwarded like the source name.
        /// </summary>
        [Category("BDA source")]
        public string BDA_Receiver_Name
        {
            get { return this.Core.BDA_Receiver_Name; }
            set { this.Core.BDA_Receiver_Name = value; }

        }

        /// <summary>
        /// BDA source type chosen from the VFBDAType enum.
        /// </summary>
        [Category("BDA source")]
        public VisioForge.Types.VFBDAType BDA_SourceType
        {
            get { return this.Core.BDA_SourceType; }
            set { this.Core.BDA_SourceType = value; }

        }

        #endregion

        #region Separate capture

        /// <summary>
        /// Turns separate capture on or off; the settings below in this region hold its parameters.
        /// </summary>
        [Category("Separate capture")]
        public bool SeparateCapture_Enabled
        {
            get { return this.Core.SeparateCapture_Enabled; }
            set { this.Core.SeparateCapture_Enabled = value; }
        }

        /// <summary>
        /// Autostart flag for separate capture, stored in Core.
        /// </summary>
        [Category("Separate capture")]
        public bool SeparateCapture_AutostartCapture
        {
            get { return this.Core.SeparateCapture_AutostartCapture; }
            set { this.Core.SeparateCapture_AutostartCapture = value; }
        }

        /// <summary>
        /// Time threshold for separate capture, given in milliseconds as a long. Core holds it as a
        /// TimeSpan, so both accessors convert.
        /// </summary>
        [Category("Separate capture")]
        public long SeparateCapture_TimeThreshold
        {
            // TotalMilliseconds is a double, and the cast to long truncates toward zero. A stored
            // 2500.9 ms therefore reads back as 2500.
            get { return (long)this.Core.SeparateCapture_TimeThreshold.TotalMilliseconds; }
            // The long becomes a double for TimeSpan.FromMilliseconds. For example, 60000 becomes
            // one minute and a negative number becomes a negative TimeSpan. A value beyond the
            // TimeSpan range makes FromMilliseconds throw OverflowException, so nothing is stored.
            set { this.Core.SeparateCapture_TimeThreshold = TimeSpan.FromMilliseconds(value); }
        }

        /// <summary>
        /// File size threshold, passed as a raw long with no conversion, unlike the time threshold
        /// above. Its unit is therefore whatever Core uses.
        /// </summary>
        [Category("Separate capture")]
        public long SeparateCapture_FileSizeThreshold
        {
            get { return this.Core.SeparateCapture_FileSizeThreshold; }
            set { this.Core.SeparateCapture_FileSizeThreshold = value; }
        }

        /// <summary>
        /// Mode for separate capture, forwarded unchanged next to the two thresholds above.
        /// </summary>
        [Category("Separate capture")]
        public VisioForge.Types.VFSeparateCaptureMode SeparateCapture_Mode
        {
            get { return this.Core.SeparateCapture_Mode; }
            set { this.Core.SeparateCapture_Mode = value; }
        }

        /// <summary>
        /// Filename mask string for separate capture; it is stored as given, with no check of its
        /// pattern here.
        /// </summary>
        [Category("Separate capture")]
        public String SeparateCapture_Filename_Mask
        {
            get { return this.Core.SeparateCapture_Filename_Mask; }
            set { this.Core.SeparateCapture_Filename_Mask = value; }
        }

        #endregion

        #region OpenCL

        /// <summary>
        /// OpenCL on/off flag; the setter only assigns Core and does nothing else.
        /// </summary>
        [Category("OpenCL")]
        public bool OpenCL_Enabled
        {
            get { return this.Core.OpenCL_Enabled; }
            set
            {
                this.Core.OpenCL_Enabled = value;
            }
        }

        #endregion

        #region IP camera

        /// <summary>
        /// Video decoder for IP camera connection.
        /// </summary>
        [Category("IP camera")]
        public String Video_Decoder
        {
            // The decoder name is a free string; null or an empty string passes straight to Core.
            get { return this.Core.Video_Decoder; }
            set { this.Core.Video_Decoder = value; }
        }

        /// <summary>
        /// Audio decoder for IP camera connection.
        /// </summary>
        [Category("IP camera")]
        public String Audio_Decoder
        {
            // Same handling as the video decoder: the string goes to Core as given.
            get { return this.Core.Audio_Decoder; }
            set { this.Core.Audio_Decoder = value; }
        }

        #endregion IP camera

        #region DirectCapture
        /// <summary>
        /// Muxer name for DirectCapture, a free string forwarded unchanged.
        /// </summary>
        [Category("DirectCapture")]
        public String DirectCapture_Muxer
        {
            get { return this.Core.DirectCapture_Muxer; }
            set { this.Core.DirectCapture_Muxer = value; }
        }
        #endregion

        #region MP4 CUDA

        /// <summary>
        /// First of the MP4 CUDA settings; every property in this region maps one to one onto a
        /// Core member of the same name.
        /// </summary>
        [Category("MP4 CUDA")]
        public VisioForge.Types.VFCUDAH264LevelIDC MP4_CUDA_Video_H264_Level
        {
            get { return this.Core.MP4_CUDA_Video_H264_Level; }
            set { this.Core.MP4_CUDA_Video_H264_Level = value; }
        }


        /// <summary>
        /// H264 profile for the CUDA path, an enum type separate from the non-CUDA VFH264Profile
        /// used further down.
        /// </summary>
        [Category("MP4 CUDA")]
        public VisioForge.Types.VFCUDAH264ProfileIDC MP4_CUDA_Video_H264_Profile
        {
            get { return this.Core.MP4_CUDA_Video_H264_Profile; }
            set { this.Core.MP4_CUDA_Video_H264_Profile = value; }
        }


        /// <summary>
        /// Rate control for the CUDA H264 encoder.
        /// </summary>
        [Category("MP4 CUDA")]
        public VisioForge.Types.VFCUDAH264RateControl MP4_CUDA_Video_H264_RateControl
        {
            get { return this.Core.MP4_CUDA_Video_H264_RateControl; }
            set { this.Core.MP4_CUDA_Video_H264_RateControl = value; }
        }


        /// <summary>
        /// Macroblock encoding setting for the CUDA H264 encoder.
        /// </summary>
        [Category("MP4 CUDA")]
        public VisioForge.Types.VFCUDAH264MBEncoding MP4_CUDA_Video_H264_MBEncoding
        {
            get { return this.Core.MP4_CUDA_Video_H264_MBEncoding; }
            set { this.Core.MP4_CUDA_Video_H264_MBEncoding = value; }
        }

        /// <summary>
        /// CUDA H264 bitrate. No unit conversion or bound is applied, and
        /// MP4_CUDA_Video_H264_BitrateAuto below is a separate flag that this setter does not
        /// change.
        /// </summary>
        [Category("MP4 CUDA")]
        public int MP4_CUDA_Video_H264_Bitrate
        {
            get { return this.Core.MP4_CUDA_Video_H264_Bitrate; }
            set { this.Core.MP4_CUDA_Video_H264_Bitrate = value; }
        }

        /// <summary>
        /// GOP on/off as a boolean for the CUDA path.
        /// </summary>
        [Category("MP4 CUDA")]
        public bool MP4_CUDA_Video_H264_GOP
        {
            get { return this.Core.MP4_CUDA_Video_H264_GOP; }
            set { this.Core.MP4_CUDA_Video_H264_GOP = value; }
        }

        /// <summary>
        /// Deblocking flag for the CUDA H264 encoder.
        /// </summary>
        [Category("MP4 CUDA")]
        public bool MP4_CUDA_Video_H264_Deblocking
        {
            get { return this.Core.MP4_CUDA_Video_H264_Deblocking; }
            set { this.Core.MP4_CUDA_Video_H264_Deblocking = value; }
        }

        /// <summary>
        /// Automatic bitrate flag; setting it leaves MP4_CUDA_Video_H264_Bitrate untouched in this
        /// wrapper.
        /// </summary>
        [Category("MP4 CUDA")]
        public bool MP4_CUDA_Video_H264_BitrateAuto
        {
            get { return this.Core.MP4_CUDA_Video_H264_BitrateAuto; }
            set { this.Core.MP4_CUDA_Video_H264_BitrateAuto = value; }
        }

        /// <summary>
        /// IDR period as an int; zero or negative values are not rejected here.
        /// </summary>
        [Category("MP4 CUDA")]
        public int MP4_CUDA_Video_H264_IDR_Period
        {
            get { return this.Core.MP4_CUDA_Video_H264_IDR_Period; }
            set { this.Core.MP4_CUDA_Video_H264_IDR_Period = value; }
        }

        /// <summary>
        /// P period as an int, forwarded with no check against the IDR period.
        /// </summary>
        [Category("MP4 CUDA")]
        public int MP4_CUDA_Video_H264_P_Period
        {
            get { return this.Core.MP4_CUDA_Video_H264_P_Period; }
            set { this.Core.MP4_CUDA_Video_H264_P_Period = value; }
        }

        /// <summary>
        /// This property is tagged "H264 CUDA" rather than "MP4 CUDA", so a property grid lists it
        /// in a group of its own, apart from its neighbours.
        /// </summary>
        [Category("H264 CUDA")]
        public VisioForge.Types.VFCUDAVideoEncoder MP4_CUDA_Video_H264_Encoder
        {
            get { return this.Core.MP4_CUDA_Video_H264_Encoder; }
            set { this.Core.MP4_CUDA_Video_H264_Encoder = value; }
        }

        /// <summary>
        /// Peak bitrate for the CUDA encoder. Nothing here keeps it at or above
        /// MP4_CUDA_Video_H264_Bitrate.
        /// </summary>
        [Category("MP4 CUDA")]
        public int MP4_CUDA_Video_H264_Peak_Bitrate
        {
            get { return this.Core.MP4_CUDA_Video_H264_Peak_Bitrate; }
            set { this.Core.MP4_CUDA_Video_H264_Peak_Bitrate = value; }
        }

        /// <summary>
        /// Flag forwarded to Core unchanged.
        /// </summary>
        [Category("MP4 CUDA")]
        public bool MP4_CUDA_Video_H264_ForceIDR
        {
            get { return this.Core.MP4_CUDA_Video_H264_ForceIDR; }
            set { this.Core.MP4_CUDA_Video_H264_ForceIDR = value; }
        }

        /// <summary>
        /// Deinterlace flag for the CUDA encoder.
        /// </summary>
        [Category("MP4 CUDA")]
        public bool MP4_CUDA_Video_H264_Deinterlace
        {
            get { return this.Core.MP4_CUDA_Video_H264_Deinterlace; }
            set { this.Core.MP4_CUDA_Video_H264_Deinterlace = value; }
        }

        /// <summary>
        /// Boolean forwarded to Core like the other CUDA flags.
        /// </summary>
        [Category("MP4 CUDA")]
        public bool MP4_CUDA_Video_H264_ForceIntra
        {
            get { return this.Core.MP4_CUDA_Video_H264_ForceIntra; }
            set { this.Core.MP4_CUDA_Video_H264_ForceIntra = value; }
        }

        /// <summary>
        /// Field encoding enum for the CUDA encoder.
        /// </summary>
        [Category("MP4 CUDA")]
        public VisioForge.Types.VFCUDAH264FieldEncoding MP4_CUDA_Video_H264_FieldEncoding
        {
            get { return this.Core.MP4_CUDA_Video_H264_FieldEncoding; }
            set { this.Core.MP4_CUDA_Video_H264_FieldEncoding = value; }
        }


        /// <summary>
        /// QP level for inter P frames; one of three QP values (P, B, intra), each forwarded
        /// separately with no cross-check.
        /// </summary>
        [Category("MP4 CUDA")]
        public int MP4_CUDA_Video_H264_QPLevel_InterP
        {
            get { return this.Core.MP4_CUDA_Video_H264_QPLevel_InterP; }
            set { this.Core.MP4_CUDA_Video_H264_QPLevel_InterP = value; }
        }

        /// <summary>
        /// QP level for inter B frames.
        /// </summary>
        [Category("MP4 CUDA")]
        public int MP4_CUDA_Video_H264_QPLevel_InterB
        {
            get { return this.Core.MP4_CUDA_Video_H264_QPLevel_InterB; }
            set { this.Core.MP4_CUDA_Video_H264_QPLevel_InterB = value; }
        }

        /// <summary>
        /// QP level for intra frames.
        /// </summary>
        [Category("MP4 CUDA")]
        public int MP4_CUDA_Video_H264_QPLevel_Intra
        {
            get { return this.Core.MP4_CUDA_Video_H264_QPLevel_Intra; }
            set { this.Core.MP4_CUDA_Video_H264_QPLevel_Intra = value; }
        }

        /// <summary>
        /// Multi-GPU flag; it sits beside MP4_CUDA_ForceGPU_ID below, and the wrapper does not
        /// reconcile the two.
        /// </summary>
        [Category("MP4 CUDA")]
        public bool MP4_CUDA_MultiGPU
        {
            get { return this.Core.MP4_CUDA_MultiGPU; }
            set { this.Core.MP4_CUDA_MultiGPU = value; }
        }

        /// <summary>
        /// GPU id as an int; no range check against the GPUs present is made here.
        /// </summary>
        [Category("MP4 CUDA")]
        public int MP4_CUDA_ForceGPU_ID
        {
            get { return this.Core.MP4_CUDA_ForceGPU_ID; }
            set { this.Core.MP4_CUDA_ForceGPU_ID = value; }
        }

        /// <summary>
        /// AAC version for audio on the CUDA path; the enum type is shared with
        /// MP4_Audio_AAC_Version further down, but the two are stored in separate Core members.
        /// </summary>
        [Category("MP4 CUDA")]
        public VisioForge.Types.VFAACVersion MP4_CUDA_Audio_AAC_Version
        {
            get { return this.Core.MP4_CUDA_Audio_AAC_Version; }
            set { this.Core.MP4_CUDA_Audio_AAC_Version = value; }
        }

        /// <summary>
        /// AAC object type for the CUDA path.
        /// </summary>
        [Category("MP4 CUDA")]
        public VisioForge.Types.VFAACObject MP4_CUDA_Audio_AAC_Object
        {
            get { return this.Core.MP4_CUDA_Audio_AAC_Object; }
            set { this.Core.MP4_CUDA_Audio_AAC_Object = value; }
        }

        /// <summary>
        /// AAC output setting for the CUDA path.
        /// </summary>
        [Category("MP4 CUDA")]
        public VisioForge.Types.VFAACOutput MP4_CUDA_Audio_AAC_Output
        {
            get { return this.Core.MP4_CUDA_Audio_AAC_Output; }
            set { this.Core.MP4_CUDA_Audio_AAC_Output = value; }
        }

        /// <summary>
        /// AAC audio bitrate for the CUDA path, forwarded with no unit conversion.
        /// </summary>
        [Category("MP4 CUDA")]
        public int MP4_CUDA_Audio_AAC_Bitrate
        {
            get { return this.Core.MP4_CUDA_Audio_AAC_Bitrate; }
            set { this.Core.MP4_CUDA_Audio_AAC_Bitrate = value; }
        }

        #endregion MP4 CUDA


        #region Barcode reader

        /// <summary>
        /// Get or set barcode reader enabled or disabled status
        /// </summary>
        [Category("Barcode")]
        public bool Barcode_Reader_Enabled
        {
            get { return this.Core.Barcode_Reader_Enabled; }
            set { this.Core.Barcode_Reader_Enabled = value; }
        }

        /// <summary>
        /// Barcode type to look for, from the VFBarcodeType enum, paired with the enabled flag
        /// above.
        /// </summary>
        [Category("Barcode")]
        public VisioForge.Types.VFBarcodeType Barcode_Reader_Type
        {
            get { return this.Core.Barcode_Reader_Type; }
            set { this.Core.Barcode_Reader_Type = value; }
        }

        #endregion

        #region Encryption

        /// <summary>
        /// Encryption key
        /// </summary>
        [Category("Encryption")]
        public object Encryption_Key
        {
            // The getter never reads Core; it always returns an empty string, so a key written
            // here cannot be read back through this property.
            get { return ""; }
            // Any object is accepted and handed to Core; Encryption_KeyType below is the setting
            // that sits beside it.
            set { this.Core.Encryption_Key = value; }
        }

        /// <summary>
        /// Key type
        /// </summary>
        [Category("Encryption")]
        public VisioForge.Types.VFEncryptionKeyType Encryption_KeyType
        {
            // Unlike the key itself, the key type reads back from Core.
            get { return this.Core.Encryption_KeyType; }
            set { this.Core.Encryption_KeyType = value; }
        }

        /// <summary>
        /// Encryption format
        /// </summary>
        [Category("Encryption")]
        public VisioForge.Types.VFEncryptionFormat Encryption_Format
        {
            // Encryption format enum, forwarded both ways.
            get { return this.Core.Encryption_Format; }
            set { this.Core.Encryption_Format = value; }
        }

        /// <summary>
        /// Encryption mode
        /// </summary>
        [Category("Encryption")]
        public VisioForge.Types.VFEncryptionMode Encryption_Mode
        {
            // Encryption mode enum, forwarded both ways.
            get { return this.Core.Encryption_Mode; }
            set { this.Core.Encryption_Mode = value; }
        }

        /// <summary>
        /// Get or set license key for video source.
        /// </summary>
        [Category("Encryption")]
        public String Encryption_LicenseKey
        {
            // Like Encryption_Key, the getter always returns an empty string and never reads Core;
            // only the setter reaches Core.
            get { return ""; }
            set { this.Core.Encryption_LicenseKey = value; }
        }

        #endregion

        #region Face tracking

        /// <summary>
        /// Get or set face tracking enabled or disabled status
        /// </summary>
        [Category("Face tracking")]
        public bool FaceTracking_Enabled
        {
            get { return this.Core.FaceTracking_Enabled; }
            set { this.Core.FaceTracking_Enabled = value; }
        }

        /// <summary>
        /// Minimum window size for face tracking as an int; zero or negative values are not
        /// rejected here.
        /// </summary>
        [Category("Face tracking")]
        public int FaceTracking_MinimumWindowSize
        {
            get { return this.Core.FaceTracking_MinimumWindowSize; }
            set { this.Core.FaceTracking_MinimumWindowSize = value; }
        }

        /// <summary>
        /// Color mode of the tracker, an AFCamshiftMode value.
        /// </summary>
        [Category("Face tracking")]
        public VisioForge.Types.AFCamshiftMode FaceTracking_ColorMode
        {
            get { return this.Core.FaceTracking_ColorMode; }
            set { this.Core.FaceTracking_ColorMode = value; }
        }

        /// <summary>
        /// Search mode of the object detector.
        /// </summary>
        [Category("Face tracking")]
        public VisioForge.Types.AFObjectDetectorSearchMode FaceTracking_SearchMode
        {
            get { return this.Core.FaceTracking_SearchMode; }
            set { this.Core.FaceTracking_SearchMode = value; }
        }

        /// <summary>
        /// Scale factor as a Single; any float, including NaN or infinity, would pass through
        /// unchanged.
        /// </summary>
        [Category("Face tracking")]
        public Single FaceTracking_ScaleFactor
        {
            get { return this.Core.FaceTracking_ScaleFactor; }
            set { this.Core.FaceTracking_ScaleFactor = value; }
        }

        /// <summary>
        /// Scaling mode of the object detector, used next to the scale factor above.
        /// </summary>
        [Category("Face tracking")]
        public VisioForge.Types.AFObjectDetectorScalingMode FaceTracking_ScalingMode
        {
            get { return this.Core.FaceTracking_ScalingMode; }
            set { this.Core.FaceTracking_ScalingMode = value; }
        }

        /// <summary>
        /// Highlight flag for tracked faces.
        /// </summary>
        [Category("Face tracking")]
        public bool FaceTracking_Highlight
        {
            get { return this.Core.FaceTracking_Highlight; }
            set { this.Core.FaceTracking_Highlight = value; }
        }

        #endregion Face tracking

        #region MP4 / H264 / AAC

        /// <summary>
        /// Get or set MP4 h.264 video capture level.
        /// </summary>
        [Category("MP4 / H264 / AAC")]
        public VisioForge.Types.VFH264Level MP4_Video_H264_Level
        {
            get { return this.Core.MP4_Video_H264_Level; }
            set { this.Core.MP4_Video_H264_Level = value; }
        }

        /// <summary>
        /// Get or set MP4 h.264 video profile.
        /// </summary>
        [Category("MP4 / H264 / AAC")]
        public VisioForge.Types.VFH264Profile MP4_Video_H264_Profile
        {
            get { return this.Core.MP4_Video_H264_Profile; }
            set { this.Core.MP4_Video_H264_Profile = value; }
        }

        /// <summary>
        /// The preset is a plain int, not an enum like the neighbouring settings. It carries no
        /// Category attribute, so a property grid shows it outside the "MP4 / H264 / AAC" group.
        /// </summary>
        public int MP4_Video_H264_Preset
        {
            get { return this.Core.MP4_Video_H264_Preset; }
            set { this.Core.MP4_Video_H264_Preset = value; }
        }


        /// <summary>
        /// Get or set target usage for MP4/h.264 capture
        /// </summary>
        [Category("MP4 / H264 / AAC")]
        public VisioForge.Types.VFH264TargetUsage MP4_Video_H264_Target_Usage
        {
            get { return this.Core.MP4_Video_H264_Target_Usage; }
            set { this.Core.MP4_Video_H264_Target_Usage = value; }
        }

        /// <summary>
        /// Get or set sequential timing type
        /// </summary>
        [Category("MP4 / H264 / AAC")]
        public VisioForge.Types.VFH264TimeType MP4_Video_H264_Sequential_Timing
        {
            get { return this.Core.MP4_Video_H264_Sequential_Timing; }
            set { this.Core.MP4_Video_H264_Sequential_Timing = value; }
        }

        /// <summary>
        /// Get or set MP4 h.264 video rate control.
        /// </summary>
        [Category("MP4 / H264 / AAC")]
        public VisioForge.Types.VFH264RateControl MP4_Video_H264_RateControl
        {
            get { return this.Core.MP4_Video_H264_RateControl; }
            set { this.Core.MP4_Video_H264_RateControl = value; }
        }

        /// <summary>
        /// Get or set MP4 h.264 video MBEncoding.
        /// </summary>
        [Category("MP4 / H264 / AAC")]
        public VisioForge.Types.VFH264MBEncoding MP4_Video_H264_MBEncoding
        {
            get { return this.Core.MP4_Video_H264_MBEncoding; }
            set { this.Core.MP4_Video_H264_MBEncoding = value; }
        }

        /// <summary>
        /// Bitrate for MP4 H264 capture, forwarded with no unit conversion;
        /// MP4_Video_H264_BitrateAuto below is a separate flag.
        /// </summary>
        [Category("MP4 / H264 / AAC")]
        public int MP4_Video_H264_Bitrate
        {
            get { return this.Core.MP4_Video_H264_Bitrate; }
            set { this.Core.MP4_Video_H264_Bitrate = value; }
        }

        /// <summary>
        /// Upper bitrate bound; nothing here keeps it above the bitrate or the minimum.
        /// </summary>
        [Category("MP4 / H264 / AAC")]
        public int MP4_Video_H264_MaxBitrate
        {
            get { return this.Core.MP4_Video_H264_MaxBitrate; }
            set { this.Core.MP4_Video_H264_MaxBitrate = value; }
        }

        /// <summary>
        /// Lower bitrate bound, the third of the bitrate trio.
        /// </summary>
        [Category("MP4 / H264 / AAC")]
        public int MP4_Video_H264_MinBitrate
        {
            get { return this.Core.MP4_Video_H264_MinBitrate; }
            set { this.Core.MP4_Video_H264_MinBitrate = value; }
        }

        /// <summary>
        /// Get or set GOP on/off.
        /// </summary>
        [Category("MP4 / H264 / AAC")]
        public bool MP4_Video_H264_GOP
        {
            get { return this.Core.MP4_Video_H264_GOP; }
            set { this.Core.MP4_Video_H264_GOP = value; }
        }

        /// <summary>
        /// Get or set deblocking filter on/off.
        /// </summary>
        [Category("MP4 / H264 / AAC")]
        public bool MP4_Video_H264_Deblocking
        {
            get { return this.Core.MP4_Video_H264_Deblocking; }
            set { this.Core.MP4_Video_H264_Deblocking = value; }
        }

        /// <summary>
        /// Get or set automatic bitrate on/off.
        /// </summary>
        [Category("MP4 / H264 / AAC")]
        public bool MP4_Video_H264_BitrateAuto
        {
            get { return this.Core.MP4_Video_H264_BitrateAuto; }
            set { this.Core.MP4_Video_H264_BitrateAuto = value; }
        }

        /// <summary>
        /// Get or set IDR period.
        /// </summary>
        [Category("MP4 / H264 / AAC")]
        public int MP4_Video_H264_IDR_Period
        {
            // Zero or negative periods are not rejected by this wrapper.
            get { return this.Core.MP4_Video_H264_IDR_Period; }
            set { this.Core.MP4_Video_H264_IDR_Period = value; }
        }

        /// <summary>
        /// P period as an int, forwarded without comparison to the IDR period above.
        /// </summary>
        [Category("MP4 / H264 / AAC")]
        public int MP4_Video_H264_P_Period
        {
            get { return this.Core.MP4_Video_H264_P_Period; }
            set { this.Core.MP4_Video_H264_P_Period = value; }
        }

        /// <summary>
        /// AAC version for MP4 audio, held in a different Core member from
        /// MP4_CUDA_Audio_AAC_Version even though both use the same enum type.
        /// </summary>
        [Category("MP4 / H264 / AAC")]
        public VisioForge.Types.VFAACVersion MP4_Audio_AAC_Version
        {
            get { return this.Core.MP4_Audio_AAC_Version; }
            set { this.Core.MP4_Audio_AAC_Version = value; }
        }

        /// <summary>
        /// AAC object type for MP4 audio.
        /// </summary>
        [Category("MP4 / H264 / AAC")]
        public VisioForge.Types.VFAACObject MP4_Audio_AAC_Object
        {
            get { return this.Core.MP4_Audio_AAC_Object; }
            set { this.Core.MP4_Audio_AAC_Object = value; }
        }

        /// <summary>
        /// AAC output setting for MP4 audio.
        /// </summary>
        [Category("MP4 / H264 / AAC")]
        public VisioForge.Types.VFAACOutput MP4_Audio_AAC_Output
        {
            get { return this.Core.MP4_Audio_AAC_Output; }
            set { this.Core.MP4_Audio_AAC_Output = value; }
        }

        /// <summary>
        /// AAC bitrate for MP4 audio, passed through with no unit conversion or bound.
        /// </summary>
        [Category("MP4 / H264 / AAC")]
        public int MP4_Audio_AAC_Bitrate
        {
            get { return this.Core.MP4_Audio_AAC_Bitrate; }
            set { this.Core.MP4_Audio_AAC_Bitrate = value; }
        }
        #endregion MP4 /H264 / AAC

    }

}
