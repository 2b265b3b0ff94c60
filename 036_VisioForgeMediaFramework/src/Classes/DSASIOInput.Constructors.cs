namespace VisioForge.MediaFramework.Classes
{
    using Serilog;

    public partial class DSASIOInput
    {
        public DSASIOInput()
        {
        }

        /// <summary>
        /// Creates the filter wrapper logging to <paramref name="logger"/>.
        /// </summary>
        public DSASIOInput(ILogger logger)
            : base(logger)
        {
        }
    }
}
