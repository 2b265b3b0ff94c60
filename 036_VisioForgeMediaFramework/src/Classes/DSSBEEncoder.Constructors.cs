namespace VisioForge.MediaFramework.Classes
{
    using Serilog;

    public partial class DSSBEEncoder
    {
        public DSSBEEncoder()
        {
        }

        /// <summary>
        /// Creates the timeshift encoder logging to <paramref name="logger"/>.
        /// </summary>
        public DSSBEEncoder(ILogger logger)
            : base(logger)
        {
        }

        /// <summary>
        /// Gets a value indicating whether the stream buffer sink is set up (InitIntf found it).
        /// </summary>
        public bool Initiated => this.IntfAvailable;
    }
}
