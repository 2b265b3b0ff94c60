/*
 * Maps VP8 encoder end-usage and quality settings to the integer codes they carry.
 */
namespace VisioForge.Types
{
    public enum VP8EndUsageMode
    {
        Default = -1,
        VBR = 0,
        CBR = 1
    }

    public enum VP8QualityMode
    {
        BestQualityBetaDoNotUse = 0,
        RealtimeMode = 1,
        GoodQuality = 1000000
    }
}
