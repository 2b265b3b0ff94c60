/*
 * Base class for activities that keep a user-message display and that are assigned the common ORD
 * security resource when constructed.
 */
using Falcon.Core.Activities;
using Falcon.Core.Entities;

namespace Falcon.Core.ORD
{
    public abstract class ORDAbstractActivity : AbstractActivity
    {
        protected readonly IDisplayUserMessage UserMessage;

        protected ORDAbstractActivity(IDisplayUserMessage userMessage)
        {
            UserMessage = userMessage;

            SecurityResource = AbstractSecurityResource.Common.ORD;
        }
    }
}
