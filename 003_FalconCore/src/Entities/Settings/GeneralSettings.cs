/*
 * Exposes the general user options, snap distance and auto-save interval. Each option is bound to
 * a property directly on UserSettings.
 */
using Falcon.Core.Attributes;
using Falcon.Core.Interfaces;
using System.Collections.Generic;


namespace Falcon.Core.Entities.Settings
{
	public class GeneralSettings : IContainSettingItems
	{

		public SettingsCategory Category { get { return SettingsCategory.Common.General; } }

		public List<ISettingsItem> GetSettings()
		{
			var list = new List<ISettingsItem>();
			// The stored SnapToDistance number is turned into a LinearMeasurementValue when read,
			// and only its Value is written back. Both items share weight 100.
			list.Add(new LinearMeasurementSettingItem<GeneralSettings>(100, this, settings => settings.SnapToDistance, settings => settings.SnapToPointDistance));
			list.Add(new SettingsItem<GeneralSettings>(100, this, settings => settings.AutoSaveMinutes, settings => settings.AutoSaveMinutes));
			return list;

		}

		[LinearMeasurementValue(Label = "Snap to Point Distance:")]
		public LinearMeasurementValue  SnapToPointDistance { get; set; }

		/// <summary>
		/// The 1 to 90 range is declared on the attribute. The copy in SettingsItem does not check
		/// it.
		/// </summary>
		[Numeric(Label="Auto Save Minutes:", MinValue = 1, MaxValue = 90)]
		public int AutoSaveMinutes { get; set; }
	}
}
