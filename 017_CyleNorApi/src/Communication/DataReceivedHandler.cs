#region Using directives

using System;

#endregion

namespace CyleNor.Api.Communication
{
    #region DataReceivedHandler

    /// <summary>
    /// Delegate for data reception events.
    /// </summary>
    /// <param name="p_ConnectionManager">The connection manager that maintains connections.</param>
    /// <param name="p_Connection">The destination of the connection on which data was received.</param>
    delegate bool DataReceivedHandler(IConnectionManager p_ConnectionManager,
       string p_Connection);

    #endregion
}
