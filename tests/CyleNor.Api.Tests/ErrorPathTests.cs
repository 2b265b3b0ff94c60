using System;
using CyleNor.Api.AsyncSubsystem;
using CyleNor.Api.CommandInterface;
using CyleNor.Api.Configuration;
using CyleNor.Api.GeoMath;
using CyleNor.Api.HardwareInterface;
using Xunit;

namespace CyleNor.Api.Tests
{
    public class ErrorPathTests : SensorFixture
    {
        [Fact]
        public void CommandBeforeConnectIsInvalidState()
        {
            Assert.Throws<ExceptionInvalidState>(() => Wait(Sensor.MeasureAngle()));
            Assert.Equal(SensorState.Disconnected, Sensor.SensorData.State);
        }

        [Fact]
        public void MalformedReplyStopsTheCommandAndKeepsTheConnection()
        {
            Connect();
            Sim.NextReply = "ma: 21:abc";

            var e = Assert.Throws<ExceptionCleanupStop>(() => Wait(Sensor.MeasureAngle()));
            Assert.IsType<ExceptionCommandInterface>(e.InnerException);
            Assert.Equal(SensorState.Ready, Sensor.SensorData.State);
            Assert.IsType<SensorDirection>(Wait(Sensor.MeasureAngle()).Result);
        }

        [Fact]
        public void ErrorReplyIsPassedOn()
        {
            Connect();
            Wait(Sensor.SetLevelMode(LevelMode.Disabled));

            // V inside the blocked band: the Hz axis still turns, the error comes with the angles
            Response r = Wait(Sensor.PositionAbsolute(1.0, Math.PI));
            Assert.Equal(SensorError.VOutOfRange, r.ErrorCode);
            Assert.Equal(1.0, ((SensorDirection)r.Result).Hz, 5);
            Assert.Equal(SensorState.Ready, Sensor.SensorData.State);
        }

        [Fact]
        public void LevelModeErrorReplyIsPassedOn()
        {
            Connect();
            Sim.NextReply = "lm: @E0001";

            Response r = Wait(Sensor.SetLevelMode(LevelMode.Disabled));
            Assert.True(r.IsError);
            Assert.Equal(1, r.ErrorCode);
            // The command completes inside the level-mode state; the next command runs once the machine is back in Ready.
            Assert.IsType<SensorDirection>(Wait(Sensor.MeasureAngle()).Result);
            Assert.Equal(SensorState.Ready, Sensor.SensorData.State);
        }

        [Fact]
        public void SilentSensorTimesOutAndDisconnects()
        {
            Connect();
            SystemSettings.TcpTimeout = 300;
            Sim.Silent = true;

            var e = Assert.Throws<ExceptionCleanupInitialize>(() => Wait(Sensor.MeasureAngle()));
            Assert.IsType<ExceptionTimeout>(e.InnerException);
            Assert.Equal(SensorState.Disconnected, Sensor.SensorData.State);
        }

        [Fact]
        public void SilentSensorTimesOutOnImageBrightness()
        {
            Connect();
            SystemSettings.TcpTimeout = 300;
            Sim.Silent = true;

            var e = Assert.Throws<ExceptionCleanupInitialize>(() => Wait(Sensor.SetImageBrightness(ImageBrightness.High)));
            Assert.IsType<ExceptionTimeout>(e.InnerException);
            Assert.Equal(SensorState.Disconnected, Sensor.SensorData.State);
        }
    }
}
