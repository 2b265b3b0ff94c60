/*
 * A settings item whose read and write steps are both empty. The collector property is never
 * filled from user settings, and edits are never written back. The base ReadValue still marks the
 * item as read.
 */
using Falcon.Core.Interfaces;
using System;
using System.Linq.Expressions;

namespace Falcon.Core.Entities.Settings
{
	public class DoNothingSettingItem<T> : SettingsItem<T>
	{

		public DoNothingSettingItem(int weight, T instance, Expression<Func<UserSettings, object>> userSettingsExpression, Expression<Func<T, object>> settingCollectorExpression) : base(weight, instance, userSettingsExpression, settingCollectorExpression)
		{
		}
		protected override void ReadValueImpl(IUserSettingManager userSettings)
		{
			//do nothing
		}

		protected override void WriteValueImpl(IUserSettingManager userSettings)
		{
			//do nothing
		}
	}
}
