namespace VisioForge.MediaFramework.Classes
{
    using Serilog;

    /// <summary>
    /// The screen capture source under the name the older capture code (VideoCaptureSlave) uses.
    /// </summary>
    public partial class DSScreenCapture : DSScreenSource
    {
        public DSScreenCapture()
        {
        }

        public DSScreenCapture(ILogger logger)
            : base(logger)
        {
        }
    }
}
