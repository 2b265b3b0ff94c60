/*
 * Throttles measurement requests: a command is sent to the device only if a second has passed
 * since the last accepted request. Requests that arrive inside that window are dropped, not
 * queued.
 */
using Falcon.Core.Device;
using Falcon.Core.Engine;
using Falcon.Core.Events;
using Falcon.Core.Interfaces;
using System.Threading;

namespace Falcon.Core.Presenters
{
    public class TakeMeasurement : Handles<TakeMeasurementEvent>
    {
        readonly IProvideDevice _deviceProvider;
        /// <summary>
        /// Volatile because the timer thread resets it while handlers read it.
        /// </summary>
        volatile bool _waitTimePassed; 
        readonly int _milliWaitTime;

        public TakeMeasurement(IProvideDevice deviceProvider)
        {
            _deviceProvider = deviceProvider;
            _waitTimePassed = true;
            _milliWaitTime = 1000;
        }

        public void Handle(TakeMeasurementEvent args)
        {
            if (_waitTimePassed)
            {
                _waitTimePassed = false;

                // A background thread sleeps for the wait time and then reopens the gate.
                Thread t = new Thread(new ThreadStart(Wait));
                t.Start();

                _deviceProvider.GetDevice().SendCommand(DeviceCommand.TakeMeasurement);
            }
        }

        private void Wait()
        {
            Thread.Sleep(_milliWaitTime);
            _waitTimePassed = true;
        }
    }
}
