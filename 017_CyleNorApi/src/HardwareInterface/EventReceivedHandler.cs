#region Using directives

using System;

using CyleNor.Api.SystemInterface;

#endregion

namespace CyleNor.Api.HardwareInterface
{
    #region EventReceivedHandler

    /// <summary>
    /// Delegate defining the notify event handler for sensor events passed to clients.
    /// </summary>
    /// <param name="p_Sensor">The sensor interface that raised the event.</param>
    /// <param name="p_Event">The sensor event instance.</param>
    public delegate bool EventReceivedHandler(SensorInterface p_Sensor, ISensorEvent p_Event);

    #endregion
}
