/*
 * Domain event carrying the full-screen user operation now current, as passed in; null is
 * accepted.
 */
using Falcon.Core.Engine;
using Falcon.Core.Interfaces;

namespace Falcon.Core.Events
{
    public class FullScreenUserOperationChanged : IDomainEvent
    {
        public FullScreenUserOperationChanged(IFullScreenUserOperation currentOperation)
        {
            CurrentOperation = currentOperation;
        }

        public IFullScreenUserOperation CurrentOperation { get; set; }
    }
}
