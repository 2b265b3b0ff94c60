/*
 * A 3D point entity with X, Y and Z coordinates and a flag for drawing it as a cross.
 */
using System;

namespace Falcon.Core.Entities.CAD
{
    [Serializable]
    public class CADPoint : CADEntity, IComparable<CADPoint>
    {
        public CADPoint(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }

        public CADPoint Clone()
        {
            // Copies only the coordinates; IsCross and LayerId return to their defaults on the
            // clone.
            return new CADPoint(X, Y, Z);
        }

        /// <summary>
        /// Used to establish if the point should be rendered as a cross
        /// </summary>
        public bool IsCross { get; set; }

        public int CompareTo(CADPoint point)
        {
            // Exact comparison with no tolerance; any difference returns 1, whichever point is
            // larger.
            if (X.CompareTo(point.X) == 0 &&
                Y.CompareTo(point.Y) == 0 &&
                Z.CompareTo(point.Z) == 0)
            {
                return 0;
            }

            return 1;
        }
    }
}
