using System;
using System.Drawing;
using VisioForge.Types;

namespace VisioForge.Controls.VideoCapture
{
    /// <summary>
    /// Slave video capture class for all video capture processing.
    /// </summary>
    public sealed partial class VideoCaptureSlave : IDisposable
    {
        #region TVTuner

        /// <summary>
        /// The tuner fields are internal so the rest of the partial class can write values that are
        /// exposed read-only, such as the channel range, signal and sub-channels.
        /// </summary>
        internal int f_tvtuner_channel = 0;

        /// <summary>
        /// Get/Set TV tuner current channel
        /// </summary>
        public int TVTuner_Channel
        {
            get { return f_tvtuner_channel; }
            set { f_tvtuner_channel = value; }
        }

        internal int f_tvtuner_channelmax = 0;

        /// <summary>
        /// Get TV tuner maximum channel.
        /// </summary>
        public int TVTuner_ChannelMax
        {
            // Read-only to callers; stays 0 until the internal field is written.
            get { return f_tvtuner_channelmax; }
        }

        internal int f_tvtuner_channelmin = 0;

        /// <summary>
        /// Get TV tuner Minimum channel.
        /// </summary>
        public int TVTuner_ChannelMin
        {
            // Read-only to callers; stays 0 until the internal field is written.
            get { return f_tvtuner_channelmin; }
        }

        /// <summary>
        /// String fields without an initializer start as null, not as an empty string, until they
        /// are assigned.
        /// </summary>
        private string f_tvtuner_country;

        [System.ComponentModel.Localizable(false)]
        /// <summary>
        /// Get/Set TV tuner's country.
        /// </summary>
        public string TVTuner_Country
        {
            get { return f_tvtuner_country; }
            set { f_tvtuner_country = value; }
        }

        internal int f_tvtuner_fmtuning_startfrequency = 0;

        /// <summary>
        /// Get/Set tuner's FM tuning start frequency.
        /// </summary>
        public int TVTuner_FM_Tuning_StartFrequency
        {
            get { return f_tvtuner_fmtuning_startfrequency; }
            set { f_tvtuner_fmtuning_startfrequency = value; }
        }

        internal int f_tvtuner_fmtuning_step = 0;

        /// <summary>
        /// Get/Set tuner's FM tuning step.
        /// </summary>
        public int TVTuner_FM_Tuning_Step
        {
            get { return f_tvtuner_fmtuning_step; }
            set { f_tvtuner_fmtuning_step = value; }
        }

        internal int f_tvtuner_fmtuning_stopfrequency = 0;

        /// <summary>
        /// Get/Set tuner's FM tuning stop frequency.
        /// </summary>
        public int TVTuner_FM_Tuning_StopFrequency
        {
            get { return f_tvtuner_fmtuning_stopfrequency; }
            set { f_tvtuner_fmtuning_stopfrequency = value; }
        }

        internal int f_tvtuner_frequency = 0;

        /// <summary>
        /// Get/Set TV tuner's frequency.
        /// </summary>
        public int TVTuner_Frequency
        {
            get { return f_tvtuner_frequency; }
            set { f_tvtuner_frequency = value; }
        }

        private string f_tvtuner_inputtype;

        [System.ComponentModel.Localizable(false)]
        /// <summary>
        /// Get/Set tuner's input type.
        /// </summary>
        public string TVTuner_InputType
        {
            get { return f_tvtuner_inputtype; }
            set { f_tvtuner_inputtype = value; }
        }

        private string f_tvtuner_mode;

        [System.ComponentModel.Localizable(false)]
        /// <summary>
        /// Get/Set TV tuner mode.
        /// </summary>
        public string TVTuner_Mode
        {
            get { return f_tvtuner_mode; }
            set { f_tvtuner_mode = value; }
        }

        private string f_tvtuner_name;

        /// <summary>
        /// Get/Set TV tuner name.
        /// </summary>
        public string TVTuner_Name
        {
            get { return f_tvtuner_name; }
            set { f_tvtuner_name = value; }
        }

