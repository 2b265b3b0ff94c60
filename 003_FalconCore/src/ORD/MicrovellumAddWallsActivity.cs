/*
 * Add-walls activity variant that supplies its own security resource, category and mode name. All
 * other behaviour comes from AbstractAddWallsActivity.
 */
using Falcon.Core.Activities;
using Falcon.Core.Entities;
using Falcon.Core.Events;
using Falcon.Core.Interfaces;
using Falcon.Core.UserOperations;

namespace Falcon.Core.ORD
{
    public class MicrovellumAddWallsActivity : AbstractAddWallsActivity
    {
        public MicrovellumAddWallsActivity(IManageCurrentPage currentPage, IDisplayUserMessage userMessage): base(currentPage, userMessage)
        {
            SecurityResource = AbstractSecurityResource.Common.Microvellum;
            Category = MicrovellumActivities.Common.Microvellum;
        }

        protected override string GetMode()
        {
            return "Microvellum";
        }
    }
}
