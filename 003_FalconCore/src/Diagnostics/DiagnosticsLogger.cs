/*
 * Writes debug messages and exceptions to the NLog logger named "FalconLogger"; an exception
 * produces two error entries, the second holding only its stack trace.
 */
using System;
using NLog;

namespace Falcon.Core.Diagnostics
{
    public class DiagnosticsLogger : IDiagnosticsLogger
    {
        protected Logger _logger = LogManager.GetLogger("FalconLogger");

        public void WriteLog(string message)
        {
            _logger.Debug(message);
        }

        public void WriteException(Exception exception)
        {
            _logger.ErrorException(exception.Message, exception);
            _logger.Error(exception.StackTrace);
        }
    }
}
