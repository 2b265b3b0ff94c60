using System;
using System.Linq;
using Falcon.Core.Entities.CAD;
using Falcon.Core.Geometry.EyeshotConversion;
using Falcon.Core.Interfaces;
using Falcon.Core.ORD;
using Falcon.Core.Providers;
using Xunit;

namespace Falcon.EvneVan.Windows.Tests
{
    /// <summary>ORD menu jobs in the main window, measured with the simulated sensor.</summary>
    public class OrdJobTests : IDisposable
    {
        private readonly Sensor _sensor = new Sensor();

        [Fact]
        public void EnterOrdModeTakesFloorAndCeilingThenFinishWallsClosesTheRoom()
        {
            Sensor.Connect();
            FalconApp.Perform("Enter ORD Mode");
            _sensor.Measure(0, 60, -40);
            _sensor.Measure(0, 60, 56);

            var page = FalconApp.Resolve<IManageCurrentPage>();
            var details = page.GetAdditionalJobDetails<ORDDetails>(ORDDetails.DETAILS_KEY);
            Assert.Equal(56, details.CeilingPoint.Z, 3);
            var current = (ManageCurrentUserOperation)FalconApp.Resolve<IManageCurrentUserOperation>();
            Assert.IsAssignableFrom<IAddWallsUserOperation>(current.CurrentOperation);

            // three walls, two points each: y = 0, x = 110, and y = x + 10, which meets the first at x = -10
            foreach (var p in new[] { new[] { 0.0, 0 }, new[] { 100.0, 0 }, new[] { 110.0, 10 }, new[] { 110.0, 100 }, new[] { 90.0, 100 }, new[] { 10.0, 20 } })
                _sensor.Measure(p[0], p[1], 40);
            FalconApp.Press("Finish Walls");

            var walls = details.WallGroups.Single().Walls;
            Assert.Equal(3, walls.Count);
            var corner = new CADPoint(-10, 0, -40);
            Assert.All(new[] { walls[0], walls[2] }, w => Assert.Contains(new[] { w.FloorLine.Point1, w.FloorLine.Point2 }, p => p.DistanceFrom(corner) < 1e-3));
            Assert.False(current.CurrentOperation is IAddWallsUserOperation);   // the room is done
        }

        public void Dispose() => _sensor.Dispose();
    }
}
