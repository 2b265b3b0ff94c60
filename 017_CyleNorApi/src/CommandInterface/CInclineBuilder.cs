/*
 * Fills one SensorIncline from the identifier:value pairs of an inclination measurement response.
 * The parser feeds each pair to Consolidate and then takes the object with GetResult, which
 * detaches it so the builder is used once.
 */
using System;
using CyleNor.Api.GeoMath;
using CyleNor.Api.HardwareInterface;

namespace CyleNor.Api.CommandInterface
{
    internal class CInclineBuilder : IResultBuilder
    {
        private SensorIncline _Incline;

        /// <summary>
        /// p_RawValues is only passed on to SensorIncline; the identifiers accepted below are the
        /// same either way.
        /// </summary>
        public CInclineBuilder(bool p_RawValues)
        {
            _Incline = new SensorIncline(p_RawValues);
        }

        public object GetResult()
        {
            SensorIncline retObj;
            retObj = _Incline;
            _Incline = null;

            return retObj;
        }

        public void Consolidate(EDataIdentifier p_Id, CToken p_Token)
        {
            switch (p_Id)
            {
                case EDataIdentifier.IHz:
                    _Incline.IHz = GetValue(p_Token);
                    break;
                case EDataIdentifier.ILen:
                // Raw and non-raw identifiers write the same property, so whichever pair comes
                // later in the response overwrites the earlier one.
                case EDataIdentifier.ILRaw:
                    _Incline.ILen = GetValue(p_Token);
                    break;
                case EDataIdentifier.ICross:
                case EDataIdentifier.ICRaw:
                    _Incline.ICross = GetValue(p_Token);
                    break;
                case EDataIdentifier.IState:
                    // The compensator state is stored as a plain int, unlike CSensorPointBuilder,
                    // which casts it to InclinationPlaneState.
                    int state = p_Token.GetIntValue();
                    _Incline.CompensatorState = state;
                    break;
                default:
                    throw new ExceptionCommandInterface(Enum.GetName(typeof(EDataIdentifier), p_Id), 0);
            }
        }

        private double GetValue(CToken p_Token)
        {
            double value;

            switch (p_Token.Kind)
            {
                case ETokenKind.real:
                    value = p_Token.GetDoubleValue();
                    break;
                case ETokenKind.integer:
                    value = p_Token.GetIntValue();
                    break;
                default:
                    throw new ExceptionCommandInterface(Enum.GetName(typeof(ETokenKind), p_Token.Kind), 0);
            }

            return value;
        }
    }
}
