using System.Linq;
using System.Windows.Forms;
using Falcon.Core.Engine;
using Falcon.Core.Entities.CAD;
using Falcon.Core.Events;
using Falcon.Core.Interfaces;
using Falcon.Core.Interfaces.View;
using Falcon.Core.Geometry.EyeshotConversion;
using Falcon.Core.ORD;
using Falcon.Core.Providers;
using Xunit;

namespace Falcon.EvneVan.Windows.Tests
{
    /// <summary>ORD menu jobs in the main window.</summary>
    public class OrdJobTests
    {
        private static void Measure(double x, double y, double z) => DomainEvents.Raise(new MeasurementRecieved(new CADPoint(x, y, z)));

        [Fact]
        public void EnterOrdModeTakesFloorAndCeilingThenFinishWallsClosesTheRoom()
        {
            FalconApp.Perform("New Job");
            FalconApp.Perform("Enter ORD Mode");
            Measure(0, 0, 0);
            Measure(0, 0, 96);

            var page = FalconApp.Resolve<IManageCurrentPage>();
            var details = page.GetAdditionalJobDetails<ORDDetails>(ORDDetails.DETAILS_KEY);
            Assert.Equal(96, details.CeilingPoint.Z);
            var current = (ManageCurrentUserOperation)FalconApp.Resolve<IManageCurrentUserOperation>();
            Assert.IsAssignableFrom<IAddWallsUserOperation>(current.CurrentOperation);

            // three walls, two points each: y = 0, x = 110, and y = x + 10, which meets the first at x = -10
            foreach (var p in new[] { new[] { 0.0, 0 }, new[] { 100.0, 0 }, new[] { 110.0, 10 }, new[] { 110.0, 100 }, new[] { 90.0, 100 }, new[] { 10.0, 20 } })
                Measure(p[0], p[1], 40);
            FalconApp.Press("Finish Walls");

            var walls = details.WallGroups.Single().Walls;
            Assert.Equal(3, walls.Count);
            var corner = new CADPoint(-10, 0, 0);
            Assert.All(new[] { walls[0], walls[2] }, w => Assert.Contains(new[] { w.FloorLine.Point1, w.FloorLine.Point2 }, p => p.DistanceFrom(corner) < 1e-6));
            Assert.False(current.CurrentOperation is IAddWallsUserOperation);   // the room is done
        }
    }
}
