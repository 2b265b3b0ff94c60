#region Using directives


#endregion

namespace CyleNor.Api.HardwareInterface
{
    #region ESystemWarning enumeration

    /// <summary>
    /// All possible system warnings reported by the sensor.
    /// </summary>
    public enum ESystemWarning
    {
	    /// <summary>
	    /// temperatures are out of range for inclination plane function
	    /// </summary>
	    TemperatureOutOfRange	= 0x1,
	    /// <summary>
	    /// inclination sensor off level
	    /// </summary>
	    OffLevel				= 0x2,
	    /// <summary>
	    /// inclination sensor is initializing
	    /// </summary>
	    LevelSensorInitializing	= 0x4,
	    /// <summary>
	    /// device is in locked state
	    /// </summary>
        DeviceLocked            = 0x8,
	    /// <summary>
	    /// pin required
	    /// </summary>
	    PinRequired				= 0x10,
	    /// <summary>
	    /// pin locked (device is locked)
	    /// </summary>
	    PukRequired				= 0x20,
	    /// <summary>
	    /// event channel is broken - netwok connection to device is probably lost
	    /// </summary>
	    EventChannelBroken		= 0x40,
	    /// <summary>
	    /// self calibration process is ongoing
	    /// </summary>
	    LevelSensorCalibrating	= 0x80
    }

    #endregion
}
