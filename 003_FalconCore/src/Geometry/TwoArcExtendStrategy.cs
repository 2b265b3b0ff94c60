/*
 * Extends two arcs to meet by finding up to two intersection points of their circles. Both points
 * go to the base class, which throws when neither exists and otherwise extends each arc to the
 * point that needs the least total movement.
 */
using Falcon.Core.Geometry.EyeshotConversion;

namespace Falcon.Core.Geometry
{
    public class TwoArcExtendStrategy : AbstractExtendStrategy
    {
        private readonly devDept.Eyeshot.Entities.Arc _arc1;
        private readonly devDept.Eyeshot.Entities.Arc _arc2;

        public TwoArcExtendStrategy (devDept.Eyeshot.Entities.Arc arc1, devDept.Eyeshot.Entities.Arc arc2)
            : base (arc1, arc2)
        {
            _arc1 = arc1;
            _arc2 = arc2;
        }
        protected override ExtendImplResult ExtendImpl()
        {
            devDept.Geometry.Point3D intersect1;
            devDept.Geometry.Point3D intersect2;
            // The intersection plane passes through the first arc's two endpoints and the second
            // arc's end point.
            devDept.Eyeshot.Entities.CompositeCurve.IntersectionCircleCircle(_arc1, _arc2,
                new devDept.Geometry.Plane(_arc1.StartPoint, _arc1.EndPoint, _arc2.EndPoint)
                , out intersect1, out intersect2);

            return TwoIntersectionExtend(intersect1, intersect2, _arc1, _arc2);
        }
    }
}
