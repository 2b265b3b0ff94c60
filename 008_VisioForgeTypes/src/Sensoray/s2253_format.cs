/*
 * Format codes in three separate bit ranges: video 0 to 7, audio multiples of 16 up to 64, and
 * containers 256 and 512; for example 1 | 32 | 256 = 289.
 */
namespace VisioForge.Types.Sensoray
{
    public enum s2253_format
    {
        S2253_FORMAT_MPEG4 = 0,
        S2253_FORMAT_H264 = 1,
        S2253_FORMAT_JPEG = 2,
        S2253_FORMAT_UYVY = 3,
        S2253_FORMAT_YUV420PSEMI = 4,
        S2253_FORMAT_Y8 = 5,
        S2253_FORMAT_MPEG2 = 6,
        S2253_FORMAT_NOVIDEO = 7,
        S2253_FORMAT_PCM = 16,
        S2253_FORMAT_AAC = 32,
        S2253_FORMAT_G711_ALAW = 48,
        S2253_FORMAT_G711_ULAW = 64,
        S2253_FORMAT_MP4 = 256,
        S2253_FORMAT_MPEG_TS = 512
    }
}