        internal bool f_tvtuner_signal = false;

        /// <summary>
        /// Get TV tuner signal status.
        /// </summary>
        public bool TVTuner_Signal
        {
            // Read-only to callers; the value changes only through the internal field and stays
            // false until it is written.
            get { return f_tvtuner_signal; }
        }

        /// <summary>
        /// Get TV tuner audio subchannel.
        /// </summary>
        public VFTVTunerSubChannel TVTuner_AudioSubChannel
        {
            get { return f_tvtuner_audiosubchannel; }
        }

        /// <summary>
        /// Without an initializer this holds the enum member whose value is 0 until it is written
        /// internally.
        /// </summary>
        internal VFTVTunerSubChannel f_tvtuner_audiosubchannel;

        /// <summary>
        /// Get TV tuner audio frequency.
        /// </summary>
        public int TVTuner_AudioFrequency
        {
            // Always returns 0; no field backs this value and nothing stored in this class changes
            // it.
            get { return 0; }
        }

        internal VFTVTunerSubChannel f_tvtuner_videosubchannel;

        /// <summary>
        /// Get TV tuner video subchannel.
        /// </summary>
        public VFTVTunerSubChannel TVTuner_VideoSubChannel
        {
            get { return f_tvtuner_videosubchannel; }
        }

        internal int f_tvtuner_videofreq = 0;

        /// <summary>
        /// Get TV tuner video frequency.
        /// </summary>
        public int TVTuner_VideoFrequency
        {
            // Read-only to callers; stays 0 until the internal field is written.
            get { return f_tvtuner_videofreq; }
        }

        /// <summary>
        /// Without an initializer this holds the enum member whose value is 0 until it is assigned.
        /// </summary>
        internal VFTVTunerVideoFormat f_tvtuner_tvformat;

        /// <summary>
        /// Get/Set tuner's TV format.
        /// </summary>
        public VFTVTunerVideoFormat TVTuner_TVFormat
        {
            get { return f_tvtuner_tvformat; }
            set { f_tvtuner_tvformat = value; }
        }

        #endregion

        internal int f_zoom_ratio = 0;

        /// <summary>
        /// Get/Set video renderer's zoom ratio.
        /// </summary>
        public int Video_Renderer_Zoom_Ratio
        {
            get { return f_zoom_ratio; }
            set
            {
                // Any exception raised while storing the ratio or refreshing the renderer is
                // caught and discarded here, so setting the zoom ratio never throws to the caller.
                try
                {
                    // Negative ratios are ignored and the previous ratio is kept, while zero is
                    // accepted. The renderer refresh below still runs even when a negative value
                    // was rejected.
                    if (value >= 0)
                    {
                        f_zoom_ratio = value;
                    }

                    // The renderer is refreshed at once only while Status is not Work; while
                    // Status is Work the new ratio is only stored here.
                    if (Status != VFVideoCaptureStatus.Work)
                    {
                        Video_Renderer_Update();
                    }
                }
                catch
                {
                }
            }
        }

        internal int f_zoom_shiftx = 0;

        /// <summary>
        /// Get/Set video renderer's zoom horizontal shift.
        /// </summary>
        public int Video_Renderer_Zoom_ShiftX
        {
            get { return f_zoom_shiftx; }
            // Unlike the zoom ratio, any integer is accepted here, negatives included, and
            // exceptions from the refresh are not caught, so they reach the caller.
            set
            {
                f_zoom_shiftx = value;

                // Same rule as the zoom ratio: the renderer is refreshed at once only when Status
                // is not Work.
                if (Status != VFVideoCaptureStatus.Work)
                {
                    Video_Renderer_Update();
                }
            }
        }

        internal int f_zoom_shifty = 0;

        /// <summary>
        /// Get/Set video renderer's zoom vertical shift.
        /// </summary>
        public int Video_Renderer_Zoom_ShiftY
        {
            get { return f_zoom_shifty; }
            // Any integer is accepted, negatives included, and an exception from the refresh
            // reaches the caller.
            set
            {
                f_zoom_shifty = value;

                // Same rule as the horizontal shift: the renderer is refreshed at once only when
                // Status is not Work.
                if (Status != VFVideoCaptureStatus.Work)
                {
                    Video_Renderer_Update();
                }
            }
        }

