/*
 * Implements ILog with empty bodies, so every logging call is discarded; LogManager falls back to
 * it when the executing assembly does not reference log4net.
 */
using System;

namespace CyleNor.Api.Logging
{
    /// <summary>
    /// dummy logger which does not log anything at all.
    /// </summary>
    public class DummyLogger : ILog
    {
        /// <summary>
        /// Returns at once for any message, including null, and writes nothing.
        /// </summary>
        public void Debug(Object message)
        {
        }

        public void Info(Object message)
        {
        }

        public void Info(Object message, Exception exception)
        {
        }

        public void Warn(Object message)
        {
        }

        public void Warn(Object message, Exception exception)
        {
        }

        public void Error(Object message)
        {
        }

        public void Error(Object message, Exception exception)
        {
        }
    }
}
