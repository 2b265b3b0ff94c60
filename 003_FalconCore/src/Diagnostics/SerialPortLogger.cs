/*
 * Logs through the NLog logger named "SerialPortLogger", writing messages at debug level and
 * exceptions at error level.
 */
using System;
using NLog;

namespace Falcon.Core.Diagnostics
{
    public class SerialPortLogger : IDiagnosticsLogger
    {
        protected Logger _logger = LogManager.GetLogger("SerialPortLogger");

        public void WriteLog(string message)
        {
            if (message != null)
            {
                // Leading and trailing carriage returns and line feeds are stripped; a null
                // message is skipped entirely.
                _logger.Debug(message.TrimEnd(new[] { '\r', '\n' })
                        .TrimStart(new[] { '\r', '\n' }));
            }
        }

        public void WriteLog(string message, params object[] args)
        {
            _logger.Debug(string.Format(message, args));
        }

        public void WriteException(Exception exception)
        {
            _logger.ErrorException(exception.Message, exception);
        }
    }
}
