/*
 * Internal int-backed identifiers for sensor actions, numbered one after another from 0 to 33 with
 * no gaps.
 */
namespace CyleNor.Api.SystemInterface
{
    internal enum EActionIdentifiers : int
    {
        /// <summary>
        /// Covers levelling, laser, measuring, image and motor positioning requests.
        /// </summary>
        SetLevelMode          = 0,
		SetLaserMode		  = 1,
		MeasureIncline        = 2,
		MeasureAngle          = 3,
		MeasurePolar          = 4,
		SetImageBrightness    = 5,
		SetImageZoom          = 6,
		SetImageMode          = 7,
		ImageSnap             = 8,
		SetPositionVelocity   = 9,
		SetPositionDirection  = 10,
		PositionRelative      = 11,
		PositionAbsolute      = 12,
		PositionGo	          = 13,
		PositionStop	      = 14,
		GetMotorStatus	      = 15,
		/// <summary>
		/// From here the actions cover power-off and channel setup.
		/// </summary>
		PowerOff 	          = 16,
		ConnectCommandChannel = 17,
		DisconnectCommandChannel = 18,
		ConnectEventChannel	  = 19,
		DisconnectEventChannel= 20,
		/// <summary>
		/// Also listed are ping, PIN/PUK entry, typed value get/set, calibration, face,
		/// temperature, battery and event-channel ping.
		/// </summary>
		Ping				  = 21,
		Pin					  = 22,
		Puk					  = 23,
		GetValue			  = 24,
		SetIntegerValue		  = 25,
		SetDoubleValue		  = 26,
		SetStringValue		  = 27,
		SaveUserCalibration	  = 28,
		ResetUserCalibration  = 29,
		GetFace				  = 30,
		GetTemperatures		  = 31,
		GetBatteryState		  = 32,
		PingEventChannel	  = 33,
    }
}
