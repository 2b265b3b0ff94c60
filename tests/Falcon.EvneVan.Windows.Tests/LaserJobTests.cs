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
using SensorSim;
using Xunit;

namespace Falcon.EvneVan.Windows.Tests
{
    /// <summary>
    /// Laser menu jobs through the direct-connect sensor, answered by the simulated sensor on
    /// 127.0.0.2 (the App.config's DistoSensorAddress), in the main window.
    /// </summary>
    public class LaserJobTests : IDisposable
    {
        private readonly SensorSimulator _sim = new SensorSimulator("127.0.0.2");

        public LaserJobTests()
        {
            _sim.Start();
        }

        private static void Connect()
        {
            FalconApp.Perform("New Job");
            FalconApp.Resolve<IUserSettingManager>().Settings.LaserConnection = LaserConnectionType.LeicaS910Direct;
            var shown = FalconApp.FullScreen(() => FalconApp.Perform("Connect to Laser"));
            var view = (Control)shown.Single().GetView();
            FalconApp.Answer(f => FalconApp.Click(f, "OK"));
            FalconApp.Find<Button>(view, "USBConnectPB").PerformClick();
        }

        /// <summary>
        /// The sensor, aimed 30° round and 80° down from straight up, hits the room's +X wall
        /// (RoomMax[0] metres away along X in its own frame); the program turns those angles and that
        /// distance into inches, the horizontal angle running clockwise from the Y axis.
        /// </summary>
        [Fact]
        public void ConnectTurnOnOffAndMeasureAddThePointTheSensorsAnglesGive()
        {
            Connect();
            Assert.Equal("Disto S910", FalconApp.Find<StatusStrip>(FalconApp.Main, "MainStatus").Items["LaserST"].Text);

            FalconApp.Perform("Turn Laser On");
            Assert.Equal('C', _sim.LaserMode);
            MeasureAt(30, 80);
            double hz = 30 * Math.PI / 180, v = 80 * Math.PI / 180;
            var inches = _sim.RoomMax[0] / (Math.Sin(v) * Math.Cos(hz)) / 0.0254;
            var point = FalconApp.Resolve<IManageCurrentPage>().GetEntities().OfType<CADMeasuredPoint>().Single();
            Assert.Equal(inches * Math.Sin(v) * Math.Sin(hz), point.X, 3);   // the sensor answers in 7 significant digits
            Assert.Equal(inches * Math.Sin(v) * Math.Cos(hz), point.Y, 3);
            Assert.Equal(inches * Math.Cos(v), point.Z, 3);
            Assert.True(FalconApp.Resolve<IProvideHistory>().CanUndo());   // a history point taken before the measurement
            FalconApp.Perform("Turn Laser Off");
            Assert.Equal('O', _sim.LaserMode);
        }

        [Fact]
        public void SwitchingTheSensorOffShowsTheLaserDisconnected()
        {
            Connect();
            _sim.Stop();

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
            Assert.Equal('C', _sim.LaserMode);
        }

        [Fact]
        public void ReLevelAndCancelLevelSetTheSensorsLevelMode()
        {
            Connect();

            FalconApp.Perform("Re-Level Direct Connect Disto 3D");
            Assert.Equal('I', _sim.LevelMode);
            FalconApp.Perform("Cancel Level Direct Connect Disto 3D");
            Assert.Equal('D', _sim.LevelMode);
        }

        [Fact]
        public void LaserControlOpensTheCameraControlForAPhotoDevice()
        {
            Connect();

            FalconApp.Perform("Laser Control");

            var form = Application.OpenForms.Cast<Form>().Single(x => x.Name == "LaserCameraForm");
            form.Close();
        }

        /// <summary>Turns the sensor to the given angles (degrees) and takes a measurement from the menu
        /// (a second apart: Take Measurement drops presses within a second of the last).</summary>
        private static void MeasureAt(double hz, double v)
        {
            Aim(hz, v);
            System.Threading.Thread.Sleep(1050);
            FalconApp.Perform("Take Measurement");
        }

        private static void Aim(double hz, double v) =>
            ((IPhotoEnabledDevice)FalconApp.Resolve<IProvideDevice>().GetDevice()).SetDeviceAngles(DeviceAxis.Both, new DeviceAngles { HorizontalAngle = hz, VerticalAngle = v });

        private static IManageCurrentPage Page => FalconApp.Resolve<IManageCurrentPage>();

        [Fact]
        public void StartNewDropsThePendingPointSoTheNextMeasurementStartsANewLine()
        {
            Connect();
            MeasureAt(0, 90);
            FalconApp.Perform("Start New");
            MeasureAt(40, 90);
            Assert.Empty(Page.GetEntities().OfType<CADLine>());
            MeasureAt(80, 90);
            Assert.Single(Page.GetEntities().OfType<CADLine>());
        }

        [Fact]
        public void RulerPointCapturesThePointTheRulerAmountAlongTheTwoMeasurements()
        {
            Connect();
            FalconApp.Perform("Ruler Point");
            FalconApp.SideBar<TextBox>("Amount").Text = "10";
            var amount = LinearMeasurementValue.CreateStandard(10).GetCommonValue(FalconApp.Resolve<IDistanceConverter>());
            MeasureAt(0, 90);
            var first = (CADPoint)Page.GetTemporaryEntities().Single();
            MeasureAt(30, 90);

            var point = Page.GetEntities().OfType<CADMeasuredPoint>().Single();
            Assert.Equal(amount, Math.Sqrt(Math.Pow(point.X - first.X, 2) + Math.Pow(point.Y - first.Y, 2) + Math.Pow(point.Z - first.Z, 2)), 3);
        }

        [Fact]
        public void RepositionTakesSixMeasurementsAsSourceAndDestinationPlanes()
        {
            Connect();
            FalconApp.Perform("Reposition Laser");
            foreach (var hz in new[] { 0, 30, 60, 100, 130, 160 })
                MeasureAt(hz, 80 + hz / 10);
            Assert.Empty(Page.GetEntities().OfType<CADMeasuredPoint>());
            Assert.Single(Page.GetRepositions());
        }

        [Fact]
        public void ScanMarksThreeCornersThenMeasuresTheGrid()
        {
            Connect();
            FalconApp.Perform("Scan");
            FalconApp.SideBar<TextBox>("HorizontalMeasurements").Text = "2";
            FalconApp.SideBar<TextBox>("VerticalMeasurements").Text = "2";
            // The simulated sensor answers at once; a real one takes about a second per reading, which the
            // scan's pace relies on (Take Measurement drops requests within a second of the last).
            SlowSensor.Instance.On = true;
            foreach (var corner in new[] { new[] { 0.0, 60 }, new[] { 40.0, 60 }, new[] { 0.0, 100 } })
            {
                Aim(corner[0], corner[1]);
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

        private class SlowSensor : Falcon.Core.Engine.Handles<Falcon.Core.Events.BestFitDrawing>
        {
            public static readonly SlowSensor Instance = new SlowSensor();
            public bool On;
            private SlowSensor() => Falcon.Core.Engine.DomainEvents.RegisterPresenter(this);
            public void Handle(Falcon.Core.Events.BestFitDrawing args) { if (On) System.Threading.Thread.Sleep(1050); }
        }

        public void Dispose()
        {
            SlowSensor.Instance.On = false;
            Falcon.Core.Engine.DomainEvents.Raise(Falcon.Core.Events.StartUserOperation.CreateEmpty());
            FalconApp.Resolve<IProvideDevice>().GetDevice()?.Dispose();
            _sim.Dispose();
        }
    }
}
