/*
 * Parses a positioning command's parameters into a horizontal and a vertical target angle, plus a
 * flag that says whether the angles are corrected, and exposes them to subclasses. The constructor
 * sets each axis to NaN until a parameter fills it. AxesToMove and Angle then read those same
 * fields, so NaN is the shared sign that an axis is not to move.
 */
#region References

using System;
using System.Collections.Generic;
using CyleNor.Api.HardwareInterface;

#endregion

namespace CyleNor.Api.CommandInterface
{
    internal abstract class CCmdPosition : CCmd
    {
        /// <summary>
        /// The horizontal angle and _VAngle stay NaN when no parameter names that axis, and
        /// AxesToMove depends on this.
        /// </summary>
        double _HzAngle;
        protected double _VAngle;
        /// <summary>
        /// Whichever axis is parsed last sets this, so the vertical parameter decides it when both
        /// axes are given.
        /// </summary>
        private PositioningAngle _AngleType;

        /// <summary>
        /// Returns the stored angle, which is NaN for an axis that was not given; any enum value
        /// other than the two axes throws.
        /// </summary>
        public double Angle(PositioningAxis p_Axis)
        {
            double l_retVal;
            switch (p_Axis)
            {
                case PositioningAxis.Horizontal:
                    l_retVal = _HzAngle;
                    break;
                case PositioningAxis.Vertical:
                    l_retVal = _VAngle;
                    break;
                default:
                       throw new ArgumentOutOfRangeException("p_Axis", p_Axis, "must be either " + Enum.GetName(typeof(PositioningAxis), PositioningAxis.Horizontal) + " or " + Enum.GetName(typeof(PositioningAxis), PositioningAxis.Vertical));
            }
            return l_retVal;
        }

        public List<PositioningAxis> AxesToMove
        {
            get
            {
                // A new list is built on every read, with Horizontal first, so callers always get
                // the axes in the same order.
                var l_Axes = new List<PositioningAxis>();
                if (!double.IsNaN(_HzAngle)) l_Axes.Add(PositioningAxis.Horizontal);
                if (!double.IsNaN(_VAngle)) l_Axes.Add(PositioningAxis.Vertical);
                return l_Axes;
            }
        }

        public PositioningAngle AngleType { get { return _AngleType; } }

        //#######################################################################

        public CCmdPosition(string p_CommandStr, ECommand p_Command, Dictionary<EDataIdentifier, CToken> p_Params)
            : base(p_CommandStr, p_Command, p_Params)
        {
            // Buddle up incoming parameters and check the correctness of these values
            _HzAngle = double.NaN;
            _VAngle = double.NaN;

            // Only one or two parameters are accepted; any other count throws before an angle is
            // read.
            if (p_Params.Count > 2 || p_Params.Count < 1)
            {
                throw new ExceptionCommandInterface(p_Params.ToString(), 0);
            }
            // At least one of the four angle keys must be present; other keys pass here as long as
            // the count check passed.
            if (!p_Params.ContainsKey(EDataIdentifier.Hz) && !p_Params.ContainsKey(EDataIdentifier.V) && !p_Params.ContainsKey(EDataIdentifier.NiHz) && !p_Params.ContainsKey(EDataIdentifier.NiV))
            {
                throw new ExceptionCommandInterface(p_Params.ToString(), 0);
            }

            // Funktionsaufruf mit [Hz und/oder V]
            if (p_Params.ContainsKey(EDataIdentifier.Hz))
            {
                // A corrected key wins over its not-corrected counterpart, so if both Hz and NiHz
                // arrive, NiHz is ignored.
                _HzAngle = p_Params[EDataIdentifier.Hz].GetDoubleValue();
                _AngleType = PositioningAngle.Corrected;
            }
            else
            {
                if (p_Params.ContainsKey(EDataIdentifier.NiHz))
                {
                    _HzAngle = p_Params[EDataIdentifier.NiHz].GetDoubleValue();
                    _AngleType = PositioningAngle.NotCorrected;
                }
            }

            // This is parsed after the horizontal axis and overwrites _AngleType, so Hz=10 with
            // NiV=5 gives angles 10 and 5 with AngleType NotCorrected.
            if (p_Params.ContainsKey(EDataIdentifier.V))
            {
                _VAngle = p_Params[EDataIdentifier.V].GetDoubleValue();
                _AngleType = PositioningAngle.Corrected;
            }
            else
            {
                if (p_Params.ContainsKey(EDataIdentifier.NiV))
                {
                    _VAngle = p_Params[EDataIdentifier.NiV].GetDoubleValue();
                    _AngleType = PositioningAngle.NotCorrected;
                }
            }
        }
    }
}