        internal VFVideoCaptureStatus f_status;

        /// <summary>
        /// Get/Set capture stream status.
        /// </summary>
        public VFVideoCaptureStatus Status
        {
            get { return f_status; }
            set { f_status = value; }
        }

        internal VFAVIInterleaving f_avi_interleaving;

        /// <summary>
        /// Get/Set AVI muxer interleaving mode.
        /// </summary>
        public VFAVIInterleaving Video_AVI_Interleaving
        {
            get { return f_avi_interleaving; }
            set { f_avi_interleaving = value; }
        }

        internal bool f_avi_audio_10_compatibility = false;

        /// <summary>
        /// Get/Set AVI 1.0 compatibility mode.
        /// </summary>
        public bool Video_AVI_10_Compatibility
        {
            get { return f_avi_audio_10_compatibility; }
            set { f_avi_audio_10_compatibility = value; }
        }

        internal string f_capture_device;

        /// <summary>
        /// Get/Set capture video device name
        /// </summary>
        public string Video_CaptureDevice
        {
            get { return f_capture_device; }
            set { f_capture_device = value; }
        }

        internal string f_capture_path;

        /// <summary>
        /// Get/Set video source path.
        /// </summary>
        public string Video_CaptureDevice_Path
        {
            get { return f_capture_path; }
            set { f_capture_path = value; }
        }

        internal string f_encoder_mpeg_device;

        /// <summary>
        /// Get/Set MPEG encoder device selection
        /// </summary>
        public string Video_CaptureDevice_InternalMPEGEncoder_Name
        {
            get { return f_encoder_mpeg_device; }
            set { f_encoder_mpeg_device = value; }
        }

        internal bool f_cap_source_is_audio = false;

        /// <summary>
        /// Get/Set if video source has also audio.
        /// </summary>
        public bool Video_CaptureDevice_IsAudioSource
        {
            get { return f_cap_source_is_audio; }
            set { f_cap_source_is_audio = value; }
        }

        internal string f_capture_device_format;

        /// <summary>
        /// Get/Set video source format
        /// </summary>
        public string Video_CaptureDevice_Format
        {
            get { return f_capture_device_format; }
            set { f_capture_device_format = value; }
        }

        internal bool f_capture_device_usebest = false;

        /// <summary>
        /// Get/Set use best video source format
        /// </summary>
        public bool Video_CaptureDevice_Format_UseBest
        {
            get { return f_capture_device_usebest; }
            set { f_capture_device_usebest = value; }
        }

        internal string f_codec;

        [System.ComponentModel.Localizable(false)]
        /// <summary>
        /// Get/Set video encoder name.
        /// </summary>
        public string Video_Codec
        {
            get { return f_codec; }
            set { f_codec = value; }
        }

        /// <summary>
        /// The crop values are stored without validation, so negatives and values larger than the
        /// frame are accepted as given.
        /// </summary>
        internal int f_crop_bottom = 0;

        /// <summary>
        /// Get/Set bottom cut ratio
        /// </summary>
        public int Video_Crop_Bottom
        {
            get { return f_crop_bottom; }
            set { f_crop_bottom = value; }
        }

        internal int f_crop_left = 0;

        /// <summary>
        /// Get/Set left cut ratio
        /// </summary>
        public int Video_Crop_Left
        {
            get { return f_crop_left; }
            set { f_crop_left = value; }
        }

        internal int f_crop_right = 0;

        /// <summary>
        /// Get/Set right cut ratio
        /// </summary>
        public int Video_Crop_Right
        {
            get { return f_crop_right; }
            set { f_crop_right = value; }
        }

        internal int f_crop_top = 0;

        /// <summary>
        /// Get/Set top cut ratio
        /// </summary>
        public int Video_Crop_Top
        {
            get { return f_crop_top; }
            set { f_crop_top = value; }
        }

