using VisioForge.MediaFramework.MediaInfo;

namespace VisioForge.Tools.MediaInfo
{
    /// <summary>
    /// The media info reader under the name its callers use: VFMediaInfoReader made without a file
    /// name (Filename is set before ReadFileInfo), whose accessors read the first stream when no
    /// stream index is given.
    /// </summary>
    public class MediaInfoReader : VFMediaInfoReader
    {
        public MediaInfoReader()
            : base()
        {
        }

        public int Video_Width() => Video_Width(0);

        public int Video_Height() => Video_Height(0);

        public double Video_AspectRatio() => Video_AspectRatio(0);

        public double Video_FrameRate() => Video_FrameRate(0);

        public string Video_Duration() => Video_Duration(0);

        public long Video_DurationMSec() => Video_DurationMSec(0);

        public string Video_Codec() => Video_Codec(0);

        public string Audio_Duration() => Audio_Duration(0);

        public string Audio_Codec() => Audio_Codec(0);
    }
}
