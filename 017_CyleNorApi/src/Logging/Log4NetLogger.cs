/*
 * Adapts a log4net logger to the ILog interface by forwarding each Debug, Info, Warn and Error
 * call unchanged to the wrapped instance. LogManager builds it through reflection and passes in
 * the logger returned by log4net.LogManager.GetLogger for the requested name.
 */
using System;

namespace CyleNor.Api.Logging
{
    /// <summary>
    /// Logger that uses LOG4NET as the actual logging implementation.
    /// </summary>
    internal class Log4NetLogger : ILog
    {
        /// <summary>
        /// Log4Net logger instance
        /// </summary>
        private readonly log4net.ILog _logger;

        /// <summary>
        /// Activator.CreateInstance reaches this constructor, so its single parameter must stay
        /// compatible with the object that reflection passes in.
        /// </summary>
        public Log4NetLogger(log4net.ILog logger)
        {
            _logger = logger;
        }

        public void Debug(Object message)
        {
            _logger.Debug(message);
        }

        public void Info(Object message)
        {
            _logger.Info(message);
        }

        public void Info(Object message, Exception exception)
        {
            _logger.Info(message, exception);
        }

        public void Warn(Object message)
        {
            _logger.Warn(message);
        }

        public void Warn(Object message, Exception exception)
        {
            _logger.Warn(message, exception);
        }

        public void Error(Object message)
        {
            _logger.Error(message);
        }

        public void Error(Object message, Exception exception)
        {
            _logger.Error(message, exception);
        }
    }
}
