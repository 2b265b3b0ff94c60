/*
 * Extends two lines to a shared point. The lines are intersected in a plane built from the first
 * line's start point and both lines' midpoints, and each line's nearer end is then moved onto that
 * point.
 */
using devDept.Eyeshot.Entities;
using Falcon.Core.Geometry.EyeshotConversion;

namespace Falcon.Core.Geometry
{
    public class TwoLineExtendStrategy : AbstractExtendStrategy
    {
        private readonly devDept.Eyeshot.Entities.Line _line1;
        private readonly devDept.Eyeshot.Entities.Line _line2;

        public TwoLineExtendStrategy(devDept.Eyeshot.Entities.Line line1, devDept.Eyeshot.Entities.Line line2)
            :base (line1, line2)
        {
            _line1 = line1;
            _line2 = line2;
        }
        protected override ExtendImplResult ExtendImpl()
        {
            devDept.Geometry.Point3D intersect;
            CompositeCurve.IntersectionLineLine(_line1, _line2,
                new devDept.Geometry.Plane(_line1.StartPoint, _line1.MidPoint, _line2.MidPoint), out intersect);
            // When no intersection point is produced, null is returned, and Extend turns this into
            // an unsuccessful result rather than an exception.
            if (intersect == null)
                return null;
            intersect.NormalizePoint();

            return new ExtendImplResult
            {
                Entity1 = ExtendObject(_line1, intersect),
                Entity2 = ExtendObject(_line2, intersect)
            };
        }
    }
}
