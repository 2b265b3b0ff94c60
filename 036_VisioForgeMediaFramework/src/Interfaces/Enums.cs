/*
 * Subtitle codec choices for the ffmpeg sink and pixel aspect ratio compensation modes, both with
 * explicit values starting at zero.
 */
namespace VisioForge.MediaFramework.Interfaces
{
    public enum FFMPEG_SINK_SUBTITLE_CODEC
    {
        FFMPEG_SINK_SUBTITLE_CODEC_AUTO = 0,

        FFMPEG_SINK_SUBTITLE_CODEC_SUBRIP = 1,

        FFMPEG_SINK_SUBTITLE_CODEC_ASS = 2,
    }

    public enum EPARCompensationType
    {
        EPCTDisabled = 0,

        EPCTDownscale = 1,

        EPCTUpscale = 2,

        EPCTAccurateSize = 3,

        EPCTAccurateSize_ISR = 4
    }
}