        /// <summary>
        /// Stored as given with no check, so zero or negative frame rates are accepted.
        /// </summary>
        internal double f_cap_device_frame_rate;

        /// <summary>
        /// Get/Set video source's frame rate.
        /// </summary>
        public double Video_CaptureDevice_FrameRate
        {
            get { return f_cap_device_frame_rate; }
            set { f_cap_device_frame_rate = value; }
        }

        internal VFVideoRendererInternal f_video_renderer;

        /// <summary>
        /// Get/Set video renderer.
        /// </summary>
        public VFVideoRendererInternal Video_Renderer
        {
            get { return f_video_renderer; }
            set { f_video_renderer = value; }
        }

        /// <summary>
        /// IntPtr.Zero means no custom Direct2D render target has been supplied.
        /// </summary>
        internal IntPtr f_iD2DTarget = IntPtr.Zero;

        /// <summary>
        /// Get/Set custom Direct2D video renderer render target.
        /// </summary>
        public IntPtr Video_Renderer_CustomD2DHandle
        {
            get { return f_iD2DTarget; }
            set { f_iD2DTarget = value; }
        }

        internal int f_renderangle = 0;

        /// <summary>
        /// Get/Set video renderer's rotate angle.
        /// </summary>
        public int Video_Renderer_RotationAngle
        {
            // The angle is stored exactly as given with no range check, so 450 stays 450 and is
            // not reduced to 90.
            get { return f_renderangle; }
            set { f_renderangle = value; }
        }

        /// <summary>
        /// Without an initializer this is Color.Empty, which is not the same value as Color.Black.
        /// </summary>
        internal System.Drawing.Color f_backgroundcolor;

        /// <summary>
        /// Get/Set video renderer's background color.
        /// </summary>
        public System.Drawing.Color Video_Renderer_BackgroundColor
        {
            get { return f_backgroundcolor; }
            set { f_backgroundcolor = value; }
        }

        internal string f_deinterlace_mode;

        /// <summary>
        /// Get/Set video renderer de-interlace mode.
        /// </summary>
        public string Video_Renderer_Deinterlace_Mode
        {
            get { return f_deinterlace_mode; }
            set { f_deinterlace_mode = value; }
        }

        /// <summary>
        /// Without an initializer this starts as false.
        /// </summary>
        internal bool f_deinterlace_default;

        /// <summary>
        /// Get/Set adaptive de-interlace mode.
        /// </summary>
        public bool Video_Renderer_Deinterlace_UseDefault
        {
            get { return f_deinterlace_default; }
            set { f_deinterlace_default = value; }
        }

        internal bool f_busepresizer = false;

        /// <summary>
        /// Get/Set resize or crop enabled.
        /// </summary>
        public bool Video_ResizeOrCrop_Enabled
        {
            get { return f_busepresizer; }
            set { f_busepresizer = value; }
        }

        /// <summary>
        /// Get/Set OpenCL acceleration for resizer or crop.
        /// </summary>
        public bool OpenCL_Enabled { get; set; }

        internal bool f_ba_letterbox_enabled = false;

        /// <summary>
        /// Get/Set resize mode's letterbox enabled mode.
        /// </summary>
        public bool Video_Resize_LetterBox
        {
            get { return f_ba_letterbox_enabled; }
            set { f_ba_letterbox_enabled = value; }
        }

        internal VFResizeMode f_resizemode;

        /// <summary>
        /// Get/Set resize mode.
        /// </summary>
        public VFResizeMode Video_Resize_Mode
        {
            get { return f_resizemode; }
            set { f_resizemode = value; }
        }

        /// <summary>
        /// The new width and height both start at 0 and are stored without validation.
        /// </summary>
        internal int f_custresi_h = 0;

        /// <summary>
        /// Get/Set video resizer's new height.
        /// </summary>
        public int Video_Resize_NewHeight
        {
            get { return f_custresi_h; }
            set { f_custresi_h = value; }
        }

        internal int f_custresi_w = 0;

