namespace VisioForge.MediaFramework.Classes
{
    using Serilog;

    public partial class DSDecklinkSource
    {
        /// <summary>
        /// Creates the card source for a component that logs to <paramref name="logger"/>.
        /// </summary>
        public DSDecklinkSource(ILogger logger)
            : this()
        {
            this.Logger = logger;
        }

        /// <summary>
        /// The logger of the component that uses this source.
        /// </summary>
        public ILogger Logger { get; }
    }
}
