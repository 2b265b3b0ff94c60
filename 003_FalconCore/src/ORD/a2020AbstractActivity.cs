/*
 * Base class for activities that keep a user-message display and that are assigned the common
 * a2020 security resource when constructed.
 */
using Falcon.Core.Activities;
using Falcon.Core.Entities;

namespace Falcon.Core.ORD
{
    public abstract class a2020AbstractActivity : AbstractActivity
    {
        protected readonly IDisplayUserMessage UserMessage;

        protected a2020AbstractActivity(IDisplayUserMessage userMessage)
        {
            UserMessage = userMessage;

            SecurityResource = AbstractSecurityResource.Common.a2020;
        }
    }
}
