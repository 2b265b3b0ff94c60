/*
 * Domain event carrying a measured point plus Handled and SoundPlayed flags, both starting false.
 * Every handler receives the same object, so a handler can set a flag for the handlers after it.
 */
using Falcon.Core.Engine;
using Falcon.Core.Entities.CAD;

namespace Falcon.Core.Events
{
    public class MeasurementRecieved: IDomainEvent
    {
        public CADPoint Point { get; set; }
        public bool Handled { get; set; }

        public bool SoundPlayed { get; set; }

        public MeasurementRecieved(CADPoint point)
        {
            Point = point;
            SoundPlayed = false;
        }
    }
}
