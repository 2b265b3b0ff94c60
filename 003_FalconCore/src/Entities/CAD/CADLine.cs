/*
 * A line between two points that counts as equal to another line whose endpoints match within
 * IsClose tolerance, in either order.
 */
using System;
using System.Collections.Generic;
using Falcon.Core.Geometry.EyeshotConversion;
using Falcon.Core.Utility;

namespace Falcon.Core.Entities.CAD
{
    [Serializable]
    public class CADLine : CADEntity
    {
        public CADLine(CADPoint point1, CADPoint point2)
        {
            Point1 = point1;
            Point2 = point2;
        }

        public CADPoint Point1 { get; set; }

        public CADPoint Point2 { get; set; }

        public override IEnumerable<CADPoint> GetPoints()
        {
            yield return Point1;
            yield return Point2;
        }

        protected bool Equals(CADLine other)
        {
            // The same direction is tried first, then the reversed one, so line AB equals line BA.
            if (other.Point1.DistanceFrom(Point1).IsClose() && other.Point2.DistanceFrom(Point2).IsClose())
                return true;
            else if (other.Point2.DistanceFrom(Point1).IsClose() && other.Point1.DistanceFrom(Point2).IsClose())
                return true;
            else return false;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != this.GetType()) return false;
            return Equals((CADLine) obj);
        }
        /// <summary>
        /// A constant hash stays consistent with the tolerance-based, order-independent Equals: any
        /// two lines it treats as equal get the same hash.
        /// </summary>
        public override int GetHashCode()
        {
            return 0;
        }

        public CADPoint GetMidPoint()
        {
            // Coordinate-wise average: (0,0,0) to (4,2,6) gives (2,1,3).
            return new CADPoint((Point1.X + Point2.X) / 2, (Point1.Y + Point2.Y) / 2, (Point1.Z + Point2.Z) / 2);
        }
    }
}
