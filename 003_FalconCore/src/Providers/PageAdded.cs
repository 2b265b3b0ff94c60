/*
 * A marker domain event carrying no data, raised by JobHistoryProvider.AddHistoryPage.
 */
using Falcon.Core.Engine;

namespace Falcon.Core.Providers
{
    public class PageAdded : IDomainEvent
    {
    }
}
