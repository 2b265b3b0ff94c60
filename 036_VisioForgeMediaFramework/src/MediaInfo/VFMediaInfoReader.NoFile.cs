// Added for callers that create the reader first and set Filename after (022 MediaInfoReader, 032 MediaPlayerCore).
namespace VisioForge.MediaFramework.MediaInfo
{
    public partial class VFMediaInfoReader
    {
        public VFMediaInfoReader()
            : this(null)
        {
        }
    }
}
