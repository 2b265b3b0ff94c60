/*
 * Fills one SensorPoint, with angles plus distance, from the identifier:value pairs of a polar
 * measurement response. Consolidate stores each pair in the shared _SensorPoint, and GetResult
 * hands it over and clears the field, so the builder serves one response.
 */
using System;
using CyleNor.Api.GeoMath;
using CyleNor.Api.HardwareInterface;

namespace CyleNor.Api.CommandInterface
{
    internal class CSensorPointBuilder : IResultBuilder
    {
        private SensorPoint _SensorPoint;

        public CSensorPointBuilder()
        {
            _SensorPoint = new SensorPoint();
        }

        public object GetResult()
        {
            SensorPoint retObj;
            retObj = _SensorPoint;
            _SensorPoint = null;

            return retObj;
        }

        public void Consolidate(EDataIdentifier p_Id, CToken p_Token)
        {
            switch (p_Id)
            {
                case EDataIdentifier.Hz:
                    _SensorPoint.Hz = GetValue(p_Token);
                    break;
                case EDataIdentifier.V:
                    _SensorPoint.V = GetValue(p_Token);
                    break;
                case EDataIdentifier.Dist:
                    _SensorPoint.Dist = GetValue(p_Token);
                    break;
                case EDataIdentifier.NiHz:
                    _SensorPoint.NiHz = GetValue(p_Token);
                    break;
                case EDataIdentifier.NiV:
                    _SensorPoint.NiV = GetValue(p_Token);
                    break;
                case EDataIdentifier.IState:
                    // The integer state is cast straight to InclinationPlaneState; a number with
                    // no named member is kept as is, since enum casts do not check.
                    InclinationPlaneState state = (InclinationPlaneState)p_Token.GetIntValue();
                    _SensorPoint.CompensatorState = state;
                    break;
                default:
                    // Identifiers not handled here, such as the raw inclination ones, throw with
                    // the identifier name.
                    throw new ExceptionCommandInterface(Enum.GetName(typeof(EDataIdentifier), p_Id), 0);
            }
        }

        /// <summary>
        /// Integer values are widened to double, so a distance sent as 12 is stored as 12.0; other
        /// token kinds throw.
        /// </summary>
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
