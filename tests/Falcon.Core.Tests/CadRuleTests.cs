using System;
using System.Collections.Generic;
using System.Linq;
using Falcon.Core.Entities.CAD;
using Falcon.Core.Events;
using Falcon.Core.Geometry;
using Falcon.Core.Geometry.EyeshotConversion;
using Xunit;

namespace Falcon.Core.Tests
{
    public class CadRuleTests
    {
        private static CADPoint P(double x, double y, double z = 0) => new CADPoint(x, y, z);

        private static void Near(double expected, double actual) => Assert.True(Math.Abs(expected - actual) < 1e-6, $"expected {expected}, got {actual}");

        private static void Near(CADPoint expected, CADPoint actual) => Assert.True(expected.DistanceFrom(actual) < 1e-6, $"expected {expected.X},{expected.Y},{expected.Z} got {actual.X},{actual.Y},{actual.Z}");

        [Fact]
        public void TrimRemovesThePickedPieceUpToTheCuttingLine()
        {
            var trimmed = new CADLine(P(0, 0), P(10, 0));
            var cutter = new CADLine(P(4, -5), P(4, 5));
            var op = new TrimOperation(new CADEntitySelected(trimmed, P(8, 0), P(8, 0)), new CADEntitySelected(cutter, P(4, 0), P(4, 0)));

            var left = op.Trim().Single().CurveToCADEntity() as CADLine;

            Assert.NotNull(left);
            Near(P(0, 0), left.Point1);
            Near(P(4, 0), left.Point2);
        }

        [Fact]
        public void TrimReportsCurvesThatDoNotMeet()
        {
            var op = new TrimOperation(new CADEntitySelected(new CADLine(P(0, 0), P(10, 0)), P(8, 0), P(8, 0)),
                                       new CADEntitySelected(new CADLine(P(0, 5), P(10, 6)), P(4, 5), P(4, 5)));

            Assert.Null(op.Trim());
            Assert.Equal(1, op.ErrorType);
        }

        [Fact]
        public void ExtendRunsBothLinesToTheirCorner()
        {
            var result = new ExtendOperation().Extend(new CADLine(P(0, 0), P(6, 0)), new CADLine(P(10, 3), P(10, 9)));

            Assert.True(result.Sucess);
            var a = (CADLine)result.Entity1;
            var b = (CADLine)result.Entity2;
            Near(10, a.Length());
            Near(9, b.Length());
            Assert.Contains(a.GetPoints(), p => p.DistanceFrom(P(10, 0)) < 1e-6);
            Assert.Contains(b.GetPoints(), p => p.DistanceFrom(P(10, 0)) < 1e-6);
        }

        [Fact]
        public void ExtendRunsALineAndTheEndOfAnArcToTheirCorner()
        {
            // quarter circle of radius 5 from (5,0) to (0,5); the line x = -3 meets its circle at (-3,4)
            var result = new ExtendOperation().Extend(new CADLine(P(-3, 8), P(-3, 12)), new CADArc(P(5, 0), P(Math.Sqrt(12.5), Math.Sqrt(12.5)), P(0, 5)));

            Assert.True(result.Sucess);
            var line = (CADLine)result.Entity1;
            var arc = (CADArc)result.Entity2;
            Assert.True(P(-3, 4).DistanceFrom(line.Point1) < 1e-3);
            Assert.True(P(5, 0).DistanceFrom(arc.Point1) < 1e-3);
            Assert.True(P(-3, 4).DistanceFrom(arc.Point3) < 1e-3);
        }

        [Fact]
        public void ExtendReportsParallelLinesAsFailed()
        {
            var result = new ExtendOperation().Extend(new CADLine(P(0, 0), P(10, 0)), new CADLine(P(0, 5), P(10, 5)));

            Assert.False(result.Sucess);
        }

        [Fact]
        public void RadiusFilletRoundsTheCornerTangentToBothLines()
        {
            var line1 = new CADLine(P(0, 0), P(10, 0));
            var line2 = new CADLine(P(10, 0), P(10, 10));

            var result = new FilletOperation().Fillet(line1, line2, FilletType.Radius, 2);

            Assert.True(result.Sucess, result.FailureReason);
            var arc = Assert.IsType<CADArc>(result.AdditionalEntity);
            Near(P(8, 0), arc.StartPoint);
            Near(P(10, 2), arc.EndPoint);
            Near(2, arc.MidPoint.DistanceFrom(P(8, 2)));
            Near(8, line1.Length());
            Near(8, line2.Length());
        }

