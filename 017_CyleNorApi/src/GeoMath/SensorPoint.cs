using System;
using System.Text;

namespace CyleNor.Api.GeoMath
{
    /// <summary>
    /// Expresses a <see cref="SensorPoint"/> in spherical coordinates of the sensor's coordinate system.
    /// </summary>
    public class SensorPoint : IdentifiedObject
    {
        private double _Hz;
        private double _V;
        private double _Dist;
        private double _NiHz;
        private double _NiV;
        private InclinationPlaneState _CompensatorState;
        private int _SensorSerialNumber;

        /// <summary>
        /// Horizontal angle [rad] (12 digit real as ASCII).
        /// </summary>
        public virtual double Hz { get { return _Hz; } set { _Hz = value; } }
        /// <summary>
        /// Vertical angle [rad] (12 digit real as ASCII).
        /// </summary>
        public virtual double V { get { return _V; } set { _V = value; } }
        /// <summary>
        /// Slope distance [m] (24 digit real as ASCII).
        /// </summary>
        public virtual double Dist { get { return _Dist; } set { _Dist = value; } }

        /// <summary>
        /// Horizontal angle of the longitudinal compensator sensor [rad] (12 digit real as ASCII).
        /// </summary>
        public virtual double NiHz { get { return _NiHz; } set { _NiHz = value; } }
        /// <summary>
        /// Vertical angle of the transversal compensator sensor [rad] (12 digit real as ASCII).
        /// </summary>
        public virtual double NiV { get { return _NiV; } set { _NiV = value; } }
        /// <summary>
        /// The current state of the inclination sensor. See <see cref="InclinationPlaneState"/>.
        /// </summary>
        public virtual InclinationPlaneState CompensatorState { get { return _CompensatorState; } set { _CompensatorState = value; } }
        /// <summary>
        /// The serial number of the sensor.
        /// </summary>
        public int SensorSerialNumber { get { return _SensorSerialNumber; } set { _SensorSerialNumber = value; } }

        /// <summary>
        /// Creates a new instance.
        /// </summary>
        public SensorPoint() : this(double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, InclinationPlaneState.Disabled, -1)
        {
        }

        /// <summary>
        /// Creates a new instance.
        /// </summary>
        public SensorPoint(double p_Hz, double p_V, double p_Dist, double p_NiHz, double p_NiV, InclinationPlaneState p_CompensatorState, int p_SensorSerialNumber)
        {
            _Hz = p_Hz;
            _V = p_V;
            _Dist = p_Dist;
            _NiHz = p_NiHz;
            _NiV = p_NiV;
            _CompensatorState = p_CompensatorState;
            _SensorSerialNumber = p_SensorSerialNumber;
        }

        /// <summary>
        /// Gets the horizontal projection of the slope distance of this <see cref="SensorPoint"/>.
        /// </summary>
        public virtual double GetHorDist()
        {
            // V is a zenith angle, so the horizontal part is Dist·sinV. For example, Dist 10 at V
            // 90° gives 10.
            return _Dist * Math.Sin(_V);
        }

        /// <summary>
        /// Gets the horizontal projection between this <see cref="SensorPoint"/> and <paramref name="p_SecondPoint"/>.
        /// </summary>
        /// <param name="p_SecondPoint">The second <see cref="SensorPoint"/>.</param>
        public virtual double GetHorDist(SensorPoint p_SecondPoint)
        {
            var FirstHorDist = GetHorDist();
            var SecondHorDist = p_SecondPoint.GetHorDist();
            // This is the law of cosines on the two horizontal legs and the Hz difference between
            // them, giving the squared distance.
            var horDist = FirstHorDist * FirstHorDist + SecondHorDist * SecondHorDist - 2 * FirstHorDist * SecondHorDist * Math.Cos(p_SecondPoint.Hz - _Hz);
            // Rounding can leave a tiny or slightly negative square. Anything under 1e-5 square
            // metres returns 0, which avoids the square root of a negative number.
            if (Math.Abs(horDist) < 1e-5)
            {
                return 0d;
            }
            return Math.Sqrt(horDist);
        }

        /// <summary>
        /// Gets the vertical projection of the slope distance of this <see cref="SensorPoint"/>.
        /// </summary>
        public virtual double GetVertDist()
        {
            // This is the height component along the zenith. It is negative for V past 90°.
            return _Dist * Math.Cos(_V);
        }

        /// <summary>
        /// Returns a new instance of this <see cref="SensorPoint"/> that is in the face one projection.
        /// </summary>
        public virtual SensorPoint GetInFaceOne()
        {
            var v = Angle.NormalAbsolute(_V);
            var niV = Angle.NormalAbsolute(_NiV);

            var hz = Angle.NormalAbsolute(_Hz);
            var NiHz = Angle.NormalAbsolute(_NiHz);
            // This is the same face-one fold as SensorDirection.GetInFaceOne. Dist is kept
            // unchanged.
            if (v > Math.PI)
            {
                hz = Angle.NormalAbsolute(_Hz + Math.PI);
                v = Angle.NormalAbsolute(-v);
            }
            if (niV > Math.PI)
            {
                NiHz = Angle.NormalAbsolute(_NiHz + Math.PI);
                niV = Angle.NormalAbsolute(-niV);
            }
            return new SensorPoint(hz, v, _Dist, NiHz, niV, _CompensatorState, _SensorSerialNumber);
        }

        public override string ToString()
        {
            var text = new StringBuilder("Hz=");
            text.Append(_Hz.ToString());
            text.Append(" V=");
            text.Append(_V.ToString());
            text.Append(" Dist=");
            text.Append(_Dist.ToString());
            // This label has no "=", unlike the others.
            text.Append(" NiHz");
            text.Append(_NiHz.ToString());
            text.Append(" NiV=");
            text.Append(_NiV.ToString());
            text.Append(" IState=");
            text.Append(_CompensatorState.ToString());
            return text.ToString();
        }
    }
}
