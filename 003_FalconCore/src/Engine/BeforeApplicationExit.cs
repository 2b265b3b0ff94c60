/*
 * Marker event that the runner's Dispose raises first during shutdown.
 */
using Falcon.Core.Engine;

namespace Falcon.Core.Engine
{
    public class BeforeApplicationExit : IDomainEvent
    {

        public BeforeApplicationExit()
        {

        }
    }
}
