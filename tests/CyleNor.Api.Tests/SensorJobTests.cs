using System;
using System.Threading;
using CyleNor.Api.AsyncSubsystem;
using CyleNor.Api.CommandInterface;
using CyleNor.Api.Configuration;
using CyleNor.Api.EventInterface;
using CyleNor.Api.GeoMath;
using CyleNor.Api.HardwareInterface;
using SensorSim;
using Xunit;

namespace CyleNor.Api.Tests
{
    public class SensorJobTests : SensorFixture
    {
        [Fact]
        public void ConnectInitializesAndDisconnectCloses()
        {
            Connect();
            Assert.Equal(SensorState.Ready, Sensor.SensorData.State);
            Assert.Equal(4711, Sensor.SensorData.SerialNumber);
            Assert.Equal(6, Sensor.SensorData.WlanChannelNumber);
            Assert.Equal("0", Sim.GetValue(41));   // the init switched motor polling off
            Assert.True(Sim.EventChannelConnected);

            Wait(Sensor.Disconnect());
            Assert.Equal(SensorState.Disconnected, Sensor.SensorData.State);
        }

        [Fact]
        public void PinIsCheckedBeforeInit()
        {
            Sim.Pin = 1234;
            Sim.SecurityState = SensorSimulator.StateNeedPin;
            Wait(Sensor.Connect(SensorIp));
            Assert.Equal(SensorState.PinRequired, Sensor.SensorData.State);

            Wait(Sensor.EnterPin(1111));
            Assert.Equal(SensorState.PinRequired, Sensor.SensorData.State);

            Wait(Sensor.EnterPin(1234));
            Assert.Equal(SensorState.Ready, Sensor.SensorData.State);
            Assert.Contains("pin c 1234", Sim.Received);
        }

        [Fact]
        public void PukUnblocksTheSensor()
        {
            Sim.SecurityState = SensorSimulator.StateNeedPuk;
            Wait(Sensor.Connect(SensorIp));
            Assert.Equal(SensorState.PukRequired, Sensor.SensorData.State);

            Wait(Sensor.EnterPuk(Sim.Puk));
            Assert.Equal(SensorState.Ready, Sensor.SensorData.State);
        }

        [Fact]
        public void MeasurePolarGivesDirectionAndDistance()
        {
            Connect();
            Sim.TiltCross = 0;
            Sim.TiltLength = 0;
            Sim.NiHz = Math.PI / 2;     // towards the +y wall, 4 m away
            Sim.NiV = Math.PI / 2;

            var point = (SensorPoint)Wait(Sensor.MeasurePolar()).Result;
            Assert.Equal(Math.PI / 2, point.Hz, 5);
            Assert.Equal(4.0, point.Dist, 5);
        }

        [Fact]
        public void MeasureAngleGivesCorrectedAndRawAngles()
        {
            Connect();
            Sim.NiHz = 0.3;
            Sim.TiltCross = -0.001;

            var direction = (SensorDirection)Wait(Sensor.MeasureAngle()).Result;
            Assert.Equal(0.301, direction.Hz, 6);
            Assert.Equal(0.3, direction.NiHz, 6);
            Assert.Equal(0.301, Sensor.SensorData.AxisData(PositioningAxis.Horizontal).Angle, 6);
        }

        [Fact]
        public void MeasureInclineGivesTilt()
        {
            Connect();
            Sim.TiltLength = 0.004;
            Sim.TiltCross = 0.003;

            var incline = (SensorIncline)Wait(Sensor.MeasureIncline()).Result;
            Assert.Equal(0.004, incline.ILen, 6);
            Assert.Equal(0.003, incline.ICross, 6);
        }

        [Fact]
        public void PositionAbsoluteAndRelativeMoveTheMotors()
        {
            Connect();
            Wait(Sensor.SetLevelMode(LevelMode.Disabled));

            var direction = (SensorDirection)Wait(Sensor.PositionAbsolute(1.0, 1.2)).Result;
            Assert.Equal(1.0, direction.Hz, 5);
            Assert.Equal(1.2, direction.V, 5);
            Assert.Equal(SensorState.Ready, Sensor.SensorData.State);

            direction = (SensorDirection)Wait(Sensor.PositionRelative(PositioningAxis.Horizontal, 0.5)).Result;
            Assert.Equal(1.5, direction.Hz, 5);
            Assert.Equal(1.5, Sim.NiHz, 5);
        }

        [Fact]
        public void ContinuousMoveRunsUntilStopped()
        {
            Connect();
            var status = (System.Collections.Generic.Dictionary<EDataIdentifier, int>)Wait(Sensor.GetMotorStatus(PositioningAxis.Horizontal)).Result;
            Assert.Equal(0, status[EDataIdentifier.HzMotStat]);

            Wait(Sensor.SetPositioningVelocity(PositioningAxis.Horizontal, 100));
            Wait(Sensor.SetPositioningDirection(PositioningAxis.Horizontal, PositioningDirection.Positive));
            double before = Sim.NiHz;
            Wait(Sensor.StartPositioning(PositioningAxis.Horizontal));
            Assert.Equal(SensorState.Moving, Sensor.SensorData.State);
            Thread.Sleep(300);

            var direction = (SensorDirection)Wait(Sensor.StopPositioning(PositioningAxis.Horizontal)).Result;
            Assert.True(direction.NiHz - before > 0.2, "the axis turned while it ran");
            Assert.Equal(SensorState.Ready, Sensor.SensorData.State);
        }

