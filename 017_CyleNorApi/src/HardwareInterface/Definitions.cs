using CyleNor.Api.Configuration;
using CyleNor.Api.GeoMath;

namespace CyleNor.Api.HardwareInterface
{
    class Definitions
    {
        /// <summary>
        /// Size of the UDP Header added to all live image packets.
        /// </summary>
        public const int UDP_HEADER_SIZE = 64;
        /// <summary>
        /// Minimum rotation velocity in percent.
        /// </summary>
        public const int MIN_VELOCITY = 0;
        /// <summary>
        /// Maximum rotation velocity in percent.
        /// </summary>
        public const int MAX_VELOCITY = 100;
        /// <summary>
        /// Maximum time for rotation movement.
        /// </summary>
        public const int MAX_TIME_MOVING = 20000;
        /// <summary>
        /// Maximum time for stop rotation.
        /// </summary>
        public const int MAX_TIME_STOPPING = 2000;

        /// <summary>
        /// The angle is normalised first, so the last branch is reached only by NaN. A NaN angle
        /// falls back to face One.
        /// </summary>
        public static VerticalAxisFace GetFace(double p_Phi)
        {
            p_Phi = Angle.NormalAbsolute(p_Phi);
            VerticalAxisFace face;

            // Angles in [0, π) give face One and angles in [π, 2π) give face Two.
            if (p_Phi >= 0 && p_Phi < System.Math.PI)
            {
                face = VerticalAxisFace.One;
            }
            else if (p_Phi >= System.Math.PI && p_Phi < 2 * System.Math.PI)
            {
                face = VerticalAxisFace.Two;
            }
            else
            {
                face = VerticalAxisFace.One;
            }
            return face;
        }

        /// <summary>
        /// Returns 0 if the angle is allowed, otherwise a SensorError code.
        /// </summary>
        public static int IsValidAngle(PositioningAxis axis, double angle)
        {
            var returnValue = 0;

            angle = Angle.NormalAbsolute(angle);
            switch (axis)
            {
                case PositioningAxis.Horizontal:
                    // After NormalAbsolute every finite Hz falls in range. Only NaN fails this
                    // test.
                    returnValue = angle >= 0 && angle <= 2 * System.Math.PI ? 0 : SensorError.HzOutOfRange;
                    break;
                case PositioningAxis.Vertical:
                    // V is rejected only strictly inside the open band from 135° to 225°. NaN
                    // passes as valid, because both comparisons are false.
                    returnValue = angle > 3 * System.Math.PI / 4 && angle < 5 * System.Math.PI / 4 ? SensorError.VOutOfRange : 0;
                    break;
            }
            return returnValue;
        }

        /// <summary>
        /// Returns timeout factor based on current image resolution.
        /// </summary>
        /// <param name="p_Resolution">instrument's/camera's resolution setting. <see cref="ImageResolution"/> for valid values.</param>
        /// <returns>timeout  to be set in tcp connectors.</returns>
        public static int GetTimeoutFactor(ImageResolution p_Resolution)
        {
            var factor = 1;
            switch (p_Resolution)
            {
                case ImageResolution.Mega:
                    factor = 50;
                    break;
                case ImageResolution.High:
                    factor = 12;
                    break;
                case ImageResolution.Normal:
                case ImageResolution.ViewFinder:
                    factor = 3;
                    break;
            }
            return factor;
        }
    }

    /// <summary>
    /// contains dimension for high resolution image.
    /// </summary>
    public class Resolution5Mpix
    {
        /// <summary>
        /// Image width.
        /// </summary>
        public const int Width = 2752;

        /// <summary>
        /// Image height.
        /// </summary>
        public const int Height = 2004;
    }


    /// <summary>
    /// Image resolution. ca 1Megapixel
    /// </summary>
    public class ResolutionDVGA
    {
        /// <summary>
        /// Image width.
        /// </summary>
        public const int Width = 1280;
        /// <summary>
        /// Image height.
        /// </summary>
        public const int Height = 960;
    }

    /// <summary>
    /// medium res
    /// </summary>
    public class ResolutionVGA
    {
        /// <summary>
        /// width
        /// </summary>
        public const int Width = 640;
        /// <summary>
        /// height
        /// </summary>
        public const int Height = 480;
    }

