using System;
using System.Collections.Generic;

namespace Falcon.Core.Entities.CAD
{
    /// <summary>
    /// A full circle given by three points on it.
    /// </summary>
    [Serializable]
    public class CADCircle : CADEntity
    {
        public CADCircle(CADPoint point1, CADPoint point2, CADPoint point3)
        {
            Point1 = point1;
            Point2 = point2;
            Point3 = point3;
        }

        public CADPoint Point1 { get; set; }

        public CADPoint Point2 { get; set; }

        public CADPoint Point3 { get; set; }

        public override IEnumerable<CADPoint> GetPoints()
        {
            yield return Point1;
            yield return Point2;
            yield return Point3;
        }
    }
}
