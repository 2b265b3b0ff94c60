/*
 * Opens the sensor's TCP command channel as an asynchronous action. ExecuteAction combines the IP
 * set beforehand through SensorIp with the command port from SystemSettings, logs the attempt,
 * asks the sensor's connector for the connection and returns the connector's SyncObject. Cancel
 * attaches a cleanup exception to the base class's pending server sync object and then clears that
 * field.
 */
using System;
using System.Net.Sockets;
using CyleNor.Api.AsyncSubsystem;
using CyleNor.Api.Configuration;

namespace CyleNor.Api.SystemInterface
{
    internal class CActionConnectCommandChannel : AsyncSubsystem.Action
    {
        public const uint ActionID = 17;
        private string _sensorIp;

        public string SensorIp
        {
            get { return _sensorIp; }
            set { _sensorIp = value; }
        }

        public CActionConnectCommandChannel(StateMachineContext context)
            : base(ActionID, context)
        {
        }

        /// <summary>
        /// Executes the action.
        /// </summary>
        protected override SyncObject ExecuteAction()
        {
            CSensorImplementation sensor = (CSensorImplementation)(_Context);
            int port = SystemSettings.TcpCmdPort;
            sensor.Logger.Info(string.Format("connecting {0} to {1} port {2} ...",
                                 sensor.CommandChannel, _sensorIp, port));
            // The connection is an IPv4 stream socket over TCP, registered under the command
            // channel name that the disconnect action later checks with HasConnection.
            SyncObject serverSyncObj = sensor.Connector.CreateConnection(sensor.CommandChannel, AddressFamily.InterNetwork,
                SocketType.Stream, ProtocolType.Tcp, _sensorIp, port);
            return serverSyncObj;
        }

        public override void Cancel(ExceptionCleanup cleanupException)
        {
            if (_ServerSyncObj == null)
                return;

            _ServerSyncObj.AttachException(cleanupException);
            _ServerSyncObj = null; // ensure that Cancel does not have effect in Cleanup
        }
    }
}
