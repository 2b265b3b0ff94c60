using System.Linq;
using Falcon.Core.Attributes;
using Falcon.Core.Entities;
using Falcon.Core.Geometry.EyeshotConversion;
using Falcon.Core.Entities.CAD;
using Falcon.Core.Interfaces;
using Falcon.Core.Providers;
using Falcon.Core.UserOperations;
using System.Windows.Forms;
using Xunit;

namespace Falcon.EvneVan.Windows.Tests
{
    /// <summary>Draw menu jobs that change the drawing, set in the side bar and picked on the drawing of a new job.</summary>
    public class DrawEditJobTests
    {
        private static CADPoint P(double x, double y, double z = 0) => new CADPoint(x, y, z);

        private static void Pick(CADPoint at) => FalconApp.Pick(at);

        private static IManageCurrentPage NewJobWith(params CADEntity[] entities)
        {
            FalconApp.Perform("New Job");
            var page = FalconApp.Resolve<IManageCurrentPage>();
            page.UpdateJob(() => { foreach (var entity in entities) page.AddItem(entity); return new UpdateJobResult(true, true); });
            return page;
        }

        /// <summary>A typed amount in drawing units, as the user's measurement setting reads it.</summary>
        private static double Inches(double value) => LinearMeasurementValue.CreateStandard(value).GetCommonValue(FalconApp.Resolve<IDistanceConverter>());

        private static CADLine[] Lines(IManageCurrentPage page) => page.GetEntities().OfType<CADLine>().ToArray();

        [Fact]
        public void TrimCutsThePickedPieceOffAtTheBoundary()
        {
            var trimmed = new CADLine(P(0, 0), P(10, 0));
            var boundary = new CADLine(P(6, -5), P(6, 5));
            var page = NewJobWith(trimmed, boundary);

            FalconApp.Perform("Trim");
            FalconApp.Choose("SelectedExistingPlane", "Horizontal Plane");
            Pick(P(8, 0));
            Pick(P(6, 3));

            var left = Lines(page).Single(x => x != boundary);
            Assert.Equal(6, System.Math.Max(left.Point1.X, left.Point2.X), 6);
            Assert.Equal(0, System.Math.Min(left.Point1.X, left.Point2.X), 6);
        }

        [Fact]
        public void ExtendLengthensTheFirstLineToTheSecond()
        {
            var shortLine = new CADLine(P(0, 0), P(4, 0));
            var wall = new CADLine(P(10, -5), P(10, 5));
            var page = NewJobWith(shortLine, wall);

            FalconApp.Perform("Extend");
            FalconApp.Choose("SelectedExistingPlane", "Horizontal Plane");
            Pick(P(3, 0));
            Pick(P(10, 0));

            var extended = Lines(page).Single(x => x != wall);
            Assert.Equal(10, System.Math.Max(extended.Point1.X, extended.Point2.X), 6);
        }

        [Fact]
        public void FilletSharpJoinsTwoLinesAtTheirCorner()
        {
            var a = new CADLine(P(0, 0), P(8, 0));
            var b = new CADLine(P(10, 2), P(10, 10));
            var page = NewJobWith(a, b);

            FalconApp.Perform("Fillet");
            FalconApp.Choose("SelectedExistingPlane", "Horizontal Plane");
            FalconApp.Choose("FilletType", "Radius");
            Assert.True(FalconApp.SideBar<TextBox>("Amount").Enabled);   // the radius applies
            FalconApp.Choose("FilletType", "Sharp");
            Assert.False(FalconApp.SideBar<TextBox>("Amount").Enabled);
            Pick(P(4, 0));
            Pick(P(10, 6));

            var lines = Lines(page);
            Assert.Equal(2, lines.Length);
            Assert.All(lines, l => Assert.True(l.Point1.DistanceFrom(P(10, 0)) < 1e-6 || l.Point2.DistanceFrom(P(10, 0)) < 1e-6));
        }

        [Fact]
        public void FilletRadiusTypedAsAFractionRoundsTheCorner()
        {
            FalconApp.Resolve<IUserSettingManager>().Settings.Units.LinearUnitOfMeasureId = UnitOfMeasure.Common.FeetInches32s.Id;   // the default unit
            var page = NewJobWith(new CADLine(P(0, 0), P(8, 0)), new CADLine(P(10, 2), P(10, 10)));

            FalconApp.Perform("Fillet");
            FalconApp.Choose("SelectedExistingPlane", "Horizontal Plane");
            FalconApp.Choose("FilletType", "Radius");
            FalconApp.SideBar<TextBox>("Amount").Text = "4 1/2";
            Pick(P(4, 0));
            Pick(P(10, 6));

            var arc = page.GetEntities().OfType<CADArc>().Single();   // tangent to both lines, 4.5 in from the corner
            Assert.Contains(new[] { arc.StartPoint, arc.EndPoint }, p => p.DistanceFrom(P(5.5, 0)) < 1e-6);
            Assert.Contains(new[] { arc.StartPoint, arc.EndPoint }, p => p.DistanceFrom(P(10, 4.5)) < 1e-6);
        }

