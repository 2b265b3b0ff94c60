/*
 * A job details item that never loads or saves. Because ReadValue is overridden without calling
 * the base, _valueRead stays false, so the base WriteValue always returns early. The empty Impl
 * overrides only matter if they are called directly.
 */
using Falcon.Core.Interfaces;
using System;
using System.Linq.Expressions;

namespace Falcon.Core.Entities.Settings
{
	public class NotBoundJobDetailsItem<T> : JobDetailsItem<T>
	{
		public NotBoundJobDetailsItem(int weight, T instance, Expression<Func<JobDatails, object>> jobSettingsExpression, Expression<Func<T, object>> settingCollectorExpression) : base(weight, instance, jobSettingsExpression, settingCollectorExpression)
		{
		}

		public override void ReadValue(IProvideJobData jobDetails)
		{
			//do nothing
		}

		protected override void ReadValueImpl(IProvideJobData userSettings)
		{
			//do nothing
		}

		protected override void WriteValueImpl(IProvideJobData userSettings)
		{
			//do nothing
		}
	}
}
