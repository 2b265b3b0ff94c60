/*
 * Logging contract with levels from Debug to Error; messages are typed as object.
 */
using System;

namespace CyleNor.Api.Logging
{
    public interface ILog
    {
        void Debug(object message);

        void Info (object message);

        /// <summary>
        /// Info, Warn and Error each have an overload that also takes an exception; Debug does not.
        /// </summary>
        void Info (object message, Exception exception);

        void Warn (object message);

        void Warn (object message, Exception exception);

        void Error (object message);

        void Error (object message, Exception exception);
    }
}
