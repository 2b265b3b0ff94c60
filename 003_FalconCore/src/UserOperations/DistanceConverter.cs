/*
 * Converts lengths between a common internal value and the user's chosen linear unit, and formats
 * them as text. Each call looks up the unit again from the user settings, so a change to the
 * linear unit id takes effect on the next call without rebuilding the converter.
 */
using Falcon.Core.Entities;
using Falcon.Core.Interfaces;

namespace Falcon.Core.UserOperations
{
    public class DistanceConverter : IDistanceConverter
    {
        private readonly IUserSettingManager _userSettings;

        public DistanceConverter(IUserSettingManager userSettings)
        {
            _userSettings = userSettings;
        }

        public string GetLinearMesurement(double length)
        {
            return GetLinearUnitOfMeasure().GetLinearMesurement(length);
        }

        public double GetCommanValue(double value)
        {
            return GetLinearUnitOfMeasure().GetCommanValue(value);
        }

        public double GetUserValue(double commonValue)
        {
            return GetLinearUnitOfMeasure().GetUserValue(commonValue);
        }

        private UnitOfMeasure GetLinearUnitOfMeasure()
        {
            return UnitOfMeasure.GetUnit(_userSettings.Settings.Units.LinearUnitOfMeasureId);
        }
    }
}
