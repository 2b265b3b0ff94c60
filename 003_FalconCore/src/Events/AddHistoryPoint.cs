/*
 * Two empty domain events; raising either one carries no data beyond its type.
 */
using Falcon.Core.Engine;

namespace Falcon.Core.Events
{
    public class AddHistoryPoint : IDomainEvent
    {
    }

    public class AddTemporaryHistoryPoint : IDomainEvent
    {
    }
}
