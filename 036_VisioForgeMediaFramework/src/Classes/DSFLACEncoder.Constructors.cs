namespace VisioForge.MediaFramework.Classes
{
    using Serilog;

    public partial class DSFLACEncoder
    {
        public DSFLACEncoder()
        {
        }

        /// <summary>
        /// Creates the encoder logging to <paramref name="logger"/>.
        /// </summary>
        public DSFLACEncoder(ILogger logger)
            : base(logger)
        {
        }
    }
}
