/*
 * Extends a line and an arc to meet. It intersects the line with the arc's circle in the arc's
 * plane to get up to two candidate points, and the base class then picks one and extends both
 * curves to it.
 */
using devDept.Eyeshot.Entities;
using Falcon.Core.Geometry.EyeshotConversion;
using Arc = devDept.Eyeshot.Entities.Arc;
using Line = devDept.Eyeshot.Entities.Line;

namespace Falcon.Core.Geometry
{
    public class ArcLineExtendStrategy : AbstractExtendStrategy
    {
        private readonly Line _line1;
        private readonly Arc _arc1;

        public ArcLineExtendStrategy(Line line1, Arc arc1, ICurve entity1, ICurve entity2)
            : base (entity1, entity2)
        {
            _line1 = line1;
            _arc1 = arc1;
        }
        protected override ExtendImplResult ExtendImpl()
        {
            devDept.Geometry.Point3D intersect1;
            devDept.Geometry.Point3D intersect2;

            CompositeCurve.IntersectionLineCircle(_line1, _arc1,
                _arc1.Plane,
                out intersect1, out intersect2);

            // The arc is passed first, so the base class reads the arc from Entity1 and the line
            // from Entity2.
            return TwoIntersectionExtend(intersect1, intersect2, _arc1, _line1);
        }
    }
}
