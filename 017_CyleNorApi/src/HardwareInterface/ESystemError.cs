#region Using directives


#endregion

namespace CyleNor.Api.HardwareInterface
{
    #region ESystemError enumeration

    /// <summary>
    /// All possible system errors reported by the sensor.
    /// </summary>
    public enum ESystemError
    {
    // sensor's internal error enumeration values
	UART					= 0x1,		//	serial port (UART) access broken
	/// <summary>
	/// Each value is a single bit, so several errors combine in one ushort mask. Last = 0x8000 is
	/// the top bit of that mask.
	/// </summary>
	LevelSensor				= 0x2,		//	inclination sensor access failed
	EDM						= 0x4,		//	electronic distance meter access broken
	CAM						= 0x8,		//	camera access broken
	Last					= 0x8000
    }

    #endregion
}