        [Fact]
        public void ChamferCutsTheCornerAtTheGivenDistance()
        {
            var line1 = new CADLine(P(0, 0), P(10, 0));
            var line2 = new CADLine(P(10, 0), P(10, 10));

            var result = new FilletOperation().Fillet(line1, line2, FilletType.Chamfer, 3);

            var cut = Assert.IsType<CADLine>(result.AdditionalEntity);
            Near(Math.Sqrt(18), cut.Length());
            Near(7, line1.Length());
        }

        [Fact]
        public void OffsetMovesALineSidewaysAndAnArcOutward()
        {
            var line = (CADLine)new OffsetOperation().Offset(new CADLine(P(0, 0), P(10, 0)), P(0, 0, 1), 2);
            Near(10, line.Length());
            Near(2, Math.Abs(line.Point1.Y));
            Near(line.Point1.Y, line.Point2.Y);

            // counter-clockwise half circle of radius 5 about the origin, offset outward by 1
            var arc = (CADArc)new OffsetOperation().Offset(new CADArc(P(5, 0), P(0, 5), P(-5, 0)), P(0, 0, 1), 1);
            Near(6, arc.MidPoint.DistanceFrom(P(0, 0)));
        }

        [Fact]
        public void ThreeMeasuredPlanesMeetAtTheirCorner()
        {
            var floor = new CADPlane(new List<CADPoint> { P(0, 0, 0), P(10, 0, 0), P(0, 10, 0) }, "floor");
            var wall1 = new CADPlane(new List<CADPoint> { P(2, 0, 0), P(2, 10, 0), P(2, 0, 10) }, "wall 1");
            var wall2 = new CADPlane(new List<CADPoint> { P(0, 3, 0), P(10, 3, 0), P(0, 3, 10) }, "wall 2");

            var result = new PlaneIntersectionsBuilder(new List<CADPlane> { floor, wall1, wall2 }).Build();

            var corner = result.Intersections.Single();
            Near(P(2, 3, 0), corner.Point);
        }

        [Fact]
        public void PlaneLinesJoinOnlyCornersOnACommonEdge()
        {
            CADPlane Plane(CADPoint a, CADPoint b, CADPoint c) => new CADPlane(new List<CADPoint> { a, b, c }, "plane");
            var planes = new List<CADPlane>
            {
                Plane(P(0, 0), P(1, 0), P(0, 1)),
                Plane(P(0, 0), P(0, 1), P(0, 0, 1)), Plane(P(10, 0), P(10, 1), P(10, 0, 1)),
                Plane(P(0, 0), P(1, 0), P(0, 0, 1)), Plane(P(0, 10), P(1, 10), P(0, 10, 1)),
            };

            var result = new PlaneIntersectionsBuilder(planes).Build();

            Assert.NotEmpty(result.Lines);
            Assert.All(result.Lines, l => Near(10, l.Line.Length()));
        }

        [Fact]
        public void WholeInchesAndAFractionParseWithTwoSpacesBetween()
        {
            Assert.True(Falcon.Core.Entities.InputParseUtility.TryParse("2  1/2", out var value));
            Near(2.5, value);
        }

        [Fact]
        public void MirrorReflectsAcrossThePlaneOfThreePoints()
        {
            var line = new CADLine(P(1, 2, 0), P(4, 2, 0));
            var mirrorPlane = new List<CADPoint> { P(5, 0, 0), P(5, 1, 0), P(5, 0, 1) }.ToEyeshotPlane();

            var mirrored = (CADLine)line.RepositionEntity(new devDept.Geometry.Mirror(mirrorPlane));

            Near(P(9, 2, 0), mirrored.Point1);
            Near(P(6, 2, 0), mirrored.Point2);
        }

        [Fact]
        public void DistanceIsMeasuredIn3D()
        {
            Near(Math.Sqrt(29), P(1, 2, 3).DistanceFrom(P(3, 5, 7)));
            Near(5, new CADLine(P(0, 0), P(3, 4)).Length());
        }
    }
}
