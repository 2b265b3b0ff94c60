/*
 * Empty domain event with no data, so only its type distinguishes it.
 */
using Falcon.Core.Engine;

namespace Falcon.Core.Events
{
    public class HistoryApplied : IDomainEvent
    {
    }
}
