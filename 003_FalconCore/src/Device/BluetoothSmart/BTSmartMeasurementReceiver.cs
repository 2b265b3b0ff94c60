/*
 * Keeps one shared receiver that passes Bluetooth Smart measurements to subscribers of its
 * Recieved event. Instance creates it on first use. CloseDown sends a fake measurement and drops
 * the shared instance. Reconnect uses this to swap in a fresh receiver that keeps the old
 * subscribers.
 */
using System;
using InTheHand.Net.Bluetooth;
using InTheHand.Net.Sockets;

namespace Falcon.Core.Device.BluetoothSmart
{
    public class BTSmartMeasurementReceiver
    {
        private static byte[] _buffer;

        private static BTSmartMeasurementReceiver _instance;
        private bool _closed;

        /// <summary>
        /// Returns true on every path, and the finally block runs each time, so the fake
        /// measurement and clearing of the singleton happen on every call.
        /// </summary>
        public bool CloseDown()
        {
            try
            {
                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                return true;
            }
            finally
            {
                LT3DLEDevice.SendFakeMeasurement();
                _instance = null;
            }
            
            
        }

        public IAsyncResult OnDiconnected { get; set; }

        public static void Reconnect()
        {
            BTSmartMeasurementReceiver oldInstance = _instance;
            oldInstance.CloseDown();

            _instance = null;
            BTSmartMeasurementReceiver newInstance = Instance;

            // Copying the delegate carries all handlers over, so subscribers need not register
            // again after a reconnect.
            newInstance.Recieved = oldInstance.Recieved;
            
        }
        public static BTSmartMeasurementReceiver Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new BTSmartMeasurementReceiver();
                }
                return _instance;
            }
        }

        private BTSmartMeasurementReceiver()
        {
        }

        public event EventHandler<BTSmartMeasurementReceived> Recieved;
        public void RaiseRecieved(BTSmartMeasurementReceived btSmartMeasurementReceived)
        {
            // The local copy keeps the null check and the call on the same delegate, even if
            // subscribers change in between.
            EventHandler<BTSmartMeasurementReceived> handler = Recieved;
            if (handler != null)
                handler(this, btSmartMeasurementReceived);
        }

    }
}