        [Fact]
        public void OffsetAddsTheChosenParallelLine()
        {
            var line = new CADLine(P(0, 0), P(10, 0));
            var page = NewJobWith(line);

            FalconApp.Perform("Offset");
            FalconApp.Choose("SelectedExistingPlane", "Horizontal Plane");
            FalconApp.SideBar<TextBox>("Amount").Text = "2";
            Pick(P(5, 0));
            var candidate = page.GetTemporaryEntities().OfType<SelectedLine>().First();
            Pick(candidate.Point1);

            var added = Lines(page).Single(x => x != line);
            Assert.Equal(Inches(2), System.Math.Abs(added.Point1.Y), 6);
            Assert.Equal(added.Point1.Y, added.Point2.Y, 6);
        }

        [Fact]
        public void MirrorCopiesTheDrawingAcrossThePlaneOfThreePickedPoints()
        {
            var line = new CADLine(P(1, 0), P(3, 0));
            var a = P(5, 0); var b = P(5, 2); var c = P(5, 1, 1);
            var page = NewJobWith(line, a, b, c);

            FalconApp.Perform("Mirror existing");
            Pick(a); Pick(b); Pick(c);

            var copy = Lines(page).Single(x => x != line);
            Assert.Equal(16, copy.Point1.X + copy.Point2.X, 6);
        }

        [Fact]
        public void ScaleMovesEveryLineAwayFromTheOrigin()
        {
            var line = new CADLine(P(-5, 3), P(5, 3));
            var page = NewJobWith(line);

            FalconApp.Perform("Scale Objects");
            FalconApp.SideBar<TextBox>("Amount").Text = "2";
            Pick(P(0, 3));

            Assert.Equal(3 + Inches(2), line.Point1.Y, 6);
            Assert.Equal(3 + Inches(2), line.Point2.Y, 6);
        }

        [Fact]
        public void SplitCutsALineAtTheDistanceFromTheNearerEnd()
        {
            var line = new CADLine(P(0, 0), P(10, 0));
            var page = NewJobWith(line);

            FalconApp.Perform("Split Line");
            FalconApp.SideBar<TextBox>("Distance").Text = "3";
            FalconApp.Answer(f => FalconApp.Click(f, "OK"));
            Pick(P(9, 0));

            Assert.Equal(2, Lines(page).Length);
            Assert.Equal(10 - Inches(3), line.Point2.X, 6);
        }

        [Fact]
        public void DimensionAddsTheChosenPreviewBetweenTwoPoints()
        {
            var a = P(0, 0); var b = P(10, 0);
            var page = NewJobWith(a, b);

            FalconApp.Perform("Dimension");
            FalconApp.Choose("Plane", "Horizontal Plane");
            Pick(a); Pick(b);
            var preview = page.GetTemporaryEntities().OfType<SelectedDimension>().First();
            Pick(preview.Point1);

            Assert.Single(page.GetEntities().OfType<CADDimension>());
        }

        [Fact]
        public void AddTextPlacesTheTextAtThePick()
        {
            var a = P(2, 3);
            var page = NewJobWith(a);

            FalconApp.Perform("Add Text");
            FalconApp.SideBar<TextBox>("Text").Text = "Door";
            Pick(a);

            var text = page.GetEntities().OfType<CADText>().Single();
            Assert.Equal("Door", text.Text);
            Assert.Equal(3, text.Y);
        }
        [Fact]
        public void ChangePointMovesTheNearerEndOfALine()
        {
            var line = new CADLine(P(0, 0), P(10, 0));
            var other = new CADLine(P(10, 4), P(20, 4));   // the new end is picked on the drawing
            var page = NewJobWith(line, other);

            FalconApp.Perform("Change Point");
            Pick(P(9, 0));
            Pick(P(10, 4));

            var moved = Lines(page).Single(x => x != other);
            Assert.Equal(4, moved.Point2.Y, 6);
            Assert.Equal(0, moved.Point1.X, 6);
        }

        [Fact]
        public void ConnectPointToPlaneDrawsTheDropAndItsLength()
        {
            var a = P(3, 4, 7);
            var page = NewJobWith(a);

            FalconApp.Perform("Connect Point to Plane");
            FalconApp.Choose("SelectedExistingPlane", "Horizontal Plane");
            Pick(a);

            Assert.Equal(7, Lines(page).Single().Length(), 6);
            Assert.Equal(FalconApp.Resolve<IDistanceConverter>().GetLinearMesurement(7), page.GetEntities().OfType<CADText>().Single().Text);
        }

