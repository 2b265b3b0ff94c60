using System;
using System.Linq;
using System.Windows.Forms;
using Falcon.Core.Device.Disto3DDirect;
using Falcon.Core.Entities.Enums;
using Falcon.Core.Interfaces;
using SensorSim;

namespace Falcon.EvneVan.Windows.Tests
{
    /// <summary>
    /// The simulated direct-connect sensor on 127.0.0.2 (the App.config's DistoSensorAddress), connected
    /// from the Laser menu and measured with its Take Measurement, as a user measures.
    /// </summary>
    internal sealed class Sensor : IDisposable
    {
        public readonly SensorSimulator Sim = new SensorSimulator("127.0.0.2");

        public Sensor()
        {
            Sim.Start();
        }

        /// <summary>A new job, then Connect to Laser with the S910 chosen, its note answered, USB pressed.</summary>
        public static void Connect()
        {
            FalconApp.Perform("New Job");
            FalconApp.Resolve<IUserSettingManager>().Settings.LaserConnection = LaserConnectionType.LeicaS910Direct;
            var shown = FalconApp.FullScreen(() => FalconApp.Perform("Connect to Laser"));
            var view = (Control)shown.Single().GetView();
            FalconApp.Answer(f => FalconApp.Click(f, "OK"));
            FalconApp.Find<Button>(view, "USBConnectPB").PerformClick();
        }

        /// <summary>Turns the sensor to the given angles (degrees) by its positioning commands.</summary>
        public static void Aim(double hz, double v) =>
            ((IPhotoEnabledDevice)FalconApp.Resolve<IProvideDevice>().GetDevice()).SetDeviceAngles(DeviceAxis.Both, new DeviceAngles { HorizontalAngle = hz, VerticalAngle = v });

        /// <summary>Turns the sensor to the given angles (degrees) and takes a measurement from the menu
        /// (a second apart: Take Measurement drops presses within a second of the last).</summary>
        public static void MeasureAt(double hz, double v)
        {
            Aim(hz, v);
            System.Threading.Thread.Sleep(1050);
            FalconApp.Perform("Take Measurement");
        }

        /// <summary>Measures the point (inches from the sensor, the program's axes): the sensor turned
        /// towards it, with a surface there.</summary>
        public void Measure(double x, double y, double z)
        {
            var inches = Math.Sqrt(x * x + y * y + z * z);
            Sim.Range = inches * 0.0254;
            MeasureAt(Math.Atan2(x, y) * 180 / Math.PI, Math.Acos(z / inches) * 180 / Math.PI);
        }

        public void Dispose()
        {
            FalconApp.Resolve<IProvideDevice>().GetDevice()?.Dispose();
            Sim.Dispose();
        }
    }
}
