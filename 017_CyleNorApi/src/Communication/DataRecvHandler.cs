#region Using directives

using System;
using System.Net.Sockets;

#endregion

namespace CyleNor.Api.Communication
{
    #region DataRecvHandler

    /// <summary>
    /// Delegate for on data reception events.
    /// </summary>
    /// <param name="p_Listener">The listener that fired the event.</param>
    /// <param name="p_ReadableSocket">The connection instance from which data can be read.</param>
    delegate bool DataRecvHandler(IListener p_Listener,
        Socket p_ReadableSocket);

    #endregion
}
