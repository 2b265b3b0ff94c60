#region Using directives


#endregion

namespace CyleNor.Api.HardwareInterface
{
    #region AxisState enumeration

    /// <summary>
    /// All the motor states used by the <see cref="CMotorStatusEvent"/> notify event.
    /// </summary>
    public enum AxisState
    {
        /// <summary>
        /// Motor shaft is not moving.
        /// </summary>
        Stopped,

        /// <summary>
        /// Motor shaft is moving because of a START command.
        /// </summary>
        Moving,

        /// <summary>
        /// Motor shaft is stopping because of a BREAK command.
        /// </summary>
        Stopping,
    }

    #endregion
}
