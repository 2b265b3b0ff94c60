/*
 * Sends one email built from sender, recipient and content details, and returns an EmailResult.
 */
using Falcon.Core.Entities;
using Falcon.Core.Presenters;

namespace Falcon.Core.Interfaces
{
    public interface ISendEmail
    {
        EmailResult SendEmail(EmailFromDetails fromDetails, EmailToDetails toDetails, EmailContents contents);
    }
}
