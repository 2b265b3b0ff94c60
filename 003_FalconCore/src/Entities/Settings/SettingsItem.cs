/*
 * Binds one property on UserSettings, or on an object reached from the setting manager, to one
 * property of a settings-collector instance, and copies values both ways through reflection.
 * Subclasses change how a value is converted by overriding ReadValueImpl and WriteValueImpl.
 * ReadValue must come before WriteValue, or the write is ignored.
 */
using Falcon.Core.Interfaces;
using Falcon.Core.Reflection;
using System;
using System.Linq.Expressions;

namespace Falcon.Core.Entities.Settings
{
	public class SettingsItem<T> : ISettingsItem
	{
		public int Weight { get; set; }
		protected readonly T _instance;
		protected readonly Expression<Func<UserSettings, object>> _userSettingsExpression;
		protected readonly Expression<Func<T, object>> _settingCollectorExpression;
		/// <summary>
		/// This flag is set after the first read. It keeps WriteValue from overwriting stored
		/// settings with values that were never loaded.
		/// </summary>
		private bool _valueRead;

		public SettingsItem(int weight,T instance, Expression<Func<UserSettings, object>> userSettingsExpression, Expression<Func<T, object>> settingCollectorExpression)
		{
	    _instance = instance;
			_userSettingsExpression = userSettingsExpression;
			_settingCollectorExpression = settingCollectorExpression;
			Weight = weight;
			// By default, the user-side property is read from and written to manager.Settings.
			// Nested groups override this.
			GetSettingsObject = (manager) => manager.Settings;
		}
		public Func<IUserSettingManager, object> GetSettingsObject { get; set; }

		/// <summary>
		/// Despite its name, this returns the name of the user-settings property.
		/// </summary>
		public string JobDetailsSettingsExpression => Reflector.GetProperty(_userSettingsExpression).Name;

		public string SettingCollectorExpression => Reflector.GetProperty(_settingCollectorExpression).Name;
		public object Instnace{get{return _instance;}}

		/// <summary>
		/// Unlike JobDetailsItem, ReadValue is not virtual. A subclass can change the copy but not
		/// the setting of _valueRead.
		/// </summary>
		public void ReadValue(IUserSettingManager userSettings)
		{
			ReadValueImpl(userSettings);
			_valueRead = true;
		}

		protected virtual void ReadValueImpl( IUserSettingManager userSettings)
		{
			var settingValue = Reflector.GetProperty(_userSettingsExpression).GetValue(GetSettingsObject(userSettings), null);
			Reflector.GetProperty(_settingCollectorExpression).SetValue(_instance, settingValue, null);
		}

		public void WriteValue(IUserSettingManager userSettings)
		{
			// Writes only after a successful read.
			if (!_valueRead) return;
			WriteValueImpl(userSettings);
		}

		protected virtual void WriteValueImpl(IUserSettingManager userSettings)
		{
			var settingValue = Reflector.GetProperty(_settingCollectorExpression).GetValue(_instance, null);
			Reflector.GetProperty(_userSettingsExpression).SetValue(GetSettingsObject(userSettings), settingValue, null);
		}
		
		
	}
}
