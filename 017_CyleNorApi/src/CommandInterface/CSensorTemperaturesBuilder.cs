using System;
using CyleNor.Api.HardwareInterface;

namespace CyleNor.Api.CommandInterface
{
    /// <summary>
    /// Fills SensorTemperatures from a "gt" reply; a temperature not in the reply stays NaN.
    /// </summary>
    internal class CSensorTemperaturesBuilder : IResultBuilder
    {
        private SensorTemperatures _Temperatures;

        public CSensorTemperaturesBuilder()
        {
            _Temperatures = new SensorTemperatures();
        }

        public object GetResult()
        {
            SensorTemperatures retObj = _Temperatures;
            _Temperatures = null;

            return retObj;
        }

        public void Consolidate(EDataIdentifier p_Id, CToken p_Token)
        {
            switch (p_Id)
            {
                case EDataIdentifier.HzTemp:
                    _Temperatures.HzSensor = p_Token.GetDoubleValue();
                    break;
                case EDataIdentifier.VTemp:
                    _Temperatures.VSensor = p_Token.GetDoubleValue();
                    break;
                case EDataIdentifier.EdmTemp:
                    _Temperatures.EdmSensor = p_Token.GetDoubleValue();
                    break;
                default:
                    throw new ExceptionCommandInterface(Enum.GetName(typeof(EDataIdentifier), p_Id), 0);
            }
        }
    }
}
