#region Using directives

using System;
using System.Net.Sockets;

#endregion

namespace CyleNor.Api.Communication
{
    #region ConnectionAcceptHandler

    /// <summary>
    /// Delegate for on incoming connection acception events.
    /// </summary>
    /// <param name="p_Listener">The listener that fired the event.</param>
    /// <param name="p_NewSocket">The socket instance of the accepted connection.</param>
    delegate bool ConnectionAcceptHandler(CTcpListener p_Listener, Socket p_NewSocket);

    #endregion
}
