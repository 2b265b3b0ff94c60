/*
 * Closes the event channel. If the connector holds a connection under the event channel name,
 * ExecuteAction starts its asynchronous removal and returns that SyncObject.
 */
using System;
using System.Net.Sockets;
using CyleNor.Api.AsyncSubsystem;
using CyleNor.Api.Configuration;

namespace CyleNor.Api.SystemInterface
{
    internal class CActionDisconnectEventChannel : AsyncSubsystem.Action
    {
        public const uint ActionID = 20;

        public CActionDisconnectEventChannel(StateMachineContext context)
            : base(ActionID, context)
        {
        }

        /// <summary>
        /// Executes the action.
        /// </summary>
        protected override SyncObject ExecuteAction()
        {
            CSensorImplementation sensor = (CSensorImplementation)(_Context);
            SyncObject synObj;
            string evtChannel = sensor.EventChannel;
            sensor.Logger.Info(string.Format("disconnecting {0} ...", evtChannel));
            if (sensor.Connector.HasConnection(evtChannel))
            {
                synObj = sensor.Connector.AsyncRemoveConnection(evtChannel);
            }
            else
            {
                // When nothing is registered under the event channel name, the connector is
                // skipped and a SyncObject constructed with true stands as the result.
                synObj = new SyncObject(true);
            }
            return synObj;
        }

    }
}
