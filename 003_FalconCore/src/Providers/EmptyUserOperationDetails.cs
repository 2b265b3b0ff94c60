/*
 * Provides operation details with the side bar hidden and empty instruction text, used by
 * EmptyUserOperation.
 */
using Falcon.Core.Entities;
using Falcon.Core.UserOperations;

namespace Falcon.Core.Providers
{
    public class EmptyUserOperationDetails : UserOperationDetails
    {
        public EmptyUserOperationDetails()
        {
            DisplaySideBar = false;
            Instructions = string.Empty;
        }
    }
}
