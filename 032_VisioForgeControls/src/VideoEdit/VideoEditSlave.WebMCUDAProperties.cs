using System;

using VisioForge.Types;

namespace VisioForge.Controls.VideoEdit
{
    public sealed partial class VideoEditSlave : IDisposable
    {
        /// <summary>
        /// Gets or sets the AForge motion detection highlight motion grid.
        /// </summary>
        /// <value>
        /// The AForge motion detection highlight motion grid.
        /// </value>
        public bool AForge_Motion_Detection_HighlightMotionGrid
        {
            get
            {
                return aforgeMotionDetectionHighlightMotionGrid;
            }

            // The setter stores the flag as given. It raises no event and does nothing else, so a
            // change only has an effect wherever this class next reads the field.
            set
            {
                aforgeMotionDetectionHighlightMotionGrid = value;
            }
        }

        /// <summary>
        /// Gets or sets the AForge motion detection motion amount to highlight.
        /// </summary>
        /// <value>
        /// The AForge motion detection motion amount to highlight.
        /// </value>
        public float AForge_Motion_Detection_MotionAmountToHighlight
        {
            get
            {
                return aforgeMotionDetectionMotionAmountToHighlight;
            }

            // Any float is kept, including zero, negative values and NaN. Nothing here clamps the
            // amount to a range.
            set
            {
                aforgeMotionDetectionMotionAmountToHighlight = value;
            }
        }

        /// <summary>
        /// Gets or sets the WebM audio mode.
        /// </summary>
        /// <value>
        /// The WebM audio mode.
        /// </value>
        public VFVorbisMode WebM_Audio_Mode
        {
            get { return webmAudioMode; }

            set { webmAudioMode = value; }
        }

        /// <summary>
        /// Gets or sets the WebM audio avg bit rate.
        /// </summary>
        /// <value>
        /// The WebM audio avg bit rate.
        /// </value>
        public int WebM_Audio_AvgBitRate
        {
            get { return webmAudioAvgBitRate; }

            // The average, maximum and minimum WebM audio bitrates are three separate fields, and
            // nothing here keeps them in order. For example, min 64, avg 48 and max 32 are all
            // stored unchanged, so any ordering the caller needs must be kept by the caller.
            set { webmAudioAvgBitRate = value; }
        }

        /// <summary>
        /// Gets or sets the WebM audio max bit rate.
        /// </summary>
        /// <value>
        /// The WebM audio max bit rate.
        /// </value>
        public int WebM_Audio_MaxBitRate
        {
            get { return webmAudioMaxBitRate; }

            // Setting the maximum does not adjust or check the average or the minimum bitrate.
            set { webmAudioMaxBitRate = value; }
        }

        /// <summary>
        /// Gets or sets the WebM audio minimum bit rate.
        /// </summary>
        /// <value>
        /// The WebM audio minimum bit rate.
        /// </value>
        public int WebM_Audio_MinBitRate
        {
            get { return webmAudioMinBitRate; }

            // Setting the minimum does not adjust or check the average or the maximum bitrate.
            set { webmAudioMinBitRate = value; }
        }

        /// <summary>
        /// Gets or sets the WebM audio quality.
        /// </summary>
        /// <value>
        /// The WebM audio quality.
        /// </value>
        public int WebM_Audio_Quality
        {
            get { return webmAudioQuality; }

            // The quality value is stored as an int with no range check.
            set { webmAudioQuality = value; }
        }

        /// <summary>
        /// Gets or sets the WebM video thread count.
        /// </summary>
        /// <value>
        /// The WebM video thread count.
        /// </value>
        public int WebM_Video_ThreadCount
        {
            // A thread count of zero or a negative count is stored unchanged. Nothing here limits
            // it to the number of processors.
            get { return webmVideoThreadCount; }

            set { webmVideoThreadCount = value; }
        }

