/*
 * Sidebar settings for choosing a wall to resume: instruction text, sidebar shown and single
 * selection only.
 */
using Falcon.Core.UserOperations;

namespace Falcon.Core.ORD
{
    public class ContinueORDWallsUserOperationDetails : UserOperationDetails
    {
        public ContinueORDWallsUserOperationDetails()
        {
            Instructions = "Choose a wall to continuing adding walls";
            DisplaySideBar = true;
            AllowMultiSelect = false;
        }
    }
}
