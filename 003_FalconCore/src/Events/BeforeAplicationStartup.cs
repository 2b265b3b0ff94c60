/*
 * Marker event that the runner's Run raises just before ApplicationStartup.
 */
using Falcon.Core.Engine;

namespace Falcon.Core.Events
{
    public class BeforeAplicationStartup: IDomainEvent
    {
        public BeforeAplicationStartup()
        {
            
        }
    }
}
