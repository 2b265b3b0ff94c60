using System;
using CyleNor.Api.AsyncSubsystem;
using CyleNor.Api.CommandInterface;
using CyleNor.Api.Configuration;
using CyleNor.Api.SystemInterface;
using SensorSim;
using Xunit;

// The jobs talk to one simulated sensor on fixed ports, so no two tests run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CyleNor.Api.Tests
{
    /// <summary>
    /// Starts the simulated sensor on 127.0.0.2 (the API takes peers at 127.0.0.1 for its own
    /// internal wake-up channel) and an API instance that has run Startup.
    /// </summary>
    public abstract class SensorFixture : IDisposable
    {
        public const string SensorIp = "127.0.0.2";
        protected readonly SensorSimulator Sim;
        protected readonly SensorInterface Sensor;

        protected SensorFixture()
        {
            SystemSettings.TcpTimeout = 5000;
            Sim = new SensorSimulator(SensorIp);
            Sim.Start();
            Sensor = new SensorInterface();
            Sensor.InitInstance();
            Sensor.Startup().Synchronize(5000);
        }

        protected static Response Wait(SyncObject<Response> call)
        {
            call.Synchronize(15000);
            return call.Result;
        }

        protected void Connect()
        {
            Response r = Wait(Sensor.Connect(SensorIp));
            Assert.False(r.IsError);
        }

        public void Dispose()
        {
            // a client disconnects before it exits; only that stops the connection monitor
            if (Sensor.SensorData.State != HardwareInterface.SensorState.Disconnected)
            {
                try { Wait(Sensor.Disconnect()); } catch (ExceptionCore) { }
            }
            Sensor.ExitInstance();
            Sim.Dispose();
            SystemSettings.TcpTimeout = 5000;
        }
    }
}
