namespace VisioForge.MediaFramework.Classes
{
    using DirectShowLib;

    public partial class DSNetworkSourceWMV
    {
        /// <summary>
        /// The reader opens its URL through IFileSourceFilter (see Apply); true when the created filter
        /// has it.
        /// </summary>
        public bool InitIntf()
        {
            this._intfAvailable = this.Filter is IFileSourceFilter;
            return this._intfAvailable;
        }
    }
}