    /// <summary>
    /// low res
    /// </summary>
    public class ResolutionQVGA
    {
        /// <summary>
        /// width
        /// </summary>
        public const int Width = 320;
        /// <summary>
        /// height
        /// </summary>
        public const int Height = 240;
    }

    /// <summary>
    /// A set of numerical constants for sensor related errors.
    /// </summary>
    public class SensorError
    {
        /// <summary>
        /// EDM measurement out of working range.
        /// </summary>
        public const int EdmWorkingRange = 214;
        /// <summary>
        /// Dual axis compensator: Compensator level malfunction.
        /// </summary>
        public const int LevelSensorInitializing = 700;
        /// <summary>
        /// Dual axis compensator: Tilt-angle out of working range.
        /// </summary>
        public const int LevOutOfWorkingRange = 701;
        /// <summary>
        /// Dual axis compensator: Calibration performed while using spheres.
        /// </summary>
        public const int LevCalibrationChanged = 771;
        /// <summary>
        /// Dual axis compensator: Calibration cancelled while using spheres.
        /// </summary>
        public const int LevCalibrationCancelled = 773;
        /// <summary>
        /// Hz-axis blocked.
        /// </summary>
        public const int HzMotorBlocked = 2152;
        /// <summary>
        /// Hz-axis, target outside working range.
        /// </summary>
        public const int HzOutOfRange = 2153;
        /// <summary>
        /// V-motor blocked.
        /// </summary>
        public const int VMotorBlocked = 3152;
        /// <summary>
        /// V-axis, target outside working range.
        /// </summary>
        public const int VOutOfRange = 3153;
    }

    /// <summary>
    /// Sensor temperatures.
    /// </summary>
    public class SensorTemperatures
    {
        /// <summary>
        /// EDM sensor.
        /// </summary>
        private double _EdmSensor;
        /// <summary>
        /// Horizontal axis.
        /// </summary>
        private double _HzSensor;
        /// <summary>
        /// V-axis.
        /// </summary>
        private double _VSensor;

        /// <summary>
        /// Measured temperature at the EDM sensor [°C] (15 digit real as ASCII).
        /// </summary>
        public double EdmSensor { get { return _EdmSensor; } set { _EdmSensor = value; } }
        /// <summary>
        /// Temperature of the horizontal axis [°C] (15 digit real as ASCII).
        /// </summary>
        public double HzSensor { get { return _HzSensor; } set { _HzSensor = value; } }
        /// <summary>
        /// Temperature of the V-axis [°C] (15 digit real as ASCII).
        /// </summary>
        public double VSensor { get { return _VSensor; } set { _VSensor = value; } }

        /// <summary>
        /// Creates a new instance.
        /// </summary>
        public SensorTemperatures()
        {
            // NaN marks a temperature that has not been read yet.
            _EdmSensor = double.NaN;
            _HzSensor = double.NaN;
            _VSensor = double.NaN;
        }
    }

    /// <summary>
    /// Provides access to the status of the battery.
    /// </summary>
    public class SensorBatteryState
    {
        /// <summary>
        /// Charging level of the battery in [%].
        /// </summary>
        public int ChargingLevel { get; set; }

        /// <summary>
        /// Voltage of the battery in [V] (6 digit real as ASCII).
        /// </summary>
        private double _Voltage;
        public double Voltage { get { return _Voltage; } set { _Voltage = value; } }

        /// <summary>
        /// Creates a new instance.
        /// </summary>
        public SensorBatteryState() : this(double.NaN, int.MinValue)
        {
        }

        /// <summary>
        /// Creates a new instance.
        /// </summary>
        /// <param name="p_Voltage">Voltage of the battery in [V] (6 digit real as ASCII).</param>
        /// <param name="p_ChargingLevel">Charging level of the battery in [%].</param>
        public SensorBatteryState(double p_Voltage, int p_ChargingLevel)
        {
            _Voltage = p_Voltage;
            ChargingLevel = p_ChargingLevel;
        }
    }

