#region Using directives

using System;
using System.Net.Sockets;

#endregion

namespace CyleNor.Api.Communication
{
    #region SocketClosedHandler

    /// <summary>
    /// Delegate for on closed connection events.
    /// </summary>
    /// <param name="p_Listener">The listener which fired the event.</param>
    /// <param name="p_ConnSocket">The destination of the connection that is closed.</param>
    delegate bool SocketClosedHandler(IListener p_Listener,
        Socket p_ConnSocket);

    #endregion
}
