namespace VisioForge.MediaFramework.Classes
{
    using DirectShowLib;

    public partial class DSDecklinkRenderer
    {
        /// <summary>
        /// Makes the card's clock the graph's reference clock, when the renderer offers one.
        /// </summary>
        public void SetReferenceClock(IFilterGraph2 filterGraph)
        {
            if (filterGraph is IMediaFilter mediaFilter && this.videoRenderer?.Filter is IReferenceClock clock)
            {
                mediaFilter.SetSyncSource(clock);
            }
        }
    }
}
