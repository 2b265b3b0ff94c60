namespace VisioForge.Types.VideoEffects
{
    /// <summary>
    /// Video denoise CAST effect interface
    /// </summary>
    public interface IVFVideoEffectDenoiseCAST : IVFVideoEffect
    {
        /// <summary>
        /// Temporal difference threshold
        /// </summary>
        int TemporalDifferenceThreshold { get; set; }

        /// <summary>
        /// Number of motion pixels threshold
        /// </summary>
        int NumberOfMotionPixelsThreshold { get; set; }

        /// <summary>
        /// Strong Edge thresholds
        /// </summary>
        int StrongEdgeThreshold { get; set; }

        /// <summary>
        /// Block width
        /// </summary>
        int BlockWidth { get; set; }

        /// <summary>
        /// Block height
        /// </summary>
        int BlockHeight { get; set; }

        /// <summary>
        /// Edge pixel weight
        /// </summary>
        int EdgePixelWeight { get; set; }

        /// <summary>
        /// Non edge pixel weight
        /// </summary>
        int NonEdgePixelWeight { get; set; }

        /// <summary>
        /// Gaussian Threshold for Y
        /// </summary>
        int GaussianThresholdY { get; set; }

        /// <summary>
        /// Gaussian threshold for UV
        /// </summary>
        int GaussianThresholdUV { get; set; }

        /// <summary>
        /// novelty detection. Values between 0 and 16
        /// </summary>
        int HistoryWeight { get; set; }
    }
}