        [Fact]
        public void SetPlaneMakesAOnePointPlaneAtTheMeasuredHeight()
        {
            using (var sensor = new Sensor())
            {
                Sensor.Connect();
                FalconApp.Perform("Set Plane");
                FalconApp.Choose("PlaneType", PlaneType.OnePoint);
                FalconApp.SideBar<TextBox>("PlaneName").Text = "Floor";
                sensor.Measure(4, 4, 40);
            }

            var page = FalconApp.Resolve<IManageCurrentPage>();
            Assert.Equal("Floor", page.GetCurrentPlane());
            Assert.All(page.GetPlane(), x => Assert.Equal(40, x.Z, 3));
        }

        [Fact]
        public void IntersectPlaneDrawsLinesBetweenTheCornersOfTheChosenPlanes()
        {
            var page = NewJobWith();
            void Plane(string name, CADPoint a, CADPoint b, CADPoint c) => page.AddPlane(new System.Collections.Generic.List<CADPoint> { a, b, c }, name);
            Plane("floor", P(0, 0), P(1, 0), P(0, 1));
            Plane("x0", P(0, 0), P(0, 1), P(0, 0, 1));
            Plane("x10", P(10, 0), P(10, 1), P(10, 0, 1));
            Plane("y0", P(0, 0), P(1, 0), P(0, 0, 1));
            Plane("y10", P(0, 10), P(1, 10), P(0, 10, 1));

            FalconApp.Perform("Intersect Plane");
            var planes = new[] { "floor", "x0", "x10", "y0", "y10" };
            for (var i = 0; i < planes.Length; i++) FalconApp.Choose("Plane" + (i + 1), planes[i]);
            FalconApp.Press("Create Line(s)");

            var corners = new[] { P(0, 0), P(10, 0), P(0, 10), P(10, 10) };
            Assert.NotEmpty(Lines(page));
            Assert.All(Lines(page), l => Assert.Contains(corners, c => c.DistanceFrom(l.Point1) < 1e-6));
        }

        [Fact]
        public void CombinePagesCopiesTheFirstPageOntoTheSecondByThreePointsOnEach()
        {
            var a = P(0, 0); var b = P(10, 0); var c = P(0, 5);
            var wall = new CADLine(P(2, 1), P(2, 21));
            var page = NewJobWith(a, b, c, wall);
            var job = FalconApp.Resolve<IProvideJobData>().GetJobData();
            job.Pages.Add(new JobPage("1") { Name = "Page 2" });
            FalconApp.Resolve<IJobHistoryProvider>().AddHistoryPage();

            FalconApp.Perform("Combine Pages");
            Pick(a); Pick(b); Pick(c);
            FalconApp.SelectPage("Page 2");
            Assert.Equal("1", job.CurrentPageId);
            var d = P(100, 0); var e = P(110, 0); var f = P(100, 5);
            page.UpdateJob(() => { page.AddItem(d); page.AddItem(e); page.AddItem(f); return new UpdateJobResult(true, true); });
            Pick(d); Pick(e); Pick(f);

            var copy = Lines(page).Single();
            Assert.Equal(102, copy.Point1.X, 6);
            Assert.Equal(20, copy.Length(), 6);
        }

        [Fact]
        public void HeatMapColoursAMeasurementByItsOffsetFromThePlane()
        {
            using (var sensor = new Sensor())
            {
                Sensor.Connect();
                FalconApp.Perform("Create Heat Map");
                FalconApp.Choose("SelectedExistingPlane", "Horizontal Plane");
                FalconApp.Press("Set Existing Plane");
                sensor.Measure(30, 40, 0.1);
            }

            var page = FalconApp.Resolve<IManageCurrentPage>();
            Assert.Equal(System.Drawing.Color.Yellow, page.GetEntities().OfType<CADColoredPoint>().Single().Color);
        }

        [Fact]
        public void DropInPlacesAChosenDxfAtThePick()
        {
            NewJobWith(new CADLine(P(0, 0), P(10, 0)));
            var file = FalconApp.TempFile("fixture.dxf");
            FalconApp.AnswerFileDialog(file);
            FalconApp.Activity("DXF", "ExportActivity").Perform();
            var at = P(50, 50);
            var page = NewJobWith(at);

            FalconApp.Perform("Drop-In");
            FalconApp.AnswerFileDialog(file);
            FalconApp.Press("Choose File");
            Assert.Equal("fixture.dxf", FalconApp.SideBar<TextBox>("FileName").Text);
            Pick(at);

            var line = Lines(page).Single();
            Assert.Equal(50, line.Point1.Y, 6);
            Assert.Equal(10, line.Length(), 6);
        }
    }
}
