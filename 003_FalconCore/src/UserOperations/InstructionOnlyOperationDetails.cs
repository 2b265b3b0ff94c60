/*
 * Details object that only shows the given instruction text in the sidebar, with no inputs of its
 * own.
 */
using Falcon.Core.Providers;

namespace Falcon.Core.UserOperations
{
    public class InstructionOnlyOperationDetails : EmptyUserOperationDetails
    {
        public InstructionOnlyOperationDetails(string instructions)
        {
            Instructions = instructions;
            DisplaySideBar = true;
        }
    }
}
