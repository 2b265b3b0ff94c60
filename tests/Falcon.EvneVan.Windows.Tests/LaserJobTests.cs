using System;
using System.Linq;
using System.Windows.Forms;
using Falcon.Core.Device.Disto3DDirect;
using Falcon.Core.Attributes;
using Falcon.Core.Entities;
using Falcon.Core.Entities.CAD;
using Falcon.Core.Providers;
using Falcon.Core.UserOperations;
using Falcon.Core.Entities.Enums;
using Falcon.Core.Interfaces;
using Falcon.Core.Interfaces.View;
using Xunit;

namespace Falcon.EvneVan.Windows.Tests
{
    /// <summary>
    /// Laser menu jobs through the direct-connect sensor, answered by the simulated sensor on
    /// 127.0.0.2 (the App.config's DistoSensorAddress), in the main window.
    /// </summary>
    public class LaserJobTests : IDisposable
    {
        private readonly Sensor _sensor = new Sensor();

        /// <summary>
        /// The sensor, aimed 30° round and 80° down from straight up, hits the room's +X wall
        /// (RoomMax[0] metres away along X in its own frame); the program turns those angles and that
        /// distance into inches, the horizontal angle running clockwise from the Y axis.
        /// </summary>
        [Fact]
        public void ConnectTurnOnOffAndMeasureAddThePointTheSensorsAnglesGive()
        {
            Sensor.Connect();
            Assert.Equal("Disto S910", FalconApp.Find<StatusStrip>(FalconApp.Main, "MainStatus").Items["LaserST"].Text);

            FalconApp.Perform("Turn Laser On");
            Assert.Equal('C', _sensor.Sim.LaserMode);
            Sensor.MeasureAt(30, 80);
            double hz = 30 * Math.PI / 180, v = 80 * Math.PI / 180;
            var inches = _sensor.Sim.RoomMax[0] / (Math.Sin(v) * Math.Cos(hz)) / 0.0254;
            var point = FalconApp.Resolve<IManageCurrentPage>().GetEntities().OfType<CADMeasuredPoint>().Single();
            Assert.Equal(inches * Math.Sin(v) * Math.Sin(hz), point.X, 3);   // the sensor answers in 7 significant digits
            Assert.Equal(inches * Math.Sin(v) * Math.Cos(hz), point.Y, 3);
            Assert.Equal(inches * Math.Cos(v), point.Z, 3);
            Assert.True(FalconApp.Resolve<IProvideHistory>().CanUndo());   // a history point taken before the measurement
            FalconApp.Perform("Turn Laser Off");
            Assert.Equal('O', _sensor.Sim.LaserMode);
        }

        [Fact]
        public void SwitchingTheSensorOffShowsTheLaserDisconnected()
        {
            Sensor.Connect();
            _sensor.Sim.Stop();

            var laser = FalconApp.Find<StatusStrip>(FalconApp.Main, "MainStatus").Items["LaserST"];
            var until = DateTime.Now.AddSeconds(20);
            while (laser.Text != "Laser Disconnected" && DateTime.Now < until)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(50);
            }
            Assert.Equal("Laser Disconnected", laser.Text);
        }

        [Fact]
        public void DirectConnect3DDistoConnectsOverUsbWithTheChosenTilt()
        {
            FalconApp.Perform("New Job");
            FalconApp.Resolve<IUserSettingManager>().Settings.LaserConnection = LaserConnectionType.LeicaDisto3DDirect;
            var view = (Control)FalconApp.FullScreen(() => FalconApp.Perform("Connect to Laser")).Single().GetView();
            FalconApp.Find<RadioButton>(view, "TiltRuggedRB").Checked = true;
            FalconApp.Find<Button>(view, "USBConnectPB").PerformClick();

            Assert.IsType<Disto3DDirectDevice>(FalconApp.Resolve<IProvideDevice>().GetDevice());
            Assert.Equal(DistoTiltSensitivity.Rugged, FalconApp.Resolve<IUserSettingManager>().Settings.GetCustomSettingValue("Disto3D-TiltSensitivity"));
            FalconApp.Perform("Turn Laser On");
            Assert.Equal('C', _sensor.Sim.LaserMode);
        }

