/*
 * Exposes the capture control's encoder and motion-detection settings as public read/write
 * properties, grouped by prefix into Windows Media (WMV), FFMPEG, AForge motion detection, WebM,
 * and an audio sample grabber switch. Each property pairs with one private field. The getter
 * returns that field and the setter stores the incoming value unchanged, with no validation,
 * clamping, change notification or cross-checking between related settings. Every accessor carries
 * MethodImplOptions.NoInlining, so each read or write is a real method call. The properties share
 * no other state, so they can be assigned in any order relative to one another.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

using VisioForge.Types;

namespace VisioForge.Controls.VideoCapture
{
    public sealed partial class VideoCaptureSlave : IDisposable
    {
        /// <summary>
        /// Stores the audio language ID string exactly as given. Null or an empty string is kept,
        /// and no format check is made.
        /// </summary>
        public string WMV_Custom_Audio_LanguageID
        {
            // NoInlining stops the JIT from inlining this accessor into its callers, so it stays a
            // separate frame in stack traces and profilers. Every accessor in this class uses the
            // same attribute, and it has no effect on the value that is stored or returned.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _wmvCustomAudioLanguageID;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._wmvCustomAudioLanguageID = value;
            }
        }

        /// <summary>
        /// This flag is independent of the other WMV_Custom_Audio settings. Clearing it leaves the
        /// language ID and quality stored as they were.
        /// </summary>
        public bool WMV_Custom_Audio_StreamPresent
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _wmvCustomAudioStreamPresent;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._wmvCustomAudioStreamPresent = value;
            }
        }

        /// <summary>
        /// A byte holds 0 to 255. Callers holding an int must cast, and an unchecked cast wraps:
        /// (byte)300 stores 44, since 300 − 256 = 44.
        /// </summary>
        public byte WMV_Custom_Audio_Quality
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _wmvCustomAudioQuality;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._wmvCustomAudioQuality = value;
            }
        }

        /// <summary>
        /// The custom profile's description, language and name are three independent strings, and
        /// none is derived from another.
        /// </summary>
        public string WMV_Custom_Profile_Description
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _wmvCustomProfileDescription;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._wmvCustomProfileDescription = value;
            }
        }

        public string WMV_Custom_Profile_Language
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _wmvCustomProfileLanguage;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._wmvCustomProfileLanguage = value;
            }
        }

        public string WMV_Custom_Profile_Name
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _wmvCustomProfileName;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._wmvCustomProfileName = value;
            }
        }

        /// <summary>
        /// Any int is stored, including zero or negative values. No relation to
        /// WMV_Custom_Video_PeakBitRate is enforced.
        /// </summary>
        public int WMV_Custom_Video_Bitrate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _wmvCustomVideoBitrate;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._wmvCustomVideoBitrate = value;
            }
        }

        /// <summary>
        /// The buffer size is kept even while WMV_Custom_Video_Buffer_UseDefault is true. Neither
        /// setter touches the other's field.
        /// </summary>
        public int WMV_Custom_Video_Buffer_Size
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _wmvCustomVideoBufferSize;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._wmvCustomVideoBufferSize = value;
            }
        }

        /// <summary>
        /// Setting this flag does not reset WMV_Custom_Video_Buffer_Size, so the earlier size stays
        /// readable.
        /// </summary>
        public bool WMV_Custom_Video_Buffer_UseDefault
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _wmvCustomVideoBufferUseDefault;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._wmvCustomVideoBufferUseDefault = value;
            }
        }

        /// <summary>
        /// The codec is held as a free-form string, and it is not looked up or validated when set.
        /// </summary>
        public string WMV_Custom_Video_Codec
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _wmvCustomVideoCodec;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._wmvCustomVideoCodec = value;
            }
        }

        /// <summary>
        /// Any double is accepted, including NaN, infinities and negatives. The C# specification
        /// does not guarantee atomic reads and writes of double, so on a 32-bit process a read from
        /// another thread during a write can see a mixed value. Reads of the int, byte, bool, float
        /// and string fields here are atomic under the same specification.
        /// </summary>
        public double WMV_Custom_Video_FrameRate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _wmvCustomVideoFrameRate;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._wmvCustomVideoFrameRate = value;
            }
        }

        /// <summary>
        /// Height and WMV_Custom_Video_Width stay stored whatever WMV_Custom_Video_SizeSameAsInput
        /// holds, and no aspect ratio is computed from them here.
        /// </summary>
        public int WMV_Custom_Video_Height
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _wmvCustomVideoHeight;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._wmvCustomVideoHeight = value;
            }
        }

        /// <summary>
        /// Its byte type limits the value to 0–255, and the setter adds no further bound.
        /// </summary>
        public byte WMV_Custom_Video_KeyFrameInterval
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _wmvCustomVideoKeyFrameInterval;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._wmvCustomVideoKeyFrameInterval = value;
            }
        }

        /// <summary>
        /// Enum values are not checked against the declared members, so a cast such as
        /// (VFWMVStreamMode)99 is stored as is.
        /// </summary>
        public VFWMVStreamMode WMV_Custom_Video_Mode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _wmvCustomVideoMode;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._wmvCustomVideoMode = value;
            }
        }

        /// <summary>
        /// A peak below WMV_Custom_Video_Bitrate is accepted, because the two values are never
        /// compared.
        /// </summary>
        public int WMV_Custom_Video_PeakBitRate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _wmvCustomVideoPeakBitRate;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._wmvCustomVideoPeakBitRate = value;
            }
        }

        /// <summary>
        /// The byte type caps the value at 255. Zero is stored like any other value.
        /// </summary>
        public byte WMV_Custom_Video_PeakBufferSizeSeconds
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _wmvCustomVideoPeakBufferSizeSeconds;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._wmvCustomVideoPeakBufferSizeSeconds = value;
            }
        }

        /// <summary>
        /// Quality and WMV_Custom_Video_Smoothness are separate bytes with no combined limit. For
        /// example, both can be 255 at once.
        /// </summary>
        public byte WMV_Custom_Video_Quality
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _wmvCustomVideoQuality;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._wmvCustomVideoQuality = value;
            }
        }

        /// <summary>
        /// This is a flag only. Setting it true does not reset WMV_Custom_Video_Width or
        /// WMV_Custom_Video_Height, so their earlier values remain readable.
        /// </summary>
        public bool WMV_Custom_Video_SizeSameAsInput
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _wmvCustomVideoSizeSameAsInput;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._wmvCustomVideoSizeSameAsInput = value;
            }
        }

        /// <summary>
        /// Smoothness is stored regardless of WMV_Custom_Video_Mode, and no mode-dependent check
        /// applies.
        /// </summary>
        public byte WMV_Custom_Video_Smoothness
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _wmvCustomVideoSmoothness;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._wmvCustomVideoSmoothness = value;
            }
        }

        /// <summary>
        /// The video and audio stream flags can both be false at the same time, and this class does
        /// not reject that combination.
        /// </summary>
        public bool WMV_Custom_Video_StreamPresent
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _wmvCustomVideoStreamPresent;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._wmvCustomVideoStreamPresent = value;
            }
        }

        /// <summary>
        /// Like the other enum properties, this one accepts undeclared numeric values through a
        /// cast.
        /// </summary>
        public VFWMVTVSystem WMV_Custom_Video_TVSystem
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _wmvCustomVideoTVSystem;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._wmvCustomVideoTVSystem = value;
            }
        }

        /// <summary>
        /// Any int, including zero, is stored. No positive or even-number check happens.
        /// </summary>
        public int WMV_Custom_Video_Width
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _wmvCustomVideoWidth;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._wmvCustomVideoWidth = value;
            }
        }

        /// <summary>
        /// The file name and WMV_External_Profile_Text are held separately, and setting one leaves
        /// the other unchanged. The file is neither opened nor checked for existence here.
        /// </summary>
        public string WMV_External_Profile_File_Name
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _wmvExternalProfileFileName;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._wmvExternalProfileFileName = value;
            }
        }

        /// <summary>
        /// The profile text is kept verbatim, whatever its length or content, null included.
        /// </summary>
        public string WMV_External_Profile_Text
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _wmvExternalProfileText;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._wmvExternalProfileText = value;
            }
        }

        /// <summary>
        /// Localizable(false) marks this value as not localizable, so the Windows Forms designer
        /// keeps it out of per-culture resource files.
        /// </summary>
        [Localizable(false)]
        public string WMV_Internal_Profile_Name
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _wmvInternalProfileName;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._wmvInternalProfileName = value;
            }
        }

        /// <summary>
        /// The setter only assigns the mode. It does not clear or adjust the Custom, External,
        /// Internal or V8 profile settings above, which keep their values across mode changes.
        /// </summary>
        public VFWMVMode WMV_Mode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _wmvMode;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._wmvMode = value;
            }
        }

        /// <summary>
        /// The V8 profile name is stored as given, with no lookup against a list of known names.
        /// </summary>
        public string WMV_V8_Profile_Name
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _wmvV8ProfileName;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._wmvV8ProfileName = value;
            }
        }

        /// <summary>
        /// The setter only stores this flag and starts or stops nothing by itself.
        /// </summary>
        public bool Audio_Sample_Grabber_Enabled
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _audioSampleGrabberEnabled;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._audioSampleGrabberEnabled = value;
            }
        }

        /// <summary>
        /// Audio bitrate, sample rate and channel count are three unrelated ints. For example, zero
        /// channels or a negative sample rate is stored without complaint.
        /// </summary>
        public int FFMPEG_AudioBitrate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _ffmpegAudioBitrate;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._ffmpegAudioBitrate = value;
            }
        }

        /// <summary>
        /// The sample rate is not checked against the bitrate or channel count.
        /// </summary>
        public int FFMPEG_AudioSampleRate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _ffmpegAudioSampleRate;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._ffmpegAudioSampleRate = value;
            }
        }

        public int FFMPEG_AudioChannels
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _ffmpegAudioChannels;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._ffmpegAudioChannels = value;
            }
        }

        /// <summary>
        /// Width and FFMPEG_VideoHeight are independent of FFMPEG_AspectRatioW and
        /// FFMPEG_AspectRatioH, and nothing here recomputes one pair from the other.
        /// </summary>
        public int FFMPEG_VideoWidth
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _ffmpegVideoWidth;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._ffmpegVideoWidth = value;
            }
        }

        public int FFMPEG_VideoHeight
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _ffmpegVideoHeight;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._ffmpegVideoHeight = value;
            }
        }

        /// <summary>
        /// The aspect ratio is split into two ints, so 16:9 is stored as W = 16 and H = 9. An H of
        /// zero is accepted, and no division happens in this class.
        /// </summary>
        public int FFMPEG_AspectRatioW
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _ffmpegAspectRatioW;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._ffmpegAspectRatioW = value;
            }
        }

        public int FFMPEG_AspectRatioH
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _ffmpegAspectRatioH;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._ffmpegAspectRatioH = value;
            }
        }

        /// <summary>
        /// Bitrate, FFMPEG_VideoMaxBitrate and FFMPEG_VideoMinBitrate are not kept in order. A
        /// minimum of 8000 with a maximum of 4000 is stored unchanged.
        /// </summary>
        public int FFMPEG_VideoBitrate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _ffmpegVideoBitrate;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._ffmpegVideoBitrate = value;
            }
        }

        public int FFMPEG_VideoMaxBitrate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _ffmpegVideoMaxBitrate;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._ffmpegVideoMaxBitrate = value;
            }
        }

        public int FFMPEG_VideoMinBitrate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _ffmpegVideoMinBitrate;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._ffmpegVideoMinBitrate = value;
            }
        }

        /// <summary>
        /// Any int, including zero or a negative value, is stored as the buffer size.
        /// </summary>
        public int FFMPEG_VideoBufferSize
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _ffmpegVideoBufferSize;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._ffmpegVideoBufferSize = value;
            }
        }

        /// <summary>
        /// The interlace flag and FFMPEG_TVSystem are set separately, and neither one implies the
        /// other.
        /// </summary>
        public bool FFMPEG_Interlace
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _ffmpegInterlace;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._ffmpegInterlace = value;
            }
        }

        public VFFFMPEGTVSystem FFMPEG_TVSystem
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _ffmpegTVSystem;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._ffmpegTVSystem = value;
            }
        }

        /// <summary>
        /// The output format enum accepts undeclared numeric values, as the other enum properties
        /// do.
        /// </summary>
        public VFFFMPEGOutputFormat FFMPEG_OutputFormat
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _ffmpegOutputFormat;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._ffmpegOutputFormat = value;
            }
        }

        /// <summary>
        /// Enabling motion detection stores only the flag. The processor, detector and threshold
        /// settings below keep whatever values they already hold.
        /// </summary>
        public bool AForge_Motion_Detection_Enabled
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _aforgeMotionDetectionEnabled;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._aforgeMotionDetectionEnabled = value;
            }
        }

        /// <summary>
        /// The processor type and AForge_Motion_Detection_DetectorType are separate enums, and any
        /// pairing of the two is accepted.
        /// </summary>
        public AFMotionProcessorType AForge_Motion_Detection_ProcessorType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _aforgeMotionDetectionProcessorType;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._aforgeMotionDetectionProcessorType = value;
            }
        }

        public AFMotionDetectorType AForge_Motion_Detection_DetectorType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _aforgeMotionDetectionDetectorType;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._aforgeMotionDetectionDetectorType = value;
            }
        }

        /// <summary>
        /// Any int is stored, negative values included, and no range is enforced.
        /// </summary>
        public int AForge_Motion_Detection_DifferenceThreshold
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _aforgeMotionDetectionDifferenceThreshold;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._aforgeMotionDetectionDifferenceThreshold = value;
            }
        }

        /// <summary>
        /// SuppressNoise and AForge_Motion_Detection_KeepObjectsEdges are independent booleans, and
        /// both can be true together.
        /// </summary>
        public bool AForge_Motion_Detection_SuppressNoise
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _aforgeMotionDetectionSuppressNoise;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._aforgeMotionDetectionSuppressNoise = value;
            }
        }

        public bool AForge_Motion_Detection_KeepObjectsEdges
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _aforgeMotionDetectionKeepObjectsEdges;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._aforgeMotionDetectionKeepObjectsEdges = value;
            }
        }

        /// <summary>
        /// Color is a struct, so the getter hands back a copy of the stored value. Color.Empty and
        /// colors with zero alpha are stored like any other.
        /// </summary>
        public Color AForge_Motion_Detection_HighlightColor
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _aforgeMotionDetectionHighlightColor;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._aforgeMotionDetectionHighlightColor = value;
            }
        }

        /// <summary>
        /// The region and grid highlight flags are independent, and both can be true at once.
        /// </summary>
        public bool AForge_Motion_Detection_HighlightMotionRegions
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _aforgeMotionDetectionHighlightMotionRegions;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._aforgeMotionDetectionHighlightMotionRegions = value;
            }
        }

        /// <summary>
        /// Minimum object height and AForge_Motion_Detection_MinObjectsWidth accept zero or
        /// negative values, and no lower bound is applied.
        /// </summary>
        public int AForge_Motion_Detection_MinObjectsHeight
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _aforgeMotionDetectionMinObjectsHeight;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._aforgeMotionDetectionMinObjectsHeight = value;
            }
        }

        public int AForge_Motion_Detection_MinObjectsWidth
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _aforgeMotionDetectionMinObjectsWidth;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._aforgeMotionDetectionMinObjectsWidth = value;
            }
        }

        /// <summary>
        /// Grid height and AForge_Motion_Detection_GridWidth of zero are stored without error, and
        /// no division by these values occurs in this class.
        /// </summary>
        public int AForge_Motion_Detection_GridHeight
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _aforgeMotionDetectionGridHeight;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._aforgeMotionDetectionGridHeight = value;
            }
        }

        public int AForge_Motion_Detection_GridWidth
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _aforgeMotionDetectionGridWidth;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._aforgeMotionDetectionGridWidth = value;
            }
        }

        public bool AForge_Motion_Detection_HighlightMotionGrid
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _aforgeMotionDetectionHighlightMotionGrid;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._aforgeMotionDetectionHighlightMotionGrid = value;
            }
        }

        /// <summary>
        /// Any float is stored, including NaN, negatives or values above 1. The setter does not
        /// clamp to a fraction range.
        /// </summary>
        public float AForge_Motion_Detection_MotionAmountToHighlight
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _aforgeMotionDetectionMotionAmountToHighlight;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._aforgeMotionDetectionMotionAmountToHighlight = value;
            }
        }

        /// <summary>
        /// This property uses the VFVorbisMode enum and, like the other enum properties, accepts
        /// undeclared numeric values.
        /// </summary>
        public VFVorbisMode WebM_Audio_Mode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _webMAudioMode;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._webMAudioMode = value;
            }
        }
    }
}
