#region Using directives


#endregion

namespace CyleNor.Api.HardwareInterface
{
    #region IAxisData interface

    /// <summary>
    /// Defines the public interface for all axis data structures.
    /// </summary>
    public interface IAxisData
    {
        /// <summary>
        /// The associated axis defining enumeration value.
        /// </summary>
        PositioningAxis Axis { get; }

        /// <summary>
        /// The angle on the sensors vertical axis without any compensations.
        /// </summary>
        double Angle { get; }

        /// <summary>
        /// The angle on the sensors vertical axis with all internal model compensations applied.
        /// </summary>
        double NiAngle { get; }

        /// <summary>
        /// Axis current turn direction.
        /// </summary>
        PositioningDirection Direction { get; }

        /// <summary>
        /// Axis current movement velocity.
        /// </summary>
        int Velocity { get; }

        /// <summary>
        /// Axis current movement state.
        /// </summary>
        AxisState State { get; }
    }

    #endregion
}
