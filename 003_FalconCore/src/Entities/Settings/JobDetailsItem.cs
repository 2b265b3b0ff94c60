/*
 * Binds one property of a settings-collector instance to one property of job data and copies
 * values between them through reflection. Each of the two expressions names a property, which
 * Reflector resolves. GetSettingsObject picks the object the job-side property is read from and
 * written to. A write is ignored until a read has happened, so callers read first and then write.
 */
using Falcon.Core.Interfaces;
using Falcon.Core.Reflection;
using System;
using System.Linq.Expressions;

namespace Falcon.Core.Entities.Settings
{
	public class JobDetailsItem<T> : IJobDetailsItem
	{
		public int Weight { get; set; }
		protected readonly T _instance;
		protected readonly Expression<Func<JobDatails, object>> JobSettingsExpression;
		protected readonly Expression<Func<T, object>> _settingCollectorExpression;
		/// <summary>
		/// This flag is set only by ReadValue. It stops WriteValue from pushing an unloaded default
		/// back over the job data.
		/// </summary>
		private bool _valueRead;

		public JobDetailsItem(int weight, T instance, Expression<Func<JobDatails, object>> jobSettingsExpression, Expression<Func<T, object>> settingCollectorExpression)
		{
			_instance = instance;
			JobSettingsExpression = jobSettingsExpression;
			_settingCollectorExpression = settingCollectorExpression;
			Weight = weight;
			// The default target is the JobDetails object of the current job. Callers can replace
			// it through the setter.
			GetSettingsObject = (manager) => manager.GetJobData().JobDetails;
		}
		public Func<IProvideJobData, object> GetSettingsObject { get; set; }

		/// <summary>
		/// Returns the name of the job-side property, resolved from the expression on every access.
		/// </summary>
		public string JobDetailsSettingsExpression => Reflector.GetProperty(JobSettingsExpression).Name;

		public string SettingCollectorExpression => Reflector.GetProperty(_settingCollectorExpression).Name;
		public object Instance { get { return _instance; } }

		/// <summary>
		/// ReadValue is virtual, so a subclass can skip both the read and the setting of
		/// _valueRead. NotBoundJobDetailsItem does this to block writes.
		/// </summary>
		public virtual void ReadValue(IProvideJobData jobDetails)
		{
			ReadValueImpl(jobDetails);
			_valueRead = true;
		}

		protected virtual void ReadValueImpl(IProvideJobData userSettings)
		{
			// Reads the job-side property from the object chosen by GetSettingsObject and assigns
			// that value unchanged to the collector property on the instance.
			var settingValue = Reflector.GetProperty(JobSettingsExpression).GetValue(GetSettingsObject(userSettings), null);
			Reflector.GetProperty(_settingCollectorExpression).SetValue(_instance, settingValue, null);
		}

		public void WriteValue(IProvideJobData userSettings)
		{
			// Without a prior ReadValue, nothing is written.
			if (!_valueRead) return;
			WriteValueImpl(userSettings);
		}

		protected virtual void WriteValueImpl(IProvideJobData userSettings)
		{
			var settingValue = Reflector.GetProperty(_settingCollectorExpression).GetValue(_instance, null);
			Reflector.GetProperty(JobSettingsExpression).SetValue(GetSettingsObject(userSettings), settingValue, null);
		}


	}
}
