namespace VisioForge.MediaFramework.Classes
{
    using Serilog;

    public partial class DSOggVorbisEncoder
    {
        public DSOggVorbisEncoder()
        {
        }

        /// <summary>
        /// Creates the encoder logging to <paramref name="logger"/>.
        /// </summary>
        public DSOggVorbisEncoder(ILogger logger)
            : base(logger)
        {
        }
    }
}
