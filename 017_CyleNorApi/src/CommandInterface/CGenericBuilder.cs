using System;
using System.Collections.Generic;
using CyleNor.Api.HardwareInterface;

namespace CyleNor.Api.CommandInterface
{
    /// <summary>
    /// Keeps the id:value pairs of a data reply ("get", "pin", "puk", "gf"). A reply with one pair
    /// gives its value; a reply with several gives the values keyed by their identifier.
    /// </summary>
    internal class CGenericBuilder : IResultBuilder
    {
        private Dictionary<EDataIdentifier, object> _Values;

        public CGenericBuilder()
        {
            _Values = new Dictionary<EDataIdentifier, object>();
        }

        /// <summary>
        /// Single-use like the other builders: the values are handed over and dropped.
        /// </summary>
        public object GetResult()
        {
            Dictionary<EDataIdentifier, object> values = _Values;
            _Values = null;

            if (values.Count == 1)
            {
                foreach (object value in values.Values)
                {
                    return value;
                }
            }
            return values;
        }

        /// <summary>
        /// The LED words are flag sets and come as ushort, the operating times as double; any other
        /// value keeps the type of its token (int, double or string). A repeated id overwrites.
        /// </summary>
        public void Consolidate(EDataIdentifier p_Id, CToken p_Token)
        {
            object value;

            switch (p_Id)
            {
                case EDataIdentifier.LedSe:
                case EDataIdentifier.LedW:
                    value = p_Token.GetUInt16Value();
                    break;
                case EDataIdentifier.HTime:
                case EDataIdentifier.RTime:
                    value = p_Token.GetDoubleValue();
                    break;
                default:
                    switch (p_Token.Kind)
                    {
                        case ETokenKind.integer:
                            value = p_Token.GetIntValue();
                            break;
                        case ETokenKind.real:
                            value = p_Token.GetDoubleValue();
                            break;
                        case ETokenKind.str:
                            value = p_Token.GetStringValue();
                            break;
                        default:
                            throw new ExceptionCommandInterface(Enum.GetName(typeof(ETokenKind), p_Token.Kind), 0);
                    }
                    break;
            }

            _Values[p_Id] = value;
        }
    }
}
