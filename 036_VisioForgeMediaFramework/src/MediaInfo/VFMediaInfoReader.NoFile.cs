// Added for 038 (VFPAnalyzer, VFPFingerprintSource), which creates the reader first and sets Filename after.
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
