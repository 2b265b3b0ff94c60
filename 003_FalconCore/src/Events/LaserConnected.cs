/*
 * Domain event carrying a LaserDescription string set at construction.
 */
using Falcon.Core.Engine;

namespace Falcon.Core.Events
{
    public class LaserConnected : IDomainEvent
    {
        public string LaserDescription { get; set; }

        public LaserConnected(string laserDescription)
        {
            LaserDescription = laserDescription;
        }
    }
}
