#region Using directives

using System;

using CyleNor.Api.GeoMath;

#endregion

namespace CyleNor.Api.HardwareInterface
{
    #region ISensorData interface

    /// <summary>
    /// Defines all actively controllable data values from the sensor object.
    /// </summary>
    public interface ISensorData
    {
	    // event
        /// <summary>
        /// Event firing when any property has changed.
        /// </summary>
	    event SensorDataChangedHandler SensorDataChanged;

	    // read-only properties
        /// <summary>
        /// Provides the sensors current operational state.
        /// </summary>
	    SensorState State { get; }
        
	    /// <summary>
	    /// True if the sensor has its inspection security enabled.
	    /// </summary>
	    bool SecurityEnabled { get; }

        /// <summary>
        /// Shows the camera image zoom level.
        /// </summary>
        ImageZoom ImageZoom { get; }

        /// <summary>
        /// Shows the camera image brightness level.
        /// </summary>
        ImageBrightness ImageBrightness { get; }

        /// <summary>
        /// Shows the camera image mode, which is the source of the live image.
        /// </summary>
        ImageMode ImageMode { get; }

        /// <summary>
        /// Shows whether the camera image encounters the laser pointer artifacts.
        /// </summary>
        LaserMode LaserMode { get; }

        /// <summary>
        /// True if the level mode is active.
        /// </summary>
        LevelMode LevelMode { get; }

        /// <summary>
        /// Shows the current tilt plane sensitivity mode.
        /// </summary>
        TiltSensorMode LevelSensitivity { get; }

        /// <summary>
        /// The achieved inclination plane state.
        /// </summary>
        InclinationPlaneState InclinationPlaneState { get; }

        /// <summary>
        /// The current sensor face.
        /// </summary>
        VerticalAxisFace Face { get; }

        /// <summary>
        /// The sensors current ip address.
        /// </summary>
        string SensorIp { get; }

        /// <summary>
        /// Type of current battery installed.
        /// </summary>
        SensorBatteryState BatteryState { get; }

        /// <summary>
        /// Mechanical serial number yielded by production (Serial Nr. at the back of instrument).
        /// </summary>
        int SerialNumber { get; }

        /// <summary>
        /// Equipment Nr.
        /// </summary>
        int EquipmentNumber { get; }

        /// <summary>
        /// Radio channel number.
        /// </summary>
        int WlanChannelNumber { get; }

        SensorDirection SensorDirection { get; }

        double OperatingHours { get; }

        /// <summary>
        /// Returns the data of the single axis given by p_Axis; the members of IAxisData describe
        /// its angles, direction, velocity and movement state.
        /// </summary>
        IAxisData AxisData(PositioningAxis p_Axis);

        // methods
        /// <summary>
        /// Resets the error- and warning variables.
        /// </summary>
        void Reset();

        //
	    //  errors
	    //

	    void SetErrors(ushort p_ErrorBits);

	    /// <summary>
	    /// GetErrors and SetErrors exchange the whole error mask as a ushort of ESystemError bits.
	    /// SetErrors replaces every flag at once, while Set and Clear below change one flag only.
	    /// Reset clears this mask together with the warnings.
	    /// </summary>
	    ushort GetErrors();

        /// <summary>
        /// Sets an error flag within the error variable.
        /// </summary>
        /// <param name="p_Error">The error to set.</param>
	    void Set(ESystemError p_Error);

        /// <summary>
        /// Clears an error flag within the error variable.
        /// </summary>
        /// <param name="p_Error">The error to clear.</param>
        void Clear(ESystemError p_Error);

        /// <summary>
        /// Verifies the availability of an error within the error variable.
        /// </summary>
        /// <param name="p_Error">The error which shal be searched.</param>
	    bool IsSet(ESystemError p_Error);

        //
	    //  warnings
	    //
        void SetWarnings(ushort p_WarningBits);

        /// <summary>
        /// GetWarnings and SetWarnings exchange the whole warning mask as a ushort of
        /// ESystemWarning bits. The defined warnings use only 0x1 to 0x80, so the upper byte
        /// carries no named warning. SetWarnings replaces every flag at once, while Set and Clear
        /// below change one flag only.
        /// </summary>
        ushort GetWarnings();

        /// <summary>
        /// Sets a warning flag within the warning variable.
        /// </summary>
        /// <param name="p_Warning">The warning to set.</param>
	    void Set(ESystemWarning p_Warning);

        /// <summary>
        /// Clears a warning flag within the warning variable.
        /// </summary>
        /// <param name="p_Warning">The warning to clear.</param>
        void Clear(ESystemWarning p_Warning);

        /// <summary>
        /// Verifies the availability of a warning within the warning variable.
        /// </summary>
        /// <param name="p_Warning">The warning which shal be searched</param>
	    bool IsSet(ESystemWarning p_Warning);
    }

    #endregion
}
