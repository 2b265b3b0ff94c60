/*
 * Domain event carrying a chosen CAD entity and two points, Closest and Exact. All three are
 * stored as given; the constructor does not check for null.
 */
using Falcon.Core.Engine;
using Falcon.Core.Entities.CAD;

namespace Falcon.Core.Events
{
    public class CADEntitySelected:IDomainEvent
    {
        public CADEntity Entity { get; set; }
        public CADPoint Closest { get; set; }
        public CADPoint Exact { get; set; }

        public CADEntitySelected(CADEntity entity, CADPoint closest, CADPoint exact)
        {
            Entity = entity;
            Closest = closest;
            Exact = exact;
        }
    }
}
