/*
 * Cuts one selected curve at its crossings with a second selected curve, removes the piece under
 * the point where the first curve was picked, and rejoins what is left where possible. Trim
 * converts both entities to Eyeshot curves, RemoveSubCurveAtPoint splits and filters the pieces,
 * and RejoinCurves merges two leftover pieces that meet. A null result means nothing was trimmed,
 * and ErrorType then tells whether the curves failed to cross.
 */
using System.Collections.Generic;
using System.Linq;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using Falcon.Core.Events;
using Falcon.Core.Geometry.EyeshotConversion;
using Falcon.Core.Utility;

namespace Falcon.Core.Geometry
{
    /// <summary>
    /// Trims and rejoins geometry
    /// </summary>
    public class TrimOperation
    {
        /// <summary>
        /// The curve to cut; its Exact point marks which piece is removed.
        /// </summary>
        private readonly CADEntitySelected _trim;
        private readonly CADEntitySelected _trimTo;
        /// <summary>
        /// Stays -1 unless Trim finds no intersection, which sets it to 1; a null from Trim while
        /// this is still -1 came from a missing pick point.
        /// </summary>
        public int ErrorType;

        public TrimOperation(CADEntitySelected trim, CADEntitySelected trimTo)
        {
            _trim = trim;
            _trimTo = trimTo;
            ErrorType = -1;
        }

        public List<devDept.Eyeshot.Entities.ICurve> Trim()
        {
            // Both entities are cast to ICurve, so a converted entity that is not a curve throws
            // here.
            var curveArrayIntersect = ((ICurve)_trim.Entity.ToEyeshotEntity()).IntersectWith((ICurve)_trimTo.Entity.ToEyeshotEntity());

            if (curveArrayIntersect.Length == 0)
            {
                ErrorType = 1;
                return null;
            }

            // The curve to cut is converted again, giving an instance separate from the one used
            // for the intersection.
            return RemoveSubCurveAtPoint(
                curveArrayIntersect,
                (ICurve)_trim.Entity.ToEyeshotEntity(),
                _trim.Exact.ToEyeshotPoint());
        }

        private static List<ICurve> RemoveSubCurveAtPoint(IList<Point3D> splitPoints, ICurve curve, Point3D point)
        {
            if (point == null)
            {
                return null;
            }

            ICurve[] curveArray;
            curve.SplitBy(splitPoints, out curveArray);

            var curves = new List<ICurve>();
            curves.AddRange(curveArray);

            // Iterates over a copy so pieces can be removed from curves inside the loop. Every
            // piece whose closest point lies within 0.001 of the pick is removed; e.g. a line from
            // (0,0,0) to (10,0,0), cut at x = 4 and x = 7 and picked at (5,0,0), loses its middle
            // piece.
            foreach (var temp in curves.ToList())
            {
                temp.ClosestPointTo(point, out var parameter);

                var result = Point3D.Distance(point, temp.PointAt(parameter));
                if (result < 0.001)
                {
                    curves.Remove(temp);
                }
            }

            return RejoinCurves(curves);
        }

        /// <summary>
        /// Merges exactly two pieces into one when an end of the first equals an end of the second
        /// under Point3D ==, and the first match in the order below wins. The first piece's type
        /// decides the result: lines become one line between the two unshared ends, and anything
        /// else becomes a three-point arc through the first piece's free end, the shared point and
        /// the second piece's free end.
        /// </summary>
        private static List<ICurve> RejoinCurves(List<ICurve> segments)
        {
            if (segments.Count == 2)
            {
                if (segments[0].StartPoint == segments[1].StartPoint)
                {
                    if (segments[0] is Line)
                        return new List<ICurve> { new Line(segments[0].EndPoint, segments[1].EndPoint) };
                    else
                        return new List<ICurve> { new Arc(segments[0].EndPoint, segments[0].StartPoint, segments[1].EndPoint) };
                }
                if (segments[0].StartPoint == segments[1].EndPoint)
                {
                    if (segments[0] is Line)
                        return new List<ICurve> { new Line(segments[0].EndPoint, segments[1].StartPoint) };
                    else
                        return new List<ICurve> { new Arc(segments[0].EndPoint, segments[0].StartPoint, segments[1].StartPoint) };
                }
                if (segments[0].EndPoint == segments[1].StartPoint)
                {
                    if (segments[0] is Line)
                        return new List<ICurve> { new Line(segments[0].StartPoint, segments[1].EndPoint) };
                    else
                        return new List<ICurve> { new Arc(segments[0].StartPoint, segments[0].EndPoint, segments[1].EndPoint) };
                }
                if (segments[0].EndPoint == segments[1].EndPoint)
                {
                    if (segments[0] is Line)
                        return new List<ICurve> { new Line(segments[0].StartPoint, segments[1].StartPoint) };
                    else
                        return new List<ICurve> { new Arc(segments[0].StartPoint, segments[0].EndPoint, segments[1].StartPoint) };
                }
            }

            // Any other count, or two pieces without a shared end such as the pieces [0,4] and
            // [7,10] in the example above, is returned unchanged.
            return segments;
        }
    }
}
