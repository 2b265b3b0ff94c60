namespace VisioForge.MediaFramework.Classes
{
    /// <summary>
    /// The player core's (032) open step between Init and Apply.
    /// </summary>
    public partial class DSVLCSource
    {
        /// <summary>True when the filter is in the graph and a stream address is set (Apply then loads it).</summary>
        public bool Open()
        {
            return this.Filter != null && !string.IsNullOrWhiteSpace(this.URL) && this.InitIntf();
        }
    }
}
