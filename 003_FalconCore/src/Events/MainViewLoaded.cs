/*
 * Data-free domain event; handlers react to its type alone.
 */
using Falcon.Core.Engine;

namespace Falcon.Core.Events
{
    public class MainViewLoaded : IDomainEvent
    {
        public MainViewLoaded()
        {
        }
    }
}
