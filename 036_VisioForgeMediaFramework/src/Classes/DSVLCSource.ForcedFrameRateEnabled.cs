namespace VisioForge.MediaFramework.Classes
{
    public partial class DSVLCSource
    {
        /// <summary>Whether ForcedFrameRate applies: off resets it to 0, the source's "no forced rate".</summary>
        public bool ForcedFrameRateEnabled
        {
            get => this.ForcedFrameRate > 0;
            set
            {
                if (!value)
                {
                    this.ForcedFrameRate = 0;
                }
            }
        }
    }
}
