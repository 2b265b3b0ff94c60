/*
 * Four implicit values, 0 to 3, so inserting a member renumbers later ones.
 */
namespace VisioForge.Types.Sensoray
{
    public enum s2253_mp4f_type
    {
        MP4F_H264_VIDEO = 0,
        MP4F_H264_AUDIOVIDEO,
        MP4F_MPEG4_VIDEO,
        MP4F_MPEG4_AUDIOVIDEO
    }
}
