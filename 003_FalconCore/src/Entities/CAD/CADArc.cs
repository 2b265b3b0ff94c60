using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Falcon.Core.Entities.CAD
{
    /// <summary>
    /// An arc through three points: it starts at StartPoint, passes MidPoint and ends at EndPoint.
    /// Point1, Point2 and Point3 name the same three points in that order.
    /// </summary>
    [Serializable]
    public class CADArc : CADEntity
    {
        public CADArc(CADPoint startPoint, CADPoint midPoint, CADPoint endPoint)
        {
            StartPoint = startPoint;
            MidPoint = midPoint;
            EndPoint = endPoint;
        }

        public CADPoint StartPoint { get; set; }

        public CADPoint MidPoint { get; set; }

        public CADPoint EndPoint { get; set; }

        [JsonIgnore]
        public CADPoint Point1
        {
            get { return StartPoint; }
            set { StartPoint = value; }
        }

        [JsonIgnore]
        public CADPoint Point2
        {
            get { return MidPoint; }
            set { MidPoint = value; }
        }

        [JsonIgnore]
        public CADPoint Point3
        {
            get { return EndPoint; }
            set { EndPoint = value; }
        }

        public override IEnumerable<CADPoint> GetPoints()
        {
            yield return StartPoint;
            yield return MidPoint;
            yield return EndPoint;
        }
    }
}
