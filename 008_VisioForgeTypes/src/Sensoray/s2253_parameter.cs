/*
 * Numeric parameter codes running without gaps from 0 to 96. Every member has an explicit value,
 * so moving lines leaves the codes alone, but editing a number changes what is sent. The capture
 * and preview groups mirror each other: each preview code is the matching capture code plus 8.
 */
namespace VisioForge.Types.Sensoray
{
    public enum s2253_parameter
    {
        S2253_FIRMWARE_VERSION = 0,
        S2253_GPIO_INPUT_ENABLE = 1,
        S2253_GPIO_INPUT_VALUE = 2,
        S2253_GPIO_OUTPUT_VALUE = 3,
        S2253_CLOCK = 4,
        S2253_INPUT_VIDEO_STANDARD = 5,
        /// <summary>
        /// Capture state and settings run from 6 to 13, and the preview ones sit 8 higher, from 14
        /// to 21; for example CAPTURE_WIDTH 7 matches PREVIEW_WIDTH 15.
        /// </summary>
        S2253_CAPTURE_STATE = 6,
        S2253_CAPTURE_WIDTH = 7,
        S2253_CAPTURE_HEIGHT = 8,
        S2253_CAPTURE_FORMAT = 9,
        S2253_CAPTURE_BITRATE = 10,
        S2253_CAPTURE_BITRATE_MODE = 11,
        S2253_CAPTURE_JPEG_QUALITY = 12,
        S2253_CAPTURE_DECIMATION = 13,
        S2253_PREVIEW_STATE = 14,
        S2253_PREVIEW_WIDTH = 15,
        S2253_PREVIEW_HEIGHT = 16,
        S2253_PREVIEW_FORMAT = 17,
        S2253_PREVIEW_BITRATE = 18,
        S2253_PREVIEW_BITRATE_MODE = 19,
        S2253_PREVIEW_JPEG_QUALITY = 20,
        S2253_PREVIEW_DECIMATION = 21,
        S2253_RECORD_STATE = 22,
        S2253_RECORD_FORMAT = 23,
        S2253_RECORD_BITRATE = 24,
        S2253_RECORD_SAMPLERATE = 25,
        S2253_RECORD_INPUT = 26,
        S2253_PLAYBACK_STATE = 27,
        S2253_PLAYBACK_FORMAT = 28,
        S2253_PLAYBACK_SAMPLERATE = 29,
        S2253_DEBUG_MESSAGE = 30,
        S2253_LOG_MESSAGE = 31,
        S2253_KLOG_MESSAGE = 32,
        S2253_SET_OSD = 33,
        S2253_BRIGHTNESS = 34,
        S2253_CONTRAST = 35,
        S2253_SATURATION = 36,
        S2253_HUE = 37,
        S2253_INTERPOLATE = 38,
        S2253_ECHO_TIMESTAMP = 39,
        S2253_FIRST_SCR = 40,
        S2253_TIMESTAMP = 41,
        S2253_RECORD_ADTS = 42,
        S2253_RECORD_CHANNELS = 43,
        S2253_MFG_INFO = 44,
        /// <summary>
        /// The second capture block, 45 to 52, and the preview block, 53 to 60, keep the same
        /// plus-8 offset; for example CROP_LEFT is 45 and 53.
        /// </summary>
        S2253_CAPTURE_CROP_LEFT = 45,
        S2253_CAPTURE_CROP_RIGHT = 46,
        S2253_CAPTURE_FLIP = 47,
        S2253_CAPTURE_ABITRATE = 48,
        S2253_CAPTURE_ADTS = 49,
        S2253_CAPTURE_GOPSIZE = 50,
        S2253_CAPTURE_IDRFRAMES = 51,
        S2253_CAPTURE_ACHANNELS = 52,
        S2253_PREVIEW_CROP_LEFT = 53,
        S2253_PREVIEW_CROP_RIGHT = 54,
        S2253_PREVIEW_FLIP = 55,
        S2253_PREVIEW_ABITRATE = 56,
        S2253_PREVIEW_ADTS = 57,
        S2253_PREVIEW_GOPSIZE = 58,
        S2253_PREVIEW_IDRFRAMES = 59,
        S2253_PREVIEW_ACHANNELS = 60,
        S2253_RECORD_VOLUME = 61,
        S2253_RECORD_AGC = 62,
        S2253_PLAYBACK_CHANNELS = 63,
        S2253_PLAYBACK_VOLUME = 64,
        S2253_SYSTEM_REBOOT = 65,
        S2253_OUTPUT_MODE = 66,
        S2253_OUTPUT_VIDEO_STANDARD = 67,
        S2253_OUTPUT_STATE = 68,
        S2253_OUTPUT_FORMAT = 69,
        S2253_OUTPUT_DECIMATION = 70,
        /// <summary>
        /// The third pair of blocks, capture 71 to 78 and preview 79 to 86, again differs by 8,
        /// including the reserved slots.
        /// </summary>
        S2253_CAPTURE_USER_DATA = 71,
        S2253_CAPTURE_USER_INTERVAL = 72,
        S2253_CAPTURE_ASPECT_RATIO = 73,
        S2253_CAPTURE_IFRAME_HDR = 74,
        S2253_CAPTURE_H264_PROFILE = 75,
        S2253_CAPTURE_H264_LEVEL = 76,
        S2253_CAPTURE_AUDIO_DELAY = 77,
        S2253_CAPTURE_RESERVED7 = 78,
        S2253_PREVIEW_USER_DATA = 79,
        S2253_PREVIEW_USER_INTERVAL = 80,
        S2253_PREVIEW_ASPECT_RATIO = 81,
        S2253_PREVIEW_IFRAME_HDR = 82,
        S2253_PREVIEW_H264_PROFILE = 83,
        S2253_PREVIEW_H264_LEVEL = 84,
        S2253_PREVIEW_AUDIO_DELAY = 85,
        S2253_PREVIEW_RESERVED7 = 86,
        S2253_OUTPUT_WIDTH = 87,
        S2253_OUTPUT_HEIGHT = 88,
        S2253_OUTPUT_LATENCY_MODE = 89,
        S2253_INPUT_HVLOCK = 90,
        S2253_INPUT_SEL = 91,
        S2253_XLED_MODE = 92,
        S2253_FRAME_COUNTER = 93,
        S2253_TV_VCR_MODE = 94,
        S2253_CAPTURE_TIMEOUTS = 95,
        /// <summary>
        /// Equals the count of the codes before it (0 to 95), so it marks the upper bound; a new
        /// parameter inserted before it must also raise this value.
        /// </summary>
        S2253_LAST_PARAM = 96
    }
}
