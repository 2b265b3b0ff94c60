/*
 * Empty domain event whose type alone is the signal it carries.
 */
using Falcon.Core.Engine;

namespace Falcon.Core.Events
{
    public class ApplicationStartup : IDomainEvent
    {
    }
}
