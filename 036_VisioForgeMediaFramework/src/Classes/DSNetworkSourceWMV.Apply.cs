namespace VisioForge.MediaFramework.Classes
{
    using DirectShowLib;

    public partial class DSNetworkSourceWMV
    {
        /// <summary>
        /// Turns the debug log of the stream on or off; off also forgets the log file.
        /// </summary>
        public void ApplyDebugSettings(bool enabled)
        {
            this.DebugEnabled = enabled;
            if (!enabled)
            {
                this.DebugFilename = string.Empty;
            }
        }

        /// <summary>
        /// Opens the URL in the reader when <paramref name="open"/> is set; true when the reader took
        /// it.
        /// </summary>
        public bool Apply(bool open, IFilterGraph2 filterGraph)
        {
            if (!open)
            {
                return true;
            }

            var reader = this.Filter as IFileSourceFilter;
            return reader != null && reader.Load(this.URL, null) >= 0;
        }
    }
}
