namespace CyleNor.Api.GeoMath
{
    /// <summary>
    /// The direction of the sensor.
    /// </summary>
    public class SensorDirection : IdentifiedObject
    {
        private double _Hz;
        private double _V;
        private double _NiHz;
        private double _NiV;
        private int _CompensatorState;

        /// <summary>
        /// Actual horizontal angle [rad] (12 digit real as ASCII).
        /// </summary>
        public virtual double Hz { get { return _Hz; } set { _Hz = value; } }
        /// <summary>
        /// Actual vertical angle [rad] (12 digit real as ASCII).
        /// </summary>
        public virtual double V { get { return _V; } set { _V = value; } }
        /// <summary>
        /// Actual horizontal angle of the longitudinal compensator sensor [rad] (12 digit real as ASCII).
        /// </summary>
        public virtual double NiHz { get { return _NiHz; } set { _NiHz = value; } }
        /// <summary>
        /// Actual vertical angle of the transversal compensator sensor [rad] (12 digit real as ASCII).
        /// </summary>
        public virtual double NiV { get { return _NiV; } set { _NiV = value; } }
        /// <summary>
        /// The current state of the inclination sensor.
        /// </summary>
        public virtual int CompensatorState { get { return _CompensatorState; } set { _CompensatorState = value; } }

        /// <summary>
        /// Creates a new instance of this <see cref="SensorDirection"/>.
        /// </summary>
        public SensorDirection() : this(double.NaN, double.NaN, double.NaN, double.NaN, 5)
        {
        }

        /// <summary>
        /// Creates a new instance of this <see cref="SensorDirection"/>.
        /// </summary>
        public SensorDirection(double p_Hz, double p_V, double p_NiHz, double p_NiV, int p_CompensatorState)
        {
            _Hz = p_Hz;
            _V = p_V;
            _NiHz = p_NiHz;
            _NiV = p_NiV;
            _CompensatorState = p_CompensatorState;
        }

        /// <summary>
        /// Gets a clone of this <see cref="SensorDirection"/>.
        /// </summary>
        public virtual SensorDirection Clone()
        {
            // The clone keeps the same Guid, so it compares equal to the original.
            return (SensorDirection)this.MemberwiseClone();
        }

        /// <summary>
        /// Returns a new instance of <see cref="SensorDirection"/> that is in the face one projection.
        /// </summary>
        public virtual SensorDirection GetInFaceOne()
        {
            var v = Angle.NormalAbsolute(_V);
            var niV = Angle.NormalAbsolute(_NiV);

            var hz = Angle.NormalAbsolute(_Hz);
            var NiHz = Angle.NormalAbsolute(_NiHz);
            // A V past π means face Two. Turning Hz by π and mirroring V gives the same direction
            // in face One. For example, Hz 10° and V 270° become Hz 190° and V 90°.
            if (v > System.Math.PI)
            {
                hz = Angle.NormalAbsolute(_Hz + System.Math.PI);
                v = Angle.NormalAbsolute(-v);
            }
            // The Ni pair is folded the same way, on its own and regardless of Hz and V.
            if (niV > System.Math.PI)
            {
                NiHz = Angle.NormalAbsolute(_NiHz + System.Math.PI);
                niV = Angle.NormalAbsolute(-niV);
            }
            return new SensorDirection(hz, v, NiHz, niV, _CompensatorState);
        }
    }
}
