/*
 * A CADPoint subtype with no added state, built from coordinates or another point.
 */
using System;
using Color = System.Drawing.Color;
using VecQuad = devDept.Geometry.Quaternion;

namespace Falcon.Core.Entities.CAD
{
    [Serializable]
    public class SelectedSnapPoint : CADPoint
    {
        /// <summary>
        /// Defaults to the origin.
        /// </summary>
        public SelectedSnapPoint() : base(0, 0, 0)
        {
        }

        public SelectedSnapPoint(double x, double y, double z) : base (x, y, z)
        {
        }

        /// <summary>
        /// Copies X, Y and Z; a null point throws.
        /// </summary>
        public SelectedSnapPoint(CADPoint point) : base(point.X, point.Y, point.Z)
        {
        }
    }
}
