/*
 * Domain event carrying a point and a Transformed flag, which stays false until a handler sets it.
 */
using Falcon.Core.Engine;
using Falcon.Core.Entities.CAD;

namespace Falcon.Core.Events
{
    public class PreMeasurementRecieved : IDomainEvent
    {
        public CADPoint Point { get; set; }
        public bool Transformed { get; set; }

        public PreMeasurementRecieved(CADPoint point)
        {
            Point = point;
        }
    }
}
