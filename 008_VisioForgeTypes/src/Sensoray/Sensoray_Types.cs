using System.Drawing;
using System.Runtime.InteropServices;

namespace VisioForge.Types.Sensoray
{
    /// <summary>
    /// Members carry implicit values from 0 upward in declaration order, so the numeric code sent
    /// for each parameter depends on its position; insert new members only before S2253_LAST_PARAM.
    /// </summary>
    public enum s2253_parameter
    {
        S2253_FIRMWARE_VERSION,
        S2253_GPIO_INPUT_ENABLE,
        S2253_GPIO_INPUT_VALUE,
        S2253_GPIO_OUTPUT_VALUE,
        S2253_CLOCK,
        S2253_INPUT_VIDEO_STANDARD,
        S2253_CAPTURE_STATE,
        S2253_CAPTURE_WIDTH,
        S2253_CAPTURE_HEIGHT,
        S2253_CAPTURE_FORMAT,
        S2253_CAPTURE_BITRATE,
        S2253_CAPTURE_BITRATE_MODE,
        S2253_CAPTURE_JPEG_QUALITY,
        S2253_CAPTURE_DECIMATION,
        S2253_PREVIEW_STATE,
        S2253_PREVIEW_WIDTH,
        S2253_PREVIEW_HEIGHT,
        S2253_PREVIEW_FORMAT,
        S2253_PREVIEW_BITRATE,
        S2253_PREVIEW_BITRATE_MODE,
        S2253_PREVIEW_JPEG_QUALITY,
        S2253_PREVIEW_DECIMATION,
        S2253_RECORD_STATE,
        S2253_RECORD_FORMAT,
        S2253_RECORD_BITRATE,
        S2253_RECORD_SAMPLERATE,
        S2253_RECORD_INPUT,
        S2253_PLAYBACK_STATE,
        S2253_PLAYBACK_FORMAT,
        S2253_PLAYBACK_SAMPLERATE,
        S2253_DEBUG_MESSAGE,
        S2253_LOG_MESSAGE,
        S2253_KLOG_MESSAGE,
        /// <summary>
        /// The data for this parameter is an OSD structure rather than a plain integer value.
        /// </summary>
        S2253_SET_OSD, /* (s2253_osd_t*) in ioc_data */
        S2253_BRIGHTNESS,
        S2253_CONTRAST,
        S2253_SATURATION,
        S2253_HUE,
        S2253_INTERPOLATE,
        S2253_ECHO_TIMESTAMP,
        S2253_FIRST_SCR,
        S2253_TIMESTAMP,
        S2253_RECORD_ADTS,
        S2253_RECORD_CHANNELS,
        S2253_MFG_INFO,
        S2253_CAPTURE_CROP_LEFT,
        S2253_CAPTURE_CROP_RIGHT,
        S2253_CAPTURE_FLIP,
        S2253_CAPTURE_ABITRATE,
        S2253_CAPTURE_ADTS,
        S2253_CAPTURE_GOPSIZE,
        S2253_CAPTURE_IDRFRAMES,
        S2253_CAPTURE_ACHANNELS,
        S2253_PREVIEW_CROP_LEFT,
        S2253_PREVIEW_CROP_RIGHT,
        S2253_PREVIEW_FLIP,
        S2253_PREVIEW_ABITRATE,
        S2253_PREVIEW_ADTS,
        S2253_PREVIEW_GOPSIZE,
        S2253_PREVIEW_IDRFRAMES,
        S2253_PREVIEW_ACHANNELS,
        S2253_RECORD_VOLUME,
        S2253_RECORD_AGC,
        S2253_PLAYBACK_CHANNELS,
        S2253_PLAYBACK_VOLUME,
        S2253_SYSTEM_REBOOT,
        S2253_OUTPUT_MODE,
        S2253_OUTPUT_VIDEO_STANDARD,
        S2253_OUTPUT_STATE,
        S2253_OUTPUT_FORMAT,
        S2253_OUTPUT_DECIMATION,
        S2253_CAPTURE_USER_DATA,
        S2253_CAPTURE_USER_INTERVAL,
        S2253_CAPTURE_ASPECT_RATIO,
        S2253_CAPTURE_IFRAME_HDR,
        S2253_CAPTURE_H264_PROFILE,
        S2253_CAPTURE_H264_LEVEL,
        S2253_CAPTURE_AUDIO_DELAY,
        S2253_CAPTURE_RESERVED7,
        S2253_PREVIEW_USER_DATA,
        S2253_PREVIEW_USER_INTERVAL,
        S2253_PREVIEW_ASPECT_RATIO,
        S2253_PREVIEW_IFRAME_HDR,
        S2253_PREVIEW_H264_PROFILE,
        S2253_PREVIEW_H264_LEVEL,
        S2253_PREVIEW_AUDIO_DELAY,
        S2253_PREVIEW_RESERVED7,
        S2253_OUTPUT_WIDTH,
        S2253_OUTPUT_HEIGHT,
        S2253_OUTPUT_LATENCY_MODE,
        S2253_INPUT_HVLOCK,
        S2253_INPUT_SEL,
        S2253_XLED_MODE,
        S2253_FRAME_COUNTER,
        S2253_TV_VCR_MODE,
        S2253_CAPTURE_TIMEOUTS,
        /// <summary>
        /// Marks the count of parameter codes and is not itself a parameter.
        /// </summary>
        S2253_LAST_PARAM
    }