        /// <summary>
        /// Get/Set video resizer's new width.
        /// </summary>
        public int Video_Resize_NewWidth
        {
            get { return f_custresi_w; }
            set { f_custresi_w = value; }
        }

        /// <summary>
        /// Without an initializer this holds the enum member whose value is 0 until it is assigned.
        /// </summary>
        internal VFRotateMode f_rotation;

        /// <summary>
        /// Get/Set video rotation mode.
        /// </summary>
        public VFRotateMode Video_Rotation
        {
            get { return f_rotation; }
            set { f_rotation = value; }
        }

        internal bool f_video_effects_enabled = false;

        /// <summary>
        /// Get/Set if video effects enabled.
        /// </summary>
        public bool Video_Effects_Enabled
        {
            get { return f_video_effects_enabled; }
            set { f_video_effects_enabled = value; }
        }

        internal bool f_sample_grabber = false;

        /// <summary>
        /// Get/Set video sample grabber enabled.
        /// </summary>
        public bool Video_Sample_Grabber_Enabled
        {
            get { return f_sample_grabber; }
            set { f_sample_grabber = value; }
        }

        internal bool f_sample_grabber_apply_vfx = false;

        /// <summary>
        /// Get/Set video sample grabber also use for video effects.
        /// </summary>
        public bool Video_Sample_Grabber_UseForVideoEffects
        {
            get { return f_sample_grabber_apply_vfx; }
            set { f_sample_grabber_apply_vfx = value; }
        }

        internal bool f_use_compression = false;

        /// <summary>
        /// Get/Set if video compression enabled.
        /// </summary>
        public bool Video_Use_Compression
        {
            get { return f_use_compression; }
            set { f_use_compression = value; }
        }

        internal bool f_use_compression_decode = false;

        /// <summary>
        /// Get/Set video source decoder usage.
        /// </summary>
        public bool Video_Use_Compression_DecodeUncompressedToRGB
        {
            get { return f_use_compression_decode; }
            set { f_use_compression_decode = value; }
        }

        internal string f_wmv_custom_audio_codec;

        /// <summary>
        /// Get/Set WMV custom profile audio codec.
        /// </summary>
        public string WMV_Custom_Audio_Codec
        {
            get { return f_wmv_custom_audio_codec; }
            set { f_wmv_custom_audio_codec = value; }
        }

        internal string f_wmv_custom_audio_format;

        /// <summary>
        /// Get/Set WMV custom profile audio format.
        /// </summary>
        public string WMV_Custom_Audio_Format
        {
            get { return f_wmv_custom_audio_format; }
            set { f_wmv_custom_audio_format = value; }
        }

        internal VFWMVStreamMode f_wmv_custom_audio_mode;

        /// <summary>
        /// Get/Set WMV custom profile audio stream mode.
        /// </summary>
        public VFWMVStreamMode WMV_Custom_Audio_Mode
        {
            get { return f_wmv_custom_audio_mode; }
            set { f_wmv_custom_audio_mode = value; }
        }

        /// <summary>
        /// Stored as given; no relation to any other bitrate is checked here.
        /// </summary>
        internal int f_wmv_custom_audio_peakbitrate = 0;

        /// <summary>
        /// Get/Set WMV custom profile audio peak bitrate.
        /// </summary>
        public int WMV_Custom_Audio_PeakBitrate
        {
            get { return f_wmv_custom_audio_peakbitrate; }
            set { f_wmv_custom_audio_peakbitrate = value; }
        }

        /// <summary>
        /// A byte limits the peak buffer size to 0 through 255. An int value must be cast to fit,
        /// and in an unchecked context the cast wraps, so (byte)300 gives 44.
        /// </summary>
        internal byte f_wmv_custom_audio_peakbuffersize = 0;

        /// <summary>
        /// Get/Set WMV custom profile audio peak buffer size.
        /// </summary>
        public byte WMV_Custom_Audio_PeakBufferSize
        {
            get { return f_wmv_custom_audio_peakbuffersize; }
            set { f_wmv_custom_audio_peakbuffersize = value; }
        }
    }
}
