/*
 * Help-category button labelled "Report Issue" that raises StartUserOperation for
 * IEmailDeveloperUserOperation.
 */
using Falcon.Core.Engine;
using Falcon.Core.Entities;
using Falcon.Core.Entities.Activity;
using Falcon.Core.Events;
using Falcon.Core.Interfaces;

namespace Falcon.Core.Activities
{
    public class EmailDeveloperActivity : ButtonActivity
    {
        public EmailDeveloperActivity()
        {
            Category = Falcon.Core.Entities.Activity.ActivityCategory.Common.Help;
            Name = "Report Issue";
            Weight = 200;
            Perform = PerformActivity;
        }

        /// <summary>
        /// Getter-only override: it always returns Unrestricted, whatever the base constructor
        /// stores through the inherited setter.
        /// </summary>
        public override AbstractSecurityResource SecurityResource
        {
            get
            {
                return AbstractSecurityResource.Common.Unrestricted;
            }
        }

        private void PerformActivity()
        {
            DomainEvents.Raise(StartUserOperation.Create<IEmailDeveloperUserOperation>());
        }
    }
}