        [Fact]
        public void SnapshotGivesJpegWithCrosshairAndDirection()
        {
            Connect();
            var image = (SnapshotImage)Wait(Sensor.Snapshot(ImageResolution.Low)).Result;

            Assert.Equal(0xFF, image.Data[0]);
            Assert.Equal(0xD8, image.Data[1]);
            Assert.Equal(160, image.Crosshair.X);
            Assert.Equal(120, image.Crosshair.Y);
            Assert.NotNull(image.Direction);
        }

        [Fact]
        public void LiveImageDeliversWholeJpegFrames()
        {
            Connect();
            var changed = new ManualResetEvent(false);
            Sensor.LiveImage.LiveImageChanged += (s, d) => changed.Set();

            Wait(Sensor.EnableLiveImage());
            Assert.Equal('R', Sim.ImageMode);
            Assert.True(changed.WaitOne(5000));

            SensorDirection direction; Point crosshair; VerticalAxisFace face; byte[] buffer; int size;
            Sensor.LiveImage.Get(out direction, out crosshair, out face, out buffer, out size);
            Assert.Equal(80, crosshair.X);
            // the frame ends with the JPEG end marker, nothing after it
            Assert.Equal(0xFF, buffer[size - 2]);
            Assert.Equal(0xD9, buffer[size - 1]);

            Wait(Sensor.DisableLiveImage());
            Assert.Equal('S', Sim.ImageMode);
        }

        [Fact]
        public void LaserModeIsSetOnTheSensor()
        {
            Connect();
            Wait(Sensor.SetLaserMode(LaserMode.Continuous));
            Assert.Equal('C', Sim.LaserMode);
            Assert.Equal(LaserMode.Continuous, Sensor.SensorData.LaserMode);
        }

        [Fact]
        public void LevelModeWaitsForThePlaneState()
        {
            Connect();
            Response r = Wait(Sensor.SetLevelMode(LevelMode.Disabled));
            Assert.Equal('D', Sim.LevelMode);
            Assert.Equal(LevelMode.Disabled, Sensor.SensorData.LevelMode);
            Assert.Equal(InclinationPlaneState.Disabled, Sensor.SensorData.InclinationPlaneState);
            Assert.IsType<SensorDirection>(r.Result);   // the reference plane is measured after it
        }

        [Fact]
        public void BatteryStateIsRead()
        {
            Connect();
            Sim.BatteryVoltage = 6.9;
            Sim.BatteryLevel = 35;

            var battery = (SensorBatteryState)Wait(Sensor.GetBatteryState()).Result;
            Assert.Equal(6.9, battery.Voltage, 6);
            Assert.Equal(35, battery.ChargingLevel);
            Assert.Equal(35, Sensor.SensorData.BatteryState.ChargingLevel);
        }

        [Fact]
        public void TemperaturesAreRead()
        {
            Connect();
            Sim.EdmTemperature = 31.5;

            var t = (SensorTemperatures)Wait(Sensor.GetTemperatures()).Result;
            Assert.Equal(31.5, t.EdmSensor, 6);
            Assert.Equal(Sim.HzTemperature, t.HzSensor, 6);
        }

        [Fact]
        public void EventsReachTheClient()
        {
            Connect();
            var key = new ManualResetEvent(false);
            var message = new ManualResetEvent(false);
            var battery = new ManualResetEvent(false);
            SensorEventRemoteControlKeyPressed pressed = null;
            Sensor.RemoteControlKeyPressed += (s, e) => { pressed = (SensorEventRemoteControlKeyPressed)e; key.Set(); return true; };
            Sensor.SystemMessageReceived += (s, e) => { message.Set(); return true; };
            Sensor.BatteryStateChanged += (s, e) => { battery.Set(); return true; };
            Sim.BatteryLevel = 12;

            Sim.SendEvent("EvKey: 3d");
            Sim.SendEvent("EvMsg: sW 0");
            Sim.SendEvent("EvBat: low");

            Assert.True(key.WaitOne(5000));
            Assert.Equal(3, pressed.Key.Code);
            Assert.Equal(ERemoteControlKeyAction.Down, pressed.Action);
            Assert.True(message.WaitOne(5000));
            Assert.True(Sensor.SensorData.IsSet(ESystemWarning.TemperatureOutOfRange));
            Assert.True(battery.WaitOne(5000));
            Assert.Equal(12, Sensor.SensorData.BatteryState.ChargingLevel);
        }
    }
}
