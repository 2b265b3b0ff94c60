namespace VisioForge.Shared.SerilogAdds
{
    using Serilog;

    /// <summary>
    /// Base of the classes that log through an optional Serilog logger (null logs nothing).
    /// </summary>
    public class SimpleLogger
    {
        /// <summary>
        /// The logger; callers write Logger?.Debug(...), so null is allowed.
        /// </summary>
        public ILogger Logger { get; set; }

        public SimpleLogger()
        {
        }

        public SimpleLogger(ILogger logger)
        {
            Logger = logger;
        }
    }
}
