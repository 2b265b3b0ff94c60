using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Falcon.Core.Entities.CAD;
using Falcon.Core.Entities;
using Falcon.Core.Geometry.EyeshotConversion;
using Falcon.Core.Interfaces;
using Falcon.Core.Interfaces.View;
using Falcon.Core.ORD;
using Falcon.Core.Pool;
using Falcon.Core.Providers;
using Xunit;

namespace Falcon.EvneVan.Windows.Tests
{
    /// <summary>Shared by the 2020, Microvellum and Pool menus: a new job in the main window, the simulated sensor connected.</summary>
    public abstract class ModeMenuJobs : IDisposable
    {
        private protected readonly Sensor Sensor = new Sensor();

        protected ModeMenuJobs()
        {
            Sensor.Connect();
        }

        protected static IUserOperation Current => ((ManageCurrentUserOperation)FalconApp.Resolve<IManageCurrentUserOperation>()).CurrentOperation;

        protected static IActivity Button(string menu, string name) =>
            FalconApp.Engine.ResolveAllActivities().Single(x => x.Category?.Name == menu && x.Name.Trim() == name);

        /// <summary>Add Walls on a page with no room asks to enable the mode (answered OK), floor and ceiling are measured, then one wall.</summary>
        private protected ORDDetails AddOneWall(string menu)
        {
            FalconApp.Answer(f => FalconApp.Click(f, "OK"));
            Button(menu, "Add Walls").Perform();
            Assert.Contains(menu + " mode", Current.Details.Instructions);
            Sensor.Measure(0, 60, -40);
            Sensor.Measure(0, 60, 56);
            Sensor.Measure(-60, 60, 0);
            Sensor.Measure(60, 60, 20);
            Assert.IsAssignableFrom<IAddWallsUserOperation>(Current);
            return FalconApp.Resolve<IManageCurrentPage>().GetAdditionalJobDetails<ORDDetails>(ORDDetails.DETAILS_KEY);
        }

        /// <summary>Continue Walls, enabled once the room exists, goes back to adding walls to the picked wall's group.</summary>
        protected static void ContinueWalls(string menu, ORDWall wall)
        {
            var button = Button(menu, "Continue Walls");
            Assert.True(button.ConditionallyEnable());
            button.Perform();
            Assert.IsAssignableFrom<IContinueWallsUserOperation>(Current);
            var floor = wall.FloorLine;   // a quarter along, off the wall's number in the middle
            FalconApp.Pick(new CADPoint((3 * floor.Point1.X + floor.Point2.X) / 4, (3 * floor.Point1.Y + floor.Point2.Y) / 4, floor.Point1.Z));
            Assert.Equal("0", Current.Arguments);
        }

        /// <summary>
        /// Export Full Job writes the page's design file. Only a licence lists that file (the gate
        /// stays), so the test adds the entry a licensed user's list shows, then presses OK.
        /// </summary>
        protected static string ExportFullJob(FileType type)
        {
            var page = FalconApp.Resolve<IProvideJobData>().GetJobData().CurrentPage;
            var op = FalconApp.FullScreen(() => FalconApp.Activity("Export Full Job", "ExportActivity").Perform()).Single();
            var view = (IExportFullJobView)op.GetView();
            var name = "room-" + Guid.NewGuid().ToString("N");
            FalconApp.Find<TextBox>((Control)view, "JobNameET").Text = name;
            Assert.DoesNotContain(view.Files, x => x.FileType == type);
            view.Files = view.Files.Concat(new[] { page.CreateViewFile(type) }).ToList();
            FalconApp.Finish();
            return File.ReadAllText(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "TemplatePro", name, page.Name + "." + type.FileTypeExtension()));
        }

        /// <summary>The first wall height an exported design file gives.</summary>
        protected static double Height(string xml) => double.Parse(Regex.Match(xml, "<Height>(.*?)</Height>").Groups[1].Value, CultureInfo.InvariantCulture);

        public void Dispose() => Sensor.Dispose();
    }

    public class A2020MenuTests : ModeMenuJobs
    {
        [Fact]
        public void AddWallsEntersTheModeAddsAWallAndTheWriterExportsIt()
        {
            Assert.False(Button("2020", "Continue Walls").ConditionallyEnable());
            var wall = AddOneWall("2020").WallGroups.Single().Walls.Single();
            Assert.Equal(120, wall.FloorLine.Length(), 3);

            var xml = ExportFullJob(FileType.a2020);
            Assert.Contains("<Wall>", xml);
            Assert.Equal(96, Height(xml), 3);
        }

        [Fact]
        public void ContinueWallsResumesThePickedWallsGroup() => ContinueWalls("2020", AddOneWall("2020").WallGroups[0].Walls[0]);
    }

    public class MicrovellumMenuTests : ModeMenuJobs
    {
        [Fact]
        public void AddWallsEntersTheModeAddsAWallAndTheWriterExportsIt()
        {
            Assert.Single(AddOneWall("Microvellum").WallGroups.Single().Walls);

            Assert.Equal(96, Height(ExportFullJob(FileType.Microvellum)), 3);
        }

        [Fact]
        public void ContinueWallsResumesThePickedWallsGroup() => ContinueWalls("Microvellum", AddOneWall("Microvellum").WallGroups[0].Walls[0]);
    }

    public class PoolMenuTests : ModeMenuJobs
    {
        [Fact]
        public void PoolPointPlacesAPointAPoleLengthAlongTheMeasuredLine()
        {
            Button("Pool", "Pool Point").Perform();
            Sensor.Measure(0, 50, 0);
            Sensor.Measure(100, 50, 0);
            FalconApp.Press("3' Pole");

            var points = FalconApp.Resolve<IManageCurrentPage>().GetEntities().OfType<CADMeasuredPoint>();
            Assert.Contains(points, p => Math.Abs(p.X - 36) < 1e-3 && Math.Abs(p.Y - 50) < 1e-3);
        }

        [Fact]
        public void LinerPlaneProjectsLaterMeasurementsOntoThePlane()
        {
            var page = FalconApp.Resolve<IManageCurrentPage>();
            page.AddPlane(new[] { new CADPoint(0, 0, -60), new CADPoint(10, 0, -60), new CADPoint(0, 10, -60) }.ToList(), "Liner");
            Button("Pool", "Mirror to pool liner plane").Perform();
            FalconApp.Choose("Plane", "Liner");
            FalconApp.Press("Set");

            Sensor.Measure(5, 5, 0);
            Sensor.Measure(15, 5, 0);   // a new job captures lines
            Assert.Contains(page.GetEntities().OfType<CADLine>(), l => Math.Abs(l.Point1.Z + 60) < 1e-3 && Math.Abs(l.Point2.Z + 60) < 1e-3 && Math.Abs(l.Point2.X - 15) < 1e-3);
            Button("Pool", "Mirror to pool liner plane").Perform();
            FalconApp.Press("Clear");
        }
    }
}
