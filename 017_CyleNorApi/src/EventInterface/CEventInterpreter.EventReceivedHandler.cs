#region Using directives

using System;

using CyleNor.Api.HardwareInterface;
using CyleNor.Api.CommandInterface;
using CyleNor.Api.Logging;
using CyleNor.Api.SystemInterface;

#endregion

namespace CyleNor.Api.EventInterface
{
    #region CEventInterpreter

    /// <summary>
    /// Delegate defining the notify event handler for sensor events.
    /// </summary>
    /// <param name="p_Sender">The sender of the sensor event.</param>
    /// <param name="p_Event">The sensor event instance.</param>
    internal delegate bool EventReceivedHandler(CEventInterpreter p_Sender, ISensorEvent p_Event);
    #endregion
}
