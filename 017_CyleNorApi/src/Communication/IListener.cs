#region Using directives

using System;
using System.Net.Sockets;

#endregion

namespace CyleNor.Api.Communication
{
    #region IListener interface

    /// <summary>
    /// Defines an interface for tcp and udp listeners.
    /// </summary>
    interface IListener: IConnectionManager, IDisposable
    {
	    // events
        /// <summary>
        /// Data reception event.
        /// </summary>
	    event DataRecvHandler DataRecv;

	    // methods
        /// <summary>
        /// Starts listening on the connection instance.
        /// </summary>
        /// <returns>True if successful, false otherwise.</returns>
        bool Listen();

        /// <summary>
        /// Terminates all network communication activities and disposes all allocated resources.
        /// </summary>
	    void Terminate();

	    // get-/setters
        /// <summary>
        /// The TCP/UDP Ports the listener is able to handle connections for.
        /// </summary> 
        /// <value>An array of valid port values.</value>
	    int[] Ports { get; }
    }

	#endregion
}
