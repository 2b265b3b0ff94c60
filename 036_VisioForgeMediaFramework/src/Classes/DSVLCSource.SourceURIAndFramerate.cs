namespace VisioForge.MediaFramework.Classes
{
    using Serilog;

    public partial class DSVLCSource
    {
        public DSVLCSource()
        {
        }

        /// <summary>
        /// Creates the filter wrapper logging to <paramref name="logger"/>.
        /// </summary>
        public DSVLCSource(ILogger logger)
            : base(logger)
        {
        }

        /// <summary>
        /// Sets the stream's address, as <see cref="URL"/>.
        /// </summary>
        public void SetSourceURI(string uri)
        {
            this.URL = uri;
        }

        /// <summary>
        /// Frame rate the source is forced to, as <see cref="ForcedFrameRate"/>; 0 keeps the stream's.
        /// </summary>
        public double CustomFramerate
        {
            get => this.ForcedFrameRate;
            set => this.ForcedFrameRate = value;
        }
    }
}
