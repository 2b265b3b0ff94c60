/*
 * Opens the sensor's TCP event channel the same way the command channel is opened, but with the
 * event channel name and the event port from SystemSettings. SensorIp must be set before
 * execution, and the returned SyncObject comes straight from the connector.
 */
using System.Net.Sockets;
using CyleNor.Api.AsyncSubsystem;
using CyleNor.Api.Configuration;

namespace CyleNor.Api.SystemInterface
{
    internal class CActionConnectEventChannel : Action
    {
        public const uint ActionID = 19;
        private string _sensorIp;

        public string SensorIp
        {
            get { return _sensorIp; }
            set { _sensorIp = value; }
        }

        public CActionConnectEventChannel(StateMachineContext context)
            : base(ActionID, context)
        {
        }

        /// <summary>
        /// Executes the action.
        /// </summary>
        protected override SyncObject ExecuteAction()
        {
            CSensorImplementation sensor = (CSensorImplementation)(_Context);
            int port = SystemSettings.TcpEvtPort;
            sensor.Logger.Info(string.Format("connecting {0} to {1} port {2} ...",
                                 sensor.EventChannel, _sensorIp, port));
            SyncObject serverSyncObj = sensor.Connector.CreateConnection(sensor.EventChannel, AddressFamily.InterNetwork,
                SocketType.Stream, ProtocolType.Tcp, _sensorIp, port);
            return serverSyncObj;
        }

        public override void Cancel(ExceptionCleanup cleanupException)
        {
            if (_ServerSyncObj == null)
                return;

            // Hands the cleanup exception to the pending server sync object; the field is cleared
            // next, so a second Cancel returns early.
            _ServerSyncObj.AttachException(cleanupException);
            _ServerSyncObj = null; // ensure that Cancel does not have effect in Cleanup
        }
    }
}
