namespace VisioForge.MediaFramework.Classes
{
    using Serilog;

    public partial class DSVideoEffectsPro
    {
        public DSVideoEffectsPro()
        {
        }

        /// <summary>
        /// Creates the effects filter logging to <paramref name="logger"/>.
        /// </summary>
        public DSVideoEffectsPro(ILogger logger)
            : base(logger)
        {
        }
    }
}
