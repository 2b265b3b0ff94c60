/*
 * Base class for activities that keep a user-message display and that are assigned the common
 * Microvellum security resource when constructed.
 */
using Falcon.Core.Activities;
using Falcon.Core.Entities;

namespace Falcon.Core.ORD
{
    public abstract class MicrovellumAbstractActivity : AbstractActivity
    {
        protected readonly IDisplayUserMessage UserMessage;

        protected MicrovellumAbstractActivity(IDisplayUserMessage userMessage)
        {
            UserMessage = userMessage;

            SecurityResource = AbstractSecurityResource.Common.Microvellum;
        }
    }
}
