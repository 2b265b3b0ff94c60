using System;
using System.Collections.Generic;
using CyleNor.Api.HardwareInterface;

namespace CyleNor.Api.CommandInterface
{
    /// <summary>
    /// Collects the motor status and return codes of a "gms" reply, keyed by their identifier.
    /// </summary>
    internal class CMotorStatusBuilder : IResultBuilder
    {
        private Dictionary<EDataIdentifier, int> _Status;

        public CMotorStatusBuilder()
        {
            _Status = new Dictionary<EDataIdentifier, int>();
        }

        public object GetResult()
        {
            Dictionary<EDataIdentifier, int> retObj = _Status;
            _Status = null;

            return retObj;
        }

        public void Consolidate(EDataIdentifier p_Id, CToken p_Token)
        {
            switch (p_Id)
            {
                case EDataIdentifier.HzMotStat:
                case EDataIdentifier.VMotStat:
                case EDataIdentifier.HzMotRc:
                case EDataIdentifier.VMotRc:
                    _Status[p_Id] = p_Token.GetIntValue();
                    break;
                default:
                    throw new ExceptionCommandInterface(Enum.GetName(typeof(EDataIdentifier), p_Id), 0);
            }
        }
    }
}
