/*
 * Closes the command channel. ExecuteAction logs, removes the connection through the connector if
 * one is registered under the command channel name, and returns the removal's SyncObject.
 */
using System;
using System.Net.Sockets;
using CyleNor.Api.AsyncSubsystem;
using CyleNor.Api.Configuration;

namespace CyleNor.Api.SystemInterface
{
    internal class CActionDisconnectCommandChannel : AsyncSubsystem.Action
    {
        public const uint ActionID = 18;

        public CActionDisconnectCommandChannel(StateMachineContext context)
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
            string cmdChannel = sensor.CommandChannel;
            sensor.Logger.Info(string.Format("disconnecting {0} ...", cmdChannel));
            if (sensor.Connector.HasConnection(cmdChannel))
            {
                synObj = sensor.Connector.AsyncRemoveConnection(cmdChannel);
            }
            else
            {
                // With no connection under that name, the connector is not asked to remove one,
                // and a SyncObject constructed with true is returned instead.
                synObj = new SyncObject(true);
            }
            return synObj;
		}

    }
}
