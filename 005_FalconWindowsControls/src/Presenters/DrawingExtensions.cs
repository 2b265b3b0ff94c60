/*
 * Converts a CAD point to the devDept geometry point type, copying X, Y and Z unchanged.
 */
using Falcon.Core.Entities.CAD;

namespace Falcon.Windows.Controls.Presenters
{
    public static class DrawingExtensions
    {
        public static devDept.Geometry.Point3D ToDrawingPoint(this CADPoint point)
        {
            return new devDept.Geometry.Point3D(point.X, point.Y, point.Z);
        }
    }
}
