namespace VisioForge.Types.Sources
{
    /// <summary>
    /// Custom Audio Source filter
    /// </summary>
    public interface ICustomAudioSourceFilter
    {
        /// <summary>
        /// Return Filter&#39;s OutPin
        /// </summary>
        /// <returns>Proper IPin interface</returns>
        object GetOutputPin();

        /// <summary>
        /// Initialize filter.
        /// </summary>
        /// <param name="filterGraph">Current filter graph interface (IGraphBuilder)</param>
        /// <param name="error">Error description if return false</param>
        /// <returns>True - successful, False - error, see error parameter</returns>
        bool Init(object filterGraph, out string error);

        /// <summary>
        /// Clear filter. Cleanup all.
        /// </summary>
        void Clear();
    }
}
