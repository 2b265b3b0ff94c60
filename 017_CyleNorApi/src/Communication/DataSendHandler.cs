#region Using directives

using System;
using System.Net.Sockets;

#endregion

namespace CyleNor.Api.Communication
{
    #region DataSendHandler

    /// <summary>
    /// Delegate for on data send events.
    /// </summary>
    /// <param name="p_Listener">The listener that fired the event.</param>
    /// <param name="p_WritableSocket">The connection instance to which data may be sent.</param>
    delegate bool DataSendHandler(IListener p_Listener,
        Socket p_WritableSocket);

    #endregion
}