        [Fact]
        public void ReLevelAndCancelLevelSetTheSensorsLevelMode()
        {
            Sensor.Connect();

            FalconApp.Perform("Re-Level Direct Connect Disto 3D");
            Assert.Equal('I', _sensor.Sim.LevelMode);
            FalconApp.Perform("Cancel Level Direct Connect Disto 3D");
            Assert.Equal('D', _sensor.Sim.LevelMode);
        }

        [Fact]
        public void LaserControlOpensTheCameraControlForAPhotoDevice()
        {
            Sensor.Connect();

            FalconApp.Perform("Laser Control");

            var form = Application.OpenForms.Cast<Form>().Single(x => x.Name == "LaserCameraForm");
            form.Close();
        }

        private static IManageCurrentPage Page => FalconApp.Resolve<IManageCurrentPage>();

        [Fact]
        public void StartNewDropsThePendingPointSoTheNextMeasurementStartsANewLine()
        {
            Sensor.Connect();
            Sensor.MeasureAt(0, 90);
            FalconApp.Perform("Start New");
            Sensor.MeasureAt(40, 90);
            Assert.Empty(Page.GetEntities().OfType<CADLine>());
            Sensor.MeasureAt(80, 90);
            Assert.Single(Page.GetEntities().OfType<CADLine>());
        }

        [Fact]
        public void RulerPointCapturesThePointTheRulerAmountAlongTheTwoMeasurements()
        {
            Sensor.Connect();
            FalconApp.Perform("Ruler Point");
            FalconApp.SideBar<TextBox>("Amount").Text = "10";
            var amount = LinearMeasurementValue.CreateStandard(10).GetCommonValue(FalconApp.Resolve<IDistanceConverter>());
            Sensor.MeasureAt(0, 90);
            var first = (CADPoint)Page.GetTemporaryEntities().Single();
            Sensor.MeasureAt(30, 90);

            var point = Page.GetEntities().OfType<CADMeasuredPoint>().Single();
            Assert.Equal(amount, Math.Sqrt(Math.Pow(point.X - first.X, 2) + Math.Pow(point.Y - first.Y, 2) + Math.Pow(point.Z - first.Z, 2)), 3);
        }

        [Fact]
        public void RepositionTakesSixMeasurementsAsSourceAndDestinationPlanes()
        {
            Sensor.Connect();
            FalconApp.Perform("Reposition Laser");
            foreach (var hz in new[] { 0, 30, 60, 100, 130, 160 })
                Sensor.MeasureAt(hz, 80 + hz / 10);
            Assert.Empty(Page.GetEntities().OfType<CADMeasuredPoint>());
            Assert.Single(Page.GetRepositions());
        }

        [Fact]
        public void ScanMarksThreeCornersThenMeasuresTheGrid()
        {
            Sensor.Connect();
            FalconApp.Perform("Scan");
            FalconApp.SideBar<TextBox>("HorizontalMeasurements").Text = "2";
            FalconApp.SideBar<TextBox>("VerticalMeasurements").Text = "2";
            // A real sensor takes about a second per reading, which the scan's pace relies on (Take
            // Measurement drops requests within a second of the last).
            _sensor.Sim.MeasureTime = 1050;
            foreach (var corner in new[] { new[] { 0.0, 60 }, new[] { 40.0, 60 }, new[] { 0.0, 100 } })
            {
                Sensor.Aim(corner[0], corner[1]);
                System.Threading.Thread.Sleep(1050);   // presses within a second of the last are ignored
                FalconApp.Press("Mark Point");
            }
            var until = DateTime.Now.AddSeconds(20);
            while (Page.GetEntities().OfType<CADMeasuredPoint>().Count() < 4 && DateTime.Now < until)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(50);
            }
            Assert.Equal(4, Page.GetEntities().OfType<CADMeasuredPoint>().Count());
        }

        public void Dispose()
        {
            _sensor.Dispose();
        }
    }
}
