using System;

namespace CyleNor.Api.AsyncSubsystem
{
    /// <summary>
    /// Baseclass of all errors raised inside a subsystem. An error that no state handles makes the
    /// subsystem clean up and initialize again.
    /// </summary>
    [Serializable]
    public class ExceptionError : ExceptionCore
    {
        public ExceptionError()
        {
        }

        public ExceptionError(Exception innerException)
            : base(innerException)
        {
        }
    }

    /// <summary>
    /// Baseclass of the exceptions that make the state machine cancel its actions and clean up.
    /// </summary>
    [Serializable]
    public abstract class ExceptionCleanup : ExceptionCore
    {
        protected ExceptionCleanup()
        {
        }

        protected ExceptionCleanup(Exception innerException)
            : base(innerException)
        {
        }
    }

    /// <summary>
    /// The current operation is stopped and the state machine returns to its ready state.
    /// </summary>
    [Serializable]
    public class ExceptionCleanupStop : ExceptionCleanup
    {
        public ExceptionCleanupStop()
        {
        }

        public ExceptionCleanupStop(Exception innerException)
            : base(innerException)
        {
        }
    }

    /// <summary>
    /// The subsystem is cleaned up and must be initialized again.
    /// </summary>
    [Serializable]
    public class ExceptionCleanupInitialize : ExceptionCleanup
    {
        public ExceptionCleanupInitialize()
        {
        }

        public ExceptionCleanupInitialize(Exception innerException)
            : base(innerException)
        {
        }
    }

    /// <summary>
    /// A wait was ended by a command of higher priority.
    /// </summary>
    [Serializable]
    public class ExceptionInterrupt : ExceptionCore
    {
    }

    /// <summary>
    /// An operation was not finished in time.
    /// </summary>
    [Serializable]
    public class ExceptionTimeout : ExceptionError
    {
    }

    /// <summary>
    /// The requested operation is not allowed in the current state.
    /// </summary>
    [Serializable]
    public class ExceptionInvalidState : ExceptionError
    {
    }

    /// <summary>
    /// A parameter is out of its range.
    /// </summary>
    [Serializable]
    public class ExceptionInvalidParameter : ExceptionError
    {
    }

    /// <summary>
    /// A method was called in a way it must not be used.
    /// </summary>
    [Serializable]
    public class ExceptionInvalidUsage : ExceptionError
    {
    }
}
