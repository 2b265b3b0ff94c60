/*
 * Base for strategies that extend two curves, each a line or an arc, until they meet at an
 * intersection point. Extend calls the subclass's ExtendImpl, then converts the pair of extended
 * Eyeshot curves back into CAD entities, reporting failure when ExtendImpl returns null.
 * Subclasses find the intersections, and ExtendObject moves each curve's nearer end onto the
 * chosen point. When there are two candidate points, TwoIntersectionExtend picks between them.
 */
using System;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using Falcon.Core.Geometry.EyeshotConversion;
using Line = devDept.Eyeshot.Entities.Line;

namespace Falcon.Core.Geometry
{
    public abstract class AbstractExtendStrategy
    {
        /// <summary>
        /// The original curves in caller order. They are used only to tell which slot held the line
        /// in a mixed line-and-arc pair.
        /// </summary>
        private readonly ICurve _entity1;
        private readonly ICurve _entity2;
        protected AbstractExtendStrategy(ICurve entity1, ICurve entity2)
        {
            _entity1 = entity1;
            _entity2 = entity2;
        }
        public ExtendResult Extend()
        {
            ExtendImplResult result = ExtendImpl();
            // A null result means the subclass found no intersection. Two-intersection subclasses
            // throw instead when both points are null.
            if (result == null)
            {
                return new ExtendResult { Sucess = false, FailureReason = "Lines do not intersect so cannot be extended" };
            }
            var line1 = result.Entity1 as Line;
            var line2 = result.Entity2 as Line;
            var arc1 = result.Entity1 as Arc;
            var arc2 = result.Entity2 as Arc;

            if (line1 != null && line2 != null)
            {
                return new ExtendResult
                {
                    Entity1 = line1.ToCADEntity(),
                    Entity2 = line2.ToCADEntity(),
                    Sucess = true
                };
            }
            if (arc1 != null && arc2 != null)
            {
                return new ExtendResult
                {
                    Entity1 = arc1.ToCADEntity(),
                    Entity2 = arc2.ToCADEntity(),
                    Sucess = true
                };
            }
            // In a mixed pair the subclass returns the arc as Entity1 and the line as Entity2, so
            // line2 and arc1 are read and then reordered to match the caller's original order.
            if (_entity1 is Line)
            {
                return new ExtendResult
                {
                    Entity1 = line2.ToCADEntity(),
                    Entity2 = arc1.ToCADEntity(),
                    Sucess = true
                };
            }
            if (_entity2 is Line)
            {
                return new ExtendResult
                {
                    Entity1 = arc1.ToCADEntity(),
                    Entity2 = line2.ToCADEntity(),
                    Sucess = true
                };
            }
            throw new Exception("Something went very wrong");

        }
        protected abstract ExtendImplResult ExtendImpl();

        /// <summary>
        /// Replaces whichever endpoint lies nearer the intersection; on a tie the end point moves.
        /// Example: a line from (0,0) to (5,0) with the intersection at (8,0) gives distances 8 and
        /// 3, so the end moves and the result is (0,0)-(8,0). Arcs are rebuilt as three-point arcs
        /// through their old midpoint.
        /// </summary>
        protected static ICurve ExtendObject(ICurve eyeshotEntity, Point3D intersection)
        {
            if (eyeshotEntity is Line)
            {
                if (eyeshotEntity.StartPoint.DistanceTo(intersection) < eyeshotEntity.EndPoint.DistanceTo(intersection))
                {
                    eyeshotEntity = new Line(intersection, eyeshotEntity.EndPoint);
                }
                else
                {
                    eyeshotEntity = new Line(eyeshotEntity.StartPoint, intersection);
                }
            }
            else if (eyeshotEntity is Arc)
            {
                if (eyeshotEntity.StartPoint.DistanceTo(intersection) < eyeshotEntity.EndPoint.DistanceTo(intersection))
                {
                    eyeshotEntity = new Arc(intersection, ((Arc) eyeshotEntity).MidPoint, eyeshotEntity.EndPoint);
                }
                else
                {
                    eyeshotEntity = new Arc(eyeshotEntity.StartPoint, ((Arc) eyeshotEntity).MidPoint, intersection);
                }
            }
            // The result is round-tripped through the CAD entity conversion before it is returned.
            // A curve that is neither a line nor an arc passes only through this conversion.
            return eyeshotEntity.CurveToCADEntity().ToEyeshotEntity() as ICurve;
        }

        /// <summary>
        /// Returns the smaller of the start and end distances to the point, which is how far the
        /// curve's nearer end must move.
        /// </summary>
        protected double GetDistanceToArc(ICurve arc, Point3D intersect)
        {
            return arc.StartPoint.DistanceTo(intersect) < arc.EndPoint.DistanceTo(intersect)
                ? arc.StartPoint.DistanceTo(intersect)
                : arc.EndPoint.DistanceTo(intersect);
        }

        protected ExtendImplResult TwoIntersectionExtend(Point3D intersect1, Point3D intersect2, ICurve curve1, ICurve curve2)
        {
            if (intersect1 == null && intersect2 == null)
            {
                throw new Exception("Arcs do not intersect so cannot be extended");
            }
            //Normalize the points
            if (intersect1 != null) intersect1.NormalizePoint();
            if (intersect2 != null) intersect2.NormalizePoint();

            //Pick the intersection that needs the least total movement of both curves
            Point3D intersect = intersect1;
            // When only one of the two points exists, it is used directly and no distances are
            // compared.
            if (intersect1 == null || intersect2 == null)
            {
                intersect = intersect1 ?? intersect2;
            }
            else
            {
                // Example: if moving both curves to intersect1 costs 2 + 3 = 5 and to intersect2
                // costs 4 + 4 = 8, intersect1 wins. On a tie, intersect2 is chosen.
                double intersect1ClosestDist1 = GetDistanceToArc(curve1, intersect1);
                double intersect1ClosestDist2 = GetDistanceToArc(curve1, intersect2);

                double intersect2ClosestDist1 = GetDistanceToArc(curve2, intersect1);
                double intersect2ClosestDist2 = GetDistanceToArc(curve2, intersect2);

                if (intersect1ClosestDist1 + intersect2ClosestDist1 <
                      intersect1ClosestDist2 + intersect2ClosestDist2)
                {
                    intersect = intersect1;
                }
                else
                {
                    intersect = intersect2;
                }
            }
            var results = new ExtendImplResult
            {
                Entity1 = ExtendObject(curve1, intersect),
                Entity2 = ExtendObject(curve2, intersect)
            };
            return results;
        }
    }
}
