/*
 * Collects the horizontal and vertical angle values of an angle measurement response into one
 * SensorDirection. The parser calls Consolidate once for each identifier:value pair it reads, then
 * calls GetResult once to take the filled object. Both methods share the single _Direction
 * instance created in the constructor.
 */
using System;
using CyleNor.Api.GeoMath;
using CyleNor.Api.HardwareInterface;

namespace CyleNor.Api.CommandInterface
{
    internal class CDirectionBuilder : IResultBuilder
    {
        private SensorDirection _Direction;

        public CDirectionBuilder()
        {
            _Direction = new SensorDirection();
        }

        public object GetResult()
        {
            SensorDirection retObj;
            retObj = _Direction;
            // Clearing the field hands the object over only once: a later GetResult returns null
            // and a later Consolidate fails with a NullReferenceException, so each builder serves
            // a single response.
            _Direction = null;

            return retObj;
        }

        public void Consolidate(EDataIdentifier p_Id, CToken p_Token)
        {
            switch (p_Id)
            {
                case EDataIdentifier.Hz:
                    _Direction.Hz = GetValue(p_Token);
                    break;
                case EDataIdentifier.V:
                    _Direction.V = GetValue(p_Token);
                    break;
                case EDataIdentifier.NiHz:
                    _Direction.NiHz = GetValue(p_Token);
                    break;
                case EDataIdentifier.NiV:
                    _Direction.NiV = GetValue(p_Token);
                    break;
                case EDataIdentifier.IState:
                    int state = p_Token.GetIntValue();
                    _Direction.CompensatorState = state;
                    break;
                default:
                    // Identifiers outside this set, such as a distance, are rejected with the
                    // identifier name and position 0.
                    throw new ExceptionCommandInterface(Enum.GetName(typeof(EDataIdentifier), p_Id), 0);
            }
        }

        /// <summary>
        /// Accepts integer or real tokens and widens integers, so 5 becomes 5.0; string tokens
        /// throw.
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