    /// <summary>
    /// Pack = 1 keeps the fields byte-adjacent with no padding, so the struct can be read straight
    /// over received header bytes; adding or reordering fields shifts every later offset.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public unsafe struct s2253_payload_header
    {
        public sbyte length;
        /// <summary>
        /// C# char is two bytes, so each of these flag fields takes two bytes in this layout rather
        /// than one.
        /// </summary>
        public char fid;
        public char eof1;
        public char pts;
        public char scr;
        public char res;
        public char sti;
        public char err;
        public char eoh;
        /// <summary>
        /// Fixed buffers need the unsafe modifier on the struct; PTS spans 4 bytes and SCR 6 bytes,
        /// read as raw signed bytes.
        /// </summary>
        public fixed sbyte PTS[4];
        public fixed sbyte SCR[6];
        /// <summary>
        /// The trailing sequence number is 8 bytes, placed directly after SCR because packing is 1.
        /// </summary>
        public ulong seq;
    }

    public enum s2253_standard
    {
        S2253_STANDARD_NONE,
        S2253_STANDARD_NTSC,
        S2253_STANDARD_PAL
    }

    /// <summary>
    /// Values 0 and 1 are normal states, the error codes follow, and PAUSED comes last, so a range
    /// check for errors must not treat every value above STREAMING as an error.
    /// </summary>
    public enum s2253_state
    {
        S2253_STATE_IDLE,
        S2253_STATE_STREAMING,
        S2253_ERROR_NO_INPUT,           // Video input contains no signal
        S2253_ERROR_INVALID_SIZE,       // Size of capture window is too small or too big
        S2253_ERROR_INVALID_FORMAT,     // Unsupported video format
        S2253_ERROR_INVALID_FRAMERATE,  // Frame rate is out of range
        S2253_ERROR_INVALID_BITRATE,    // Bit rate is outside the range supported by the encoder
        S2253_ERROR_VIDEO_CAPTURE,      // Video capture failure
        S2253_ERROR_VIDEO_ENCODER,      // Unable to access video encoder
        S2253_ERROR_IMAGE_ENCODER,      // Unable to access image encoder
        S2253_ERROR_MEMORY,             // Not enough memory for mapping frame buffers
        S2253_ERROR_FIFO,               // Internal FIFO error
        S2253_ERROR_FRAMECOPY_CREATE,   // unable to create frame copy object
        S2253_ERROR_FRAMECOPY_CONFIG,   // conversion or scaling configuration error
        S2253_ERROR_FRAMECOPY_EXEC,     // conversion or scaling execution error
        S2253_ERROR_DISPLAY,            // Unable to access video display
        S2253_ERROR_USB_TIMEOUT,        // Encoder failed to acknowledge transfer
        S2253_ERROR_WRITER,             // errors returned from S2253_STATE_WRITER thread
        S2253_STATE_PAUSED
    }
    /// <summary>
    /// NONE is 0, so a zero value means no audio in the transport stream.
    /// </summary>
    public enum s2253_ts_audio
    {
        S2253_TSAUD_NONE,
        S2253_TSAUD_PCM,   // PCM formatted LPCM data
        S2253_TSAUD_AAC    // AAC formatted ADTS data
    }

    /// <summary>
    /// HVLOCK_BLINK is 0, so it is the mode a zero value selects.
    /// </summary>
    public enum s2253_xled_mode
    {
        S2253_XLED_MODE_HVLOCK_BLINK,   // External LED blinks while HVLOCK, solid if present
        S2253_XLED_MODE_HVLOCK_SOLID,   // External LED solid if HVLOCK, off if not
        S2253_XLED_MODE_ON,             // External LED always on
        S2253_XLED_MODE_OFF             // External LED always off
    }
}
