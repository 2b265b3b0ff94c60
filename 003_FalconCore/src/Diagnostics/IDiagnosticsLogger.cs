using System;

namespace Falcon.Core.Diagnostics
{
    /// <summary>
    /// Responsible for writing diagnostics report.
    /// </summary>
    public interface IDiagnosticsLogger
    {
        /// <summary>
        /// Writes a message to the diagnostics log.
        /// </summary>
        /// <param name="message">The message to write.</param>
        void WriteLog(string message);

        /// <summary>
        /// Writes an exception to the diagnostics log.
        /// </summary>
        /// <param name="exception">The exception to write.</param>
        void WriteException(Exception exception);
    }
}
