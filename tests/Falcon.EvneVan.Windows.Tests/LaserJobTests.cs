using System;
using System.Linq;
using System.Windows.Forms;
using Falcon.Core.Entities;
using Falcon.Core.Entities.Enums;
using Falcon.Core.Interfaces;
using Falcon.Core.Interfaces.View;
using SensorSim;
using Xunit;

namespace Falcon.EvneVan.Windows.Tests
{
    /// <summary>
    /// Laser menu jobs through the direct-connect sensor, answered by the simulated sensor on
    /// 127.0.0.2 (the App.config's DistoSensorAddress). The main window is open, as in the program.
    /// </summary>
    public class LaserJobTests : IDisposable
    {
        private readonly SensorSimulator _sim = new SensorSimulator("127.0.0.2");
        private readonly Form _main;

        public LaserJobTests()
        {
            _sim.Start();
            _main = (Form)FalconApp.Engine.ResolveView<IMainView>().View;
            var settings = FalconApp.Resolve<IUserSettingManager>().Settings;   // the start-up "Report Issue" note already seen
            settings.CurrentInstallDialogRuns = settings.MaxInstallDialogRuns;
            settings.CurrentUpdateDialogRuns = settings.MaxUpdateDialogRuns;
            _main.Show();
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

        [Fact]
        public void ConnectTurnOnOffAndMeasureAddAMeasuredPointFromTheSensor()
        {
            Connect();

            FalconApp.Perform("Turn Laser On");
            Assert.Equal('C', _sim.LaserMode);
            FalconApp.Perform("Take Measurement");
            var point = FalconApp.Resolve<IManageCurrentPage>().GetEntities().OfType<CADMeasuredPoint>().Single();
            Assert.True(point.Z != 0 || point.X != 0 || point.Y != 0);
            FalconApp.Perform("Turn Laser Off");
            Assert.Equal('O', _sim.LaserMode);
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

        public void Dispose()
        {
            FalconApp.Resolve<IProvideDevice>().GetDevice()?.Dispose();
            _main.Dispose();
            _sim.Dispose();
        }
    }
}
