#region Using directives

using System;

#endregion

namespace CyleNor.Api.Communication
{
    #region ConnectionClosedHandler

    /// <summary>
    /// Delegate for on closed connection events.
    /// </summary>
    /// <param name="p_ConnectionManager">The connection manager that maintains the connections.</param>
    /// <param name="p_Connection">The destination of the connection that is closed.</param>
    delegate bool ConnectionClosedHandler(IConnectionManager p_ConnectionManager,
        string p_Connection);

    #endregion
}
