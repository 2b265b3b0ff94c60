using System.Text;

namespace CyleNor.Api.GeoMath
{
    /// <summary>
    /// contains values of sensor compensators.
    /// </summary>
    public class SensorIncline
    {
        private bool _Raw;
        private double _IHz;
        private double _ILen;
        private double _ICross;
        private int _CompensatorState;

        /// <summary>
        /// Indicates if this <see cref="SensorIncline"/> instance contains raw values.
        /// </summary>
        public bool Raw { get { return _Raw; } }
        /// <summary>
        /// Value of the inclination in the direction of the V axis. 
        /// if <see cref="Raw"/> is false then [rad] ([double],F3). 
        /// If <see cref="Raw"/> is true then: Inclination measured by dual axis compensator with respect to its x axis [rad] (24 digit real as ASCII).
        /// </summary>
        public virtual double IHz { get { return _IHz; } set { _IHz = value; } }
        /// <summary>
        /// Value of the inclination in the direction of the Hz axis. 
        /// if <see cref="Raw"/> is false then [rad] ([double],F3). 
        /// If <see cref="Raw"/> is true then: Inclination measured by dual axis compensator with respect to its Y axis [rad] (24 digit real as ASCII).
        /// </summary>
        public virtual double ILen { get { return _ILen; } set { _ILen = value; } }
        /// <summary>
        /// Value of the inclination at right angles to the direction of the Hz axis. 
        /// if <see cref="Raw"/> is false then [rad] ([double],F3). 
        /// If <see cref="Raw"/> is true then: Inclination [rad] (24 digit real as ASCII).
        /// </summary>
        public virtual double ICross { get { return _ICross; } set { _ICross = value; } }
        /// <summary>
        /// The current state of the inclination sensor.
        /// </summary>
        public virtual int CompensatorState { get { return _CompensatorState; } set { _CompensatorState = value; } }

        /// <summary>
        /// Creates a new instance.
        /// </summary>
        /// <param name="p_RawValues">Values are raw [true | false].</param>
        public SensorIncline(bool p_RawValues) : this(double.NaN, double.NaN, double.NaN, 5, p_RawValues)
        {
        }

        /// <summary>
        /// Creates a new instance.
        /// </summary>
        public SensorIncline(double p_IHz, double p_ILen, double p_ICross, int p_CompensatorState, bool p_RawValues)
        {
            // Raw only changes the labels used in ToString; the stored values are treated the same
            // either way.
            _Raw = p_RawValues;
            _IHz = p_IHz;
            _ILen = p_ILen;
            _ICross = p_ICross;
            _CompensatorState = p_CompensatorState;
        }

        /// <summary>
        /// Text representation of this <see cref="SensorIncline"/>.
        /// </summary>
        /// <returns>A <see cref="String"/> that represents this <see cref="SensorIncline"/>.</returns>
        public override string ToString()
        {
            var text = new StringBuilder("IHz=");
            text.Append(_IHz.ToString("F3"));
            // The raw form leaves out the compensator state.
            if (_Raw)
            {
                text.Append(" ILRaw=");
                text.Append(_ILen.ToString("F3"));
                text.Append(" ICRaw=");
                text.Append(_ICross.ToString("F3"));
            }
            else
            {
                text.Append(" ILen=");
                text.Append(_ILen.ToString("F3"));
                text.Append(" ICross=");
                text.Append(_ICross.ToString("F3"));
                text.Append(" IState=");
                text.Append(_CompensatorState.ToString());
            }
            return text.ToString();
        }
    }
}
