/*
 * Finds the corner points where three planes meet, and the edges that join those corners, from a
 * list of CADPlanes. Build runs CreateIntersections first and passes its corners to CreateLines.
 * Both steps rebuild an Eyeshot plane from the first three points of each CADPlane. The result
 * pairs the corner list with the line list.
 */
using System.Collections.Generic;
using System.Linq;
using devDept.Geometry;
using Falcon.Core.Entities.CAD;
using Falcon.Core.Geometry.EyeshotConversion;
using Falcon.Core.Utility;

namespace Falcon.Core.Geometry
{
    public class PlaneIntersection
    {
        public CADPoint Point { get; set; }
    }

    public class PlaneIntersectionsBuilder
    {
        /// <summary>
        /// Kept as passed in, not copied, so Build reads its current contents on every call.
        /// </summary>
        private readonly List<CADPlane> _planes;

        public PlaneIntersectionsBuilder(List<CADPlane> planes)
        {
            _planes = planes;
        }

        public PlaneInstersectionResult Build()
        {
            var intersections = CreateIntersections(_planes);

            var lines = CreateLines(intersections, _planes);

            return new PlaneInstersectionResult
            {
                Intersections = intersections,
                Lines = lines,
            };
        }

        /// <summary>
        /// Every ordered pair of distinct corners is tried, so a pair can add a line in both
        /// directions. A pair is joined only when two or more planes hold both ends.
        /// </summary>
        private List<PlaneIntersectionLine> CreateLines(List<PlaneIntersection> intersections, List<CADPlane> cadPlanes)
        {
            List<PlaneIntersectionLine> lines = new List<PlaneIntersectionLine>();

            // Each CADPlane becomes an Eyeshot plane through its first three points.
            var planes = cadPlanes.Select(x => x.Points.ToEyeshotPlane()).ToList();

            foreach (var intersection1 in intersections)
            {
                foreach (var intersection2 in intersections)
                {
                    if (intersection1 == intersection2)
                        continue;

                    // Counts the planes that hold both corners within the IsClose tolerance; two
                    // such planes mean the corners share an edge.
                    var count = planes
                        .Count(x => x.DistanceTo(intersection1.Point.ToEyeshotPoint()).IsClose() && x.DistanceTo(intersection2.Point.ToEyeshotPoint()).IsClose());

                    if (count >= 2)
                    {
                        var newline = new CADLine(intersection1.Point, intersection2.Point);

                        // Only lines longer than 6000 units are checked against the lines already
                        // added, using Equals on CADLine; shorter lines are always added.
                        if (newline.Length() > 6000 && lines.Any(x => Equals(x.Line, newline)))
                        {
                            continue;
                        }
                        lines.Add(new PlaneIntersectionLine { Line = newline });
                    }
                }
            }

            return lines;
        }


        /// <summary>
        /// Tries every ordered triple of distinct planes: the first two are intersected into a
        /// segment, and that segment is intersected with the third. The same corner is reached from
        /// each ordering of its three planes, so the distance check below keeps one copy. The work
        /// grows with the cube of the plane count.
        /// </summary>
        private List<PlaneIntersection> CreateIntersections(List<CADPlane> cadPlanes)
        {
            List<PlaneIntersection> intersections = new List<PlaneIntersection>();
            List<Segment3D> segments = new List<Segment3D>();
            foreach (var plane in cadPlanes)
            {
                var plane1 = plane.Points.ToEyeshotPlane();
                foreach (var plane2 in cadPlanes)
                {
                    if (plane2 == plane)
                        continue;

                    var plane2Eyeshot = plane2.Points.ToEyeshotPlane();

                    var intersectionType = Plane.Intersection(plane1, plane2Eyeshot, out var segment);

                    // Pairs that do not cross give no segment and are skipped.
                    if (intersectionType != planeIntersectionType.Intersecting)
                        continue;

                    segments.Add(segment);

                    // The distance between the two planes' midpoints sets the search radius used
                    // below.
                    var plane12mDistance = plane.MidPoint.DistanceFrom(plane2.MidPoint);

                    foreach (var plane3 in cadPlanes)
                    {
                        if (plane3 == plane || plane3 == plane2)
                            continue;

                        var plane3Eyeshot = plane3.Points.ToEyeshotPlane();

                        Point3D intersectionPoint;
                        segment.IntersectWith(plane3Eyeshot, true, out intersectionPoint);

                        if (intersectionPoint == null)
                            continue;

                        var plane1DistancePlane13 = intersectionPoint.ToCADPoint().DistanceFrom(plane.MidPoint);
                        var plane2DistancePlane23 = intersectionPoint.ToCADPoint().DistanceFrom(plane2.MidPoint);

                        // Corners far from the pair are dropped: with midpoints 100 apart, a point
                        // more than 300 from either midpoint is rejected.
                        if (plane1DistancePlane13 > plane12mDistance * 3)
                            continue;

                        if (plane2DistancePlane23 > plane12mDistance * 3)
                            continue;

                        if (
                            !intersections.Any(
                                planeIntersection =>
                                    // Compare distance from point, because checking equaltiy after parsed from dxt loses the accuracy
                                    intersectionPoint.ToCADPoint().DistanceFrom(planeIntersection.Point) < 0.001))
                        {
                            intersections.Add(new PlaneIntersection { Point = intersectionPoint.ToCADPoint() });
                        }
                    }
                }
            }

            return intersections;
        }
    }

    public class PlaneInstersectionResult
    {
        /// <summary>
        /// Corners with duplicates removed, and the edges that join them.
        /// </summary>
        public List<PlaneIntersection> Intersections { get; set; }
        public List<PlaneIntersectionLine> Lines { get; set; }
    }

    public class PlaneIntersectionLine
    {
        public CADLine Line { get; set; }
    }
}
