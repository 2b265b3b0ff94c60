/*
 * Abstract base exception for the subsystem. Every instance built through the first two
 * constructors carries the fixed message "Exception", optionally wrapping an inner exception, and
 * derived types reach a logger through the protected Logger property.
 */
using System;
using CyleNor.Api.Logging;

namespace CyleNor.Api.AsyncSubsystem
{
    /// <summary>
    /// Baseclass of all Subsystem exceptions
    /// </summary>
    [Serializable]
    public abstract class ExceptionCore : Exception
    {
        protected ILog Logger
        {
            get
            {
                // The shared "AllExceptions" logger is looked up on each access instead of being
                // cached.
                ILog logger = LogManager.GetLogger("AllExceptions");
                return logger;
            }
        }

        protected ExceptionCore ()
            : base("Exception")
        {
        }

        protected ExceptionCore(Exception innerException)
            : base("Exception", innerException)
        {
        }

        protected ExceptionCore(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
        }
    }
}
