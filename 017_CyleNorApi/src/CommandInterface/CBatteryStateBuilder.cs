using System;
using CyleNor.Api.HardwareInterface;

namespace CyleNor.Api.CommandInterface
{
    /// <summary>
    /// Fills SensorBatteryState from a "gb" reply: the voltage (BatV) and the charging level in
    /// percent (BatS).
    /// </summary>
    internal class CBatteryStateBuilder : IResultBuilder
    {
        private SensorBatteryState _BatteryState;

        public CBatteryStateBuilder()
        {
            _BatteryState = new SensorBatteryState();
        }

        public object GetResult()
        {
            SensorBatteryState retObj = _BatteryState;
            _BatteryState = null;

            return retObj;
        }

        public void Consolidate(EDataIdentifier p_Id, CToken p_Token)
        {
            switch (p_Id)
            {
                case EDataIdentifier.BatV:
                    _BatteryState.Voltage = p_Token.GetDoubleValue();
                    break;
                case EDataIdentifier.BatS:
                    _BatteryState.ChargingLevel = p_Token.GetIntValue();
                    break;
                default:
                    throw new ExceptionCommandInterface(Enum.GetName(typeof(EDataIdentifier), p_Id), 0);
            }
        }
    }
}