        /// <summary>
        /// Gets or sets the WebM video bitrate.
        /// </summary>
        /// <value>
        /// The WebM video bitrate.
        /// </value>
        public int WebM_Video_Bitrate
        {
            // The WebM video bitrate is a plain int with no lower bound, so zero and negative
            // values are kept.
            get { return webmVideoBitrateSetting; }

            set { webmVideoBitrateSetting = value; }
        }

        /// <summary>
        /// Gets or sets the WebM video mode.
        /// </summary>
        /// <value>
        /// The WebM video mode.
        /// </value>
        public VP8QualityMode WebM_Video_Mode
        {
            get { return webmVideoMode; }

            set { webmVideoMode = value; }
        }

        /// <summary>
        /// Gets or sets the WebM video end usage.
        /// </summary>
        /// <value>
        /// The WebM video end usage.
        /// </value>
        public VP8EndUsageMode WebM_Video_EndUsage
        {
            // The end-usage mode is stored independently of WebM_Video_Mode and
            // WebM_Video_Bitrate. No combination is rejected here.
            get { return webmVideoEndUsage; }

            set { webmVideoEndUsage = value; }
        }

        /// <summary>
        /// Gets or sets the MP4 cuda video level.
        /// </summary>
        /// <value>
        /// The MP4 cuda video level.
        /// </value>
        public VFCUDAH264LevelIDC MP4_CUDA_Video_Level
        {
            get { return mp4CudaVideoLevel; }

            set { mp4CudaVideoLevel = value; }
        }

        /// <summary>
        /// Gets or sets the MP4 cuda video profile.
        /// </summary>
        /// <value>
        /// The MP4 cuda video profile.
        /// </value>
        public VFCUDAH264ProfileIDC MP4_CUDA_Video_Profile
        {
            get { return mp4CudaVideoProfile; }

            set { mp4CudaVideoProfile = value; }
        }

        /// <summary>
        /// Gets or sets the MP4 CUDA video rate control.
        /// </summary>
        /// <value>
        /// The MP4 CUDA video rate control.
        /// </value>
        public VFCUDAH264RateControl MP4_CUDA_Video_RateControl
        {
            // The CUDA rate control mode is stored without touching the CUDA bitrate, peak bitrate
            // or QP fields. Switching modes leaves those values as they were.
            get { return mp4CudaVideoRateControl; }

            set { mp4CudaVideoRateControl = value; }
        }

        /// <summary>
        /// Gets or sets the MP4 CUDA video MB encoding.
        /// </summary>
        /// <value>
        /// The MP4 CUDA video MB encoding.
        /// </value>
        public VFCUDAH264MBEncoding MP4_CUDA_Video_MBEncoding
        {
            get { return mp4CudaVideoMBEncoding; }

            set { mp4CudaVideoMBEncoding = value; }
        }

