namespace VisioForge.MediaFramework.Classes
{
    using Serilog;

    public partial class DSRTSPSourceLowLatency
    {
        public DSRTSPSourceLowLatency()
        {
        }

        /// <summary>
        /// Creates the source logging to <paramref name="logger"/>.
        /// </summary>
        public DSRTSPSourceLowLatency(ILogger logger)
        {
            this._log = logger;
        }
    }
}
