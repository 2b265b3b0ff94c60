/*
 * Domain event carrying the current user operation as passed in; it can be replaced afterwards.
 */
using Falcon.Core.Engine;
using Falcon.Core.Interfaces;

namespace Falcon.Core.Events
{
    public class UserOperationChanged : IDomainEvent
    {
        public UserOperationChanged(IUserOperation currentOperation)
        {
            CurrentOperation = currentOperation;
        }

        public IUserOperation CurrentOperation { get; set; }
    }
}
