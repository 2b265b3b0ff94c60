namespace VisioForge.Types
{
    using System;

    /// <summary>
    /// An error the player core (032) reports itself, with when and where it happened given, and the error as
    /// one line of text (as Sentry takes it).
    /// </summary>
    public partial class ErrorsEventArgs
    {
        public ErrorsEventArgs(DebugLevel level, DateTime timestamp, string message, string callSite, string stackTrace, string assemblyVersion)
        {
            Level = level;
            Timestamp = timestamp;
            Message = message;
            CallSite = callSite;
            StackTrace = stackTrace;
            AssemblyVersion = assemblyVersion;
        }

        public override string ToString()
        {
            return Timestamp.ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture) + " [" + Level + "] " + Message + " (" + CallSite + ")";
        }
    }
}
