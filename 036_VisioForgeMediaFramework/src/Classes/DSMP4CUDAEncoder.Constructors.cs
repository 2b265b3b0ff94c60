namespace VisioForge.MediaFramework.Classes
{
    using Serilog;

    public partial class DSMP4CUDAEncoder
    {
        public DSMP4CUDAEncoder()
        {
        }

        /// <summary>
        /// Creates the encoder logging to <paramref name="logger"/>.
        /// </summary>
        public DSMP4CUDAEncoder(ILogger logger)
            : base(logger)
        {
        }
    }
}
