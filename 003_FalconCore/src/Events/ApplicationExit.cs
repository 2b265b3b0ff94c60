using Falcon.Core.Engine;

namespace Falcon.Core.Events
{
    /// <summary>
    /// Send Domian Event when Falcon is Exiting
    /// </summary>
    public class ApplicationExit : IDomainEvent
    {
        
    }

    /// <summary>
    /// Handlers can set CanClose to false to stop the exit. It is true by default, so closing goes
    /// ahead if no handler objects.
    /// </summary>
    public class CanCloseApplication : IDomainEvent
    {
        public CanCloseApplication()
        {
            CanClose = true;
        }

        public bool CanClose { get; set; }
    }

    /// <summary>
    /// Send Domain Event when Exit Cleanup is complete,
    /// e.g Services such as storing data should respond to the
    /// Application exit and raise this event when done.
    /// </summary>
    public class ApplicationExitComplete : IDomainEvent
    {
        
    }
}
