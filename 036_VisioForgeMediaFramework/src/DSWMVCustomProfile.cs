namespace VisioForge.MediaFramework
{
    using Serilog;

    /// <summary>
    /// A custom WMV profile of the capture component; it logs to the component's logger.
    /// </summary>
    public partial class DSWMVCustomProfile
    {
        public DSWMVCustomProfile()
        {
        }

        public DSWMVCustomProfile(ILogger logger)
        {
            this.Logger = logger;
        }

        protected ILogger Logger { get; }
    }
}
