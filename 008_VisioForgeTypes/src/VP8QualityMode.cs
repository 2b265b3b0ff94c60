namespace VisioForge.Types
{
    /// <summary>
    /// Quality/speed ratio modifier
    /// </summary>
    public enum VP8QualityMode
    {
        /// <summary>
        /// Best quality. Usage: Used one pass only. In alpha development state – not recommended for normal usage
        /// </summary>
        BestQualityBetaDoNotUse = 0,

        /// <summary>
        /// Good quality. Usage: One-pass only, recommended for archiving and non real time encoding
        /// </summary>
        GoodQuality = 1000000,

        /// <summary>
        /// Realtime. Usage: 2 pass only. adaptive – ”Good quality”/”best quality”; default: “2”
        /// </summary>
        Realtime = 1,

        // Values only the capture code uses
        VBR
    }
}
