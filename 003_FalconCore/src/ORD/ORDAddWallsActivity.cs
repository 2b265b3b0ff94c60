/*
 * Add-walls activity for the ORD category and security resource. It differs from the other wall
 * variants only in these values and its mode name.
 */
using Falcon.Core.Activities;
using Falcon.Core.Entities;
using Falcon.Core.Events;
using Falcon.Core.Interfaces;
using Falcon.Core.UserOperations;

namespace Falcon.Core.ORD
{
    public class ORDAddWallsActivity : AbstractAddWallsActivity
    {
        public ORDAddWallsActivity(IManageCurrentPage currentPage, IDisplayUserMessage userMessage)
            : base(currentPage, userMessage)
        {
            
            Category = ORDActivities.Common.ORD;
            SecurityResource = AbstractSecurityResource.Common.ORD;
        }

        protected override string GetMode()
        {
            return "Cabinet Vision";
        }
    }
}