        /// <summary>
        /// Gets or sets the MP4 cuda video bitrate.
        /// </summary>
        /// <value>
        /// The MP4 cuda video bitrate.
        /// </value>
        public int MP4_CUDA_Video_Bitrate
        {
            get { return mp4CudaVideoBitrate; }

            set { mp4CudaVideoBitrate = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [MP4 cuda video gop].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [MP4 cuda video gop]; otherwise, <c>false</c>.
        /// </value>
        public bool MP4_CUDA_Video_GOP
        {
            get { return mp4CudaVideoGop; }

            set { mp4CudaVideoGop = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether MP4 CUDA video deblocking.
        /// </summary>
        /// <value>
        ///   <c>true</c> if MP4 CUDA video deblocking; otherwise, <c>false</c>.
        /// </value>
        public bool MP4_CUDA_Video_Deblocking
        {
            get { return mp4CudaVideoDeblocking; }

            set { mp4CudaVideoDeblocking = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [MP4 cuda video bitrate auto].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [MP4 cuda video bitrate auto]; otherwise, <c>false</c>.
        /// </value>
        public bool MP4_CUDA_Video_BitrateAuto
        {
            // MP4_CUDA_Video_BitrateAuto and MP4_CUDA_Video_Bitrate are independent fields.
            // Turning the auto flag on keeps the stored bitrate value, and setting a bitrate does
            // not turn the flag off.
            get { return mp4CudaVideoBitrateAuto; }

            set { mp4CudaVideoBitrateAuto = value; }
        }

        /// <summary>
        /// Gets or sets the MP4 CUDA video IDR period.
        /// </summary>
        /// <value>
        /// The MP4 CUDA video IDR period.
        /// </value>
        public int MP4_CUDA_Video_IDR_Period
        {
            // The IDR period and the P period are separate ints, and no relation between them is
            // checked. An IDR period of 30 with a P period of 60 is stored unchanged, as are zero
            // and negative values.
            get { return mp4CudaVideoIdrPeriod; }

            set { mp4CudaVideoIdrPeriod = value; }
        }

        /// <summary>
        /// Gets or sets the MP4 CUDA video P period.
        /// </summary>
        /// <value>
        /// The MP4 CUDA video P period.
        /// </value>
        public int MP4_CUDA_Video_P_Period
        {
            get { return mp4CudaVideoPPeriod; }

            set { mp4CudaVideoPPeriod = value; }
        }

        /// <summary>
        /// Gets or sets the MP4 CUDA audio AAC version.
        /// </summary>
        /// <value>
        /// The MP4 CUDA audio AAC version.
        /// </value>
        public VFAACVersion MP4_CUDA_Audio_AAC_Version
        {
            get { return mp4CudaAudioAacVersion; }

            set { mp4CudaAudioAacVersion = value; }
        }

        /// <summary>
        /// Gets or sets the MP4 CUDA audio AAC object.
        /// </summary>
        /// <value>
        /// The MP4 CUDA audio AAC object.
        /// </value>
        public VFAACObject MP4_CUDA_Audio_AAC_Object
        {
            get { return mp4CudaAudioAacObject; }

            set { mp4CudaAudioAacObject = value; }
        }

        /// <summary>
        /// Gets or sets the MP4 CUDA audio AAC output.
        /// </summary>
        /// <value>
        /// The MP4 CUDA audio AAC output.
        /// </value>
        public VFAACOutput MP4_CUDA_Audio_AAC_Output
        {
            get { return mp4CudaAudioAacOutput; }

            set { mp4CudaAudioAacOutput = value; }
        }

        /// <summary>
        /// Gets or sets the MP4 CUDA audio AAC bitrate.
        /// </summary>
        /// <value>
        /// The MP4 CUDA audio AAC bitrate.
        /// </value>
        public int MP4_CUDA_Audio_AAC_Bitrate
        {
            // The CUDA AAC bitrate is a plain int. It is not checked against MP4_CUDA_Audio_Format
            // or the AAC object type.
            get { return mp4CudaAudioAacBitrate; }

            set { mp4CudaAudioAacBitrate = value; }
        }

        /// <summary>
        /// Gets or sets the MP4 CUDA audio format.
        /// </summary>
        /// <value>
        /// The MP4 CUDA audio format.
        /// </value>
        public VFMP4AudioEncoder MP4_CUDA_Audio_Format
        {
            get { return mp4CudaAudioFormat; }

            set { mp4CudaAudioFormat = value; }
        }

        /// <summary>
        /// Gets or sets the MP4 CUDA video encoder.
        /// </summary>
        /// <value>
        /// The MP4 CUDA video encoder.
        /// </value>
        public VFCUDAVideoEncoder MP4_CUDA_Video_Encoder
        {
            get { return mp4CudaVideoEncoder; }

            set { mp4CudaVideoEncoder = value; }
        }

        /// <summary>
        /// Gets or sets the MP4 CUDA video peak bitrate.
        /// </summary>
        /// <value>
        /// The MP4 CUDA video peak bitrate.
        /// </value>
        public int MP4_CUDA_Video_Peak_Bitrate
        {
            // The peak bitrate is not compared with MP4_CUDA_Video_Bitrate. A peak of 1000 with a
            // bitrate of 4000 is kept exactly as set.
            get { return mp4CudaVideoPeakBitrate; }

            set { mp4CudaVideoPeakBitrate = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether MP4 CUDA video force IDR.
        /// </summary>
        /// <value>
        ///   <c>true</c> if MP4 CUDA video force IDR; otherwise, <c>false</c>.
        /// </value>
        public bool MP4_CUDA_Video_ForceIDR
        {
            // ForceIDR and ForceIntra are separate flags, and both can be true at once. Neither
            // setter clears the other.
            get { return mp4CudaVideoForceIDR; }

            set { mp4CudaVideoForceIDR = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether MP4 CUDA video deinterlace.
        /// </summary>
        /// <value>
        ///   <c>true</c> if MP4 CUDA video deinterlace; otherwise, <c>false</c>.
        /// </value>
        public bool MP4_CUDA_Video_Deinterlace
        {
            get { return mp4CudaVideoDeinterlace; }

            set { mp4CudaVideoDeinterlace = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether MP4 CUDA video force intra.
        /// </summary>
        /// <value>
        ///   <c>true</c> if MP4 CUDA video force intra; otherwise, <c>false</c>.
        /// </value>
        public bool MP4_CUDA_Video_ForceIntra
        {
            get { return mp4CudaVideoForceIntra; }

            set { mp4CudaVideoForceIntra = value; }
        }

        /// <summary>
        /// Gets or sets the MP4 CUDA video field encoding.
        /// </summary>
        /// <value>
        /// The MP4 CUDA video field encoding.
        /// </value>
        public VFCUDAH264FieldEncoding MP4_CUDA_Video_FieldEncoding
        {
            get { return mp4CudaVideoFieldEncoding; }

            set { mp4CudaVideoFieldEncoding = value; }
        }

        /// <summary>
        /// Gets or sets the MP4 CUDA video qp level interP.
        /// </summary>
        /// <value>
        /// The MP4 CUDA video qp level interP.
        /// </value>
        public int MP4_CUDA_Video_QPLevel_InterP
        {
            // The three QP levels (InterP, InterB, Intra) are separate ints with no range check
            // and no ordering between them. Any int, including negatives, is stored.
            get { return mp4CudaVideoQPLevelInterP; }

            set { mp4CudaVideoQPLevelInterP = value; }
        }

        /// <summary>
        /// Gets or sets the MP4 CUDA video qp level interB.
        /// </summary>
        /// <value>
        /// The MP4 CUDA video qp level interB.
        /// </value>
        public int MP4_CUDA_Video_QPLevel_InterB
        {
            get { return mp4CudaVideoQPLevelInterB; }

            set { mp4CudaVideoQPLevelInterB = value; }
        }

        /// <summary>
        /// Gets or sets the MP4 CUDA video qp level intra.
        /// </summary>
        /// <value>
        /// The MP4 CUDA video qp level intra.
        /// </value>
        public int MP4_CUDA_Video_QPLevel_Intra
        {
            get { return mp4CudaVideoQPLevelIntra; }

            set { mp4CudaVideoQPLevelIntra = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether MP4 CUDA video multi GPU.
        /// </summary>
        /// <value>
        ///   <c>true</c> if MP4 CUDA video multi GPU; otherwise, <c>false</c>.
        /// </value>
        public bool MP4_CUDA_Video_MultiGPU
        {
            get { return mp4CudaVideoMultiGPU; }

            set { mp4CudaVideoMultiGPU = value; }
        }

        /// <summary>
        /// Gets or sets the MP4 CUDA video force GPU ID.
        /// </summary>
        /// <value>
        /// The MP4 CUDA video force GPU ID.
        /// </value>
        public int MP4_CUDA_Video_ForceGPU_ID
        {
            // The GPU index is stored without checking it against MP4_CUDA_Video_MultiGPU, so both
            // can be set at the same time. Negative values are kept too.
            get { return mp4CudaVideoForceGPUId; }

            set { mp4CudaVideoForceGPUId = value; }
        }

        /// <summary>
        /// Gets or sets the MP4 video level.
        /// </summary>
        /// <value>
        /// The MP4 video level.
        /// </value>
        public VFH264Level MP4_Video_Level
        {
            // The software MP4 level uses its own field, separate from MP4_CUDA_Video_Level. The
            // two settings can differ, and setting one leaves the other as it was.
            get { return mp4VideoLevel; }
            set { mp4VideoLevel = value; }
        }

        /// <summary>
        /// Gets or sets the MP4 video profile.
        /// </summary>
        /// <value>
        /// The MP4 video profile.
        /// </value>
        public VFH264Profile MP4_Video_Profile
        {
            // The software MP4 profile is kept apart from MP4_CUDA_Video_Profile in the same way.
            get { return mp4VideoProfile; }
            set { mp4VideoProfile = value; }
        }


        /// <summary>
        /// Gets or sets the MP4 video target usage.
        /// </summary>
        /// <value>
        /// The MP4 video target usage.
        /// </value>
        public VFH264TargetUsage MP4_Video_Target_Usage
        {
            get { return mp4VideoTargetUsage; }
            set { mp4VideoTargetUsage = value; }
        }

        /// <summary>
        /// Gets or sets the type of the MP4 video sequential timing.
        /// </summary>
        /// <value>
        /// The type of the MP4 video sequential timing.
        /// </value>
        public VFH264TimeType MP4_Video_Sequential_Timing
        {
            get { return mp4VideoSequentialTiming; }
            set { mp4VideoSequentialTiming = value; }
        }

        /// <summary>
        /// Gets or sets the MP4 video rate control.
        /// </summary>
        /// <value>
        /// The MP4 video rate control.
        /// </value>
        public VFH264RateControl MP4_Video_RateControl
        {
            // Changing the software rate control mode does not reset MP4_Video_Bitrate,
            // MP4_Video_MaxBitrate or MP4_Video_MinBitrate.
            get { return mp4VideoRateControl; }
            set { mp4VideoRateControl = value; }
        }

        /// <summary>
        /// Gets or sets the MP4 video MB encoding.
        /// </summary>
        /// <value>
        /// The MP4 video MB encoding.
        /// </value>
        public VFH264MBEncoding MP4_Video_MBEncoding
        {
            get { return mp4VideoMBEncoding; }
            set { mp4VideoMBEncoding = value; }
        }

        /// <summary>
        /// Gets or sets the MP4 video bitrate.
        /// </summary>
        /// <value>
        /// The MP4 video bitrate.
        /// </value>
        public int MP4_Video_Bitrate
        {
            get { return mp4VideoBitrate; }
            set { mp4VideoBitrate = value; }
        }

        /// <summary>
        /// Gets or sets the maximum bitrate of the MP4 video.
        /// </summary>
        /// <value>
        /// The maximum bitrate of the MP4 video.
        /// </value>
        public int MP4_Video_MaxBitrate
        {
            // The software MP4 maximum bitrate is not compared with MP4_Video_Bitrate or
            // MP4_Video_MinBitrate. A maximum of 1000 below a bitrate of 2000 is stored as is.
            get { return mp4VideoMaxBitrate; }
            set { mp4VideoMaxBitrate = value; }
        }

        /// <summary>
        /// Gets or sets the minimum bitrate of the MP4 video.
        /// </summary>
        /// <value>
        /// The minimum bitrate of the MP4 video.
        /// </value>
        public int MP4_Video_MinBitrate
        {
            // Setting the minimum leaves the maximum and the target bitrate untouched, and no
            // order between the three is enforced here.
            get { return mp4VideoMinBitrate; }
            set { mp4VideoMinBitrate = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance has MP4 video GOP.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance has MP4 video GOP; otherwise, <c>false</c>.
        /// </value>
        public bool MP4_Video_GOP
        {
            get { return mp4VideoGop; }
            set { mp4VideoGop = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the MP4 video deblocking is enabled.
        /// </summary>
        /// <value>
        /// <c>true</c> if MP4 video deblocking is enabled; otherwise, <c>false</c>.
        /// </value>
        public bool MP4_Video_Deblocking
        {
            get { return mp4VideoDeblocking; }
            set { mp4VideoDeblocking = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether MP4 video bitrate is automatically estimated.
        /// </summary>
        /// <value>
        /// <c>true</c> if MP4 video bitrate is automatically estimated; otherwise, <c>false</c>.
        /// </value>
        public bool MP4_Video_BitrateAuto 
        {
            // As with the CUDA pair, this flag and MP4_Video_Bitrate are stored side by side.
            // Neither setter changes the other field.
            get { return mp4VideoBitrateAuto; }
            set { mp4VideoBitrateAuto = value; }
        }

        /// <summary>
        /// Gets or sets the MP4 video IDR period.
        /// </summary>
        /// <value>
        /// The MP4 video IDR period.
        /// </value>
        public int MP4_Video_IDR_Period
        {
            // The software MP4 IDR period is independent of MP4_CUDA_Video_IDR_Period. Setting one
            // never changes the other.
            get { return mp4VideoIdrPeriod; }
            set { mp4VideoIdrPeriod = value; }
        }

        /// <summary>
        /// Gets or sets the MP4 video 'P' period.
        /// </summary>
        /// <value>
        /// The MP4 video 'P' period.
        /// </value>
        public int MP4_Video_P_Period
        {
            get { return mp4VideoPPeriod; }
            set { mp4VideoPPeriod = value; }
        }


        /// <summary>
        /// Gets or sets the MP4 audio AAC version.
        /// </summary>
        /// <value>
        /// The MP4 audio AAC version.
        /// </value>
        public VFAACVersion MP4_Audio_AAC_Version
        {
            // The software MP4 AAC settings (version, object, output, bitrate) each have their own
            // fields, separate from the MP4_CUDA_Audio_AAC_* properties. Configuring one encoding
            // path leaves the other path's audio settings at whatever they held before.
            get { return mp4AudioAacVersion; }
            set { mp4AudioAacVersion = value; }
        }

        /// <summary>
        /// Gets or sets the MP4 audio AAC object.
        /// </summary>
        /// <value>
        /// The MP4 audio AAC object.
        /// </value>
        public VFAACObject MP4_Audio_AAC_Object
        {
            get { return mp4AudioAacObject; }
            set { mp4AudioAacObject = value; }
        }

        /// <summary>
        /// Gets or sets the MP4 audio AAC output.
        /// </summary>
        /// <value>
        /// The MP4 audio AAC output.
        /// </value>
        public VFAACOutput MP4_Audio_AAC_Output
        {
            get { return mp4AudioAacOutput; }
            set { mp4AudioAacOutput = value; }
        }

        /// <summary>
        /// Gets or sets the MP4 audio AAC bitrate.
        /// </summary>
        /// <value>
        /// The MP4 audio AAC bitrate.
        /// </value>
        public int MP4_Audio_AAC_Bitrate
        {
            // The software AAC bitrate is stored with no range check, and it is independent of
            // MP4_CUDA_Audio_AAC_Bitrate.
            get { return mp4AudioAacBitrate; }
            set { mp4AudioAacBitrate = value; }
        }

        /// <summary>
        /// Gets or sets the MP4 video type of the picture.
        /// </summary>
        /// <value>
        /// The MP4 video type of the picture.
        /// </value>
        public VFH264PictureType MP4_Video_PictureType
        {
            get { return mp4VideoPictureType; }
            set { mp4VideoPictureType = value; }
        }
    }
}
