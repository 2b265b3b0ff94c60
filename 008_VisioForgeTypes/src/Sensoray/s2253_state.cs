/*
 * Status codes in which 0, 1 and 18 are the idle, streaming and paused states, and 2 to 17 are
 * error codes. Because paused is 18, a test for failure must check the range 2 to 17 rather than
 * any nonzero value.
 */
namespace VisioForge.Types.Sensoray
{
    public enum s2253_state
    {
        S2253_STATE_IDLE = 0,
        S2253_STATE_STREAMING = 1,
        S2253_ERROR_NO_INPUT = 2,
        S2253_ERROR_INVALID_SIZE = 3,
        S2253_ERROR_INVALID_FORMAT = 4,
        S2253_ERROR_INVALID_FRAMERATE = 5,
        S2253_ERROR_INVALID_BITRATE = 6,
        S2253_ERROR_VIDEO_CAPTURE = 7,
        S2253_ERROR_VIDEO_ENCODER = 8,
        S2253_ERROR_IMAGE_ENCODER = 9,
        S2253_ERROR_MEMORY = 10,
        S2253_ERROR_FIFO = 11,
        S2253_ERROR_FRAMECOPY_CREATE = 12,
        S2253_ERROR_FRAMECOPY_CONFIG = 13,
        S2253_ERROR_FRAMECOPY_EXEC = 14,
        S2253_ERROR_DISPLAY = 15,
        S2253_ERROR_USB_TIMEOUT = 16,
        S2253_ERROR_WRITER = 17,
        S2253_STATE_PAUSED = 18
    }
}
