/*
 * Add-walls activity variant that sets the a2020 security resource and category and returns its
 * own mode name. Its behaviour is inherited from AbstractAddWallsActivity.
 */
using Falcon.Core.Activities;
using Falcon.Core.Entities;
using Falcon.Core.Events;
using Falcon.Core.Interfaces;
using Falcon.Core.UserOperations;

namespace Falcon.Core.ORD
{
    public class a2020AddWallsActivity : AbstractAddWallsActivity
    {
        public a2020AddWallsActivity(IManageCurrentPage currentPage, IDisplayUserMessage userMessage): base(currentPage, userMessage)
        {
              SecurityResource = AbstractSecurityResource.Common.a2020;
              Category = a2020Activities.Common.a2020;
        }

        protected override string GetMode()
        {
            return "2020";
        }
    }
}
