/*
 * A settings item that stores a plain number in user settings but shows it as a
 * LinearMeasurementValue on the collector.
 */
using Falcon.Core.Attributes;
using Falcon.Core.Interfaces;
using Falcon.Core.Reflection;
using System;
using System.Linq.Expressions;

namespace Falcon.Core.Entities.Settings
{
	public class LinearMeasurementSettingItem<T> : SettingsItem<T>
	{
		public LinearMeasurementSettingItem(int weight, T instance, Expression<Func<UserSettings, object>> userSettingsExpression, Expression<Func<T, object>> settingCollectorExpression) : base(weight, instance, userSettingsExpression, settingCollectorExpression)
		{
		}

		protected override void ReadValueImpl(IUserSettingManager userSettings)
		{
			var settingValue = Reflector.GetProperty(_userSettingsExpression).GetValue(GetSettingsObject(userSettings), null);
			double value;
			var linearValue = LinearMeasurementValue.CreateStandard(0);
			// The stored value is parsed from its text with the current culture. For example, 2.5
			// becomes CreateStandard(2.5), while text that does not parse falls back to
			// CreateStandard(0). A null stored value throws on ToString.
			if (double.TryParse(settingValue.ToString(),out value))
			{
				linearValue = LinearMeasurementValue.CreateStandard(value);
			}
			Reflector.GetProperty(_settingCollectorExpression).SetValue(_instance, linearValue, null);
		}

		protected override void WriteValueImpl(IUserSettingManager userSettings)
		{
			var settingValue = Reflector.GetProperty(_settingCollectorExpression).GetValue(_instance, null);
			var linearValue = settingValue as LinearMeasurementValue;
			// If the collector holds null or some other type, the write is skipped and the stored
			// number stays as it was.
			if (linearValue == null) return;
			// Only the numeric Value is written back, not the measurement object.
			Reflector.GetProperty(_userSettingsExpression).SetValue(GetSettingsObject(userSettings), linearValue.Value, null);
		}
	}
}