    /// <summary>
    /// Values of function keys on the controller.
    /// </summary>
    public class RemoteControlKey
    {
        /// <summary>
        /// The key codes are loaded once from SystemSettings on the first static read. There is no
        /// locking, so concurrent first reads can each run the load.
        /// </summary>
        private static bool _Initialized = false;
        private static int _Up;
        private static int _Down;
        private static int _Left;
        private static int _Right;
        private static int _Dist;
        private int _Code;

        public static int Up { get { _Init(); return _Up; } }

        public static int Down { get { _Init(); return _Down; } }

        public static int Left { get { _Init(); return _Left; } }

        public static int Right { get { _Init(); return _Right; } }

        public static int Dist { get { _Init(); return _Dist; } }

        public int Code { get { return _Code; } }

        /// <summary>
        /// Indicates if this <see cref="RemoteControlKey"/> is Up.
        /// </summary>
        public bool IsUp()
        {
            return _Code == RemoteControlKey.Up;
        }

        /// <summary>
        /// Indicates if this <see cref="RemoteControlKey"/> is Down.
        /// </summary>
        public bool IsDown()
        {
            return _Code == RemoteControlKey.Down;
        }

        /// <summary>
        /// Indicates if this <see cref="RemoteControlKey"/> is Left.
        /// </summary>
        public bool IsLeft()
        {
            return _Code == RemoteControlKey.Left;
        }

        /// <summary>
        /// Indicates if this <see cref="RemoteControlKey"/> is Right.
        /// </summary>
        public bool IsRight()
        {
            return _Code == RemoteControlKey.Right;
        }

        /// <summary>
        /// Indicates if this <see cref="RemoteControlKey"/> is Dist.
        /// </summary>
        public bool IsDist()
        {
            return _Code == RemoteControlKey.Dist;
        }

        /// <summary>
        /// Creates a new instance of this <see cref="RemoteControlKey"/>.
        /// </summary>
        /// <param name="p_Code">The <see cref="Int32"/> that identifies this <see cref="RemoteControlKey"/>.</param>
        public RemoteControlKey(int p_Code)
        {
            _Code = p_Code;
        }

        /// <summary>
        /// Initializes the values of this <see cref="RemoteControlKey"/> via settings parameters.
        /// </summary>
        private static void _Init()
        {
            if (!_Initialized)
            {
                var keyMapping = SystemSettings.RemoteControlKeyMapping.GetEnumerator();
                var count = 0;
                // A name that appears more than once is not rejected; the last value wins. Keys
                // missing from the mapping stay 0. The count is gathered but never checked.
                while (keyMapping.MoveNext())
                {
                    if (keyMapping.Current.Key.Equals("Up"))
                    {
                        _Up = keyMapping.Current.Value;
                        count += 1;
                    }
                    else if (keyMapping.Current.Key.Equals("Down"))
                    {
                        _Down = keyMapping.Current.Value;
                        count += 1;
                    }
                    else if (keyMapping.Current.Key.Equals("Left"))
                    {
                        _Left = keyMapping.Current.Value;
                        count += 1;
                    }
                    else if (keyMapping.Current.Key.Equals("Right"))
                    {
                        _Right = keyMapping.Current.Value;
                        count += 1;
                    }
                    else if (keyMapping.Current.Key.Equals("Dist"))
                    {
                        _Dist = keyMapping.Current.Value;
                        count += 1;
                    }
                    else
                    {
                        // Any unknown name throws here, before _Initialized is set. The next read
                        // then retries the whole load.
                        throw new System.NotSupportedException("unknown key found in key mapping: " + keyMapping.Current.Key);
                    }
                }
                _Initialized = true;
            }
        }

        public override string ToString()
        {
            var str = string.Empty;
            // This reads the fields directly and never calls _Init. Before any static property has
            // been read, every key is 0, so code 0 shows as " Dist".
            if (_Code == _Dist)
            {
                str = " Dist";
            }
            else if (_Code == _Up)
            {
                str = " Up";
            }
            else if (_Code == _Down)
            {
                str = " Down";
            }
            else if (_Code == _Left)
            {
                str = " Left";
            }
            else if (_Code == _Right)
            {
                str = " Right";
            }
            return base.ToString() + str;
        }
    }
}
