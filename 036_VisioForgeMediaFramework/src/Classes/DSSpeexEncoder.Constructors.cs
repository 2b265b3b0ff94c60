namespace VisioForge.MediaFramework.Classes
{
    using Serilog;

    public partial class DSSpeexEncoder
    {
        public DSSpeexEncoder()
        {
        }

        /// <summary>
        /// Creates the encoder logging to <paramref name="logger"/>.
        /// </summary>
        public DSSpeexEncoder(ILogger logger)
            : base(logger)
        {
        }
    }
}
