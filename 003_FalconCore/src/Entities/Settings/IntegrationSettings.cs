/*
 * Exposes on/off switches for the external integrations. Each switch is bound to a flag on the
 * Integrations object nested in user settings.
 */
using Falcon.Core.Attributes;
using Falcon.Core.Interfaces;
using System.Collections.Generic;

namespace Falcon.Core.Entities.Settings
{
	public class IntegrationSettings : IContainSettingItems
	{
		public SettingsCategory Category { get { return SettingsCategory.Common.Integrations; } }

		public List<ISettingsItem> GetSettings()
		{
			var list = new List<ISettingsItem>();
			// GetSettingsObject points at manager.Settings.Integrations, because the bound flags
			// live there and not on UserSettings itself.
			var enableCabinetVisionItem = new SettingsItem<IntegrationSettings>(100, this, settings => settings.Integrations.CabinetVisionEnabled, settigns => EnableCabinetVision)
			{
				GetSettingsObject = (manager) => manager.Settings.Integrations
			};
			list.Add(enableCabinetVisionItem);
			// Enable2020 is bound to the A2020Enabled flag. All three items share weight 100, so
			// weight gives no fixed order among them.
			var enableAdvantageItem = new SettingsItem<IntegrationSettings>(100, this, settings => settings.Integrations.A2020Enabled, settigns => Enable2020)
			{
				GetSettingsObject = (manager) => manager.Settings.Integrations
			};
			list.Add(enableAdvantageItem);
			var enableMicroVellumItem = new SettingsItem<IntegrationSettings>(100, this, settings => settings.Integrations.MicrovellumEnabled, settigns => EnableMicrovellum)
			{
				GetSettingsObject = (manager) => manager.Settings.Integrations
			};
			list.Add(enableMicroVellumItem);
			
			return list;
		}

		[Boolean(Label="Cabinet Vision")]
		public bool EnableCabinetVision { get; set; }
		[Boolean(Label = "2020")]
		public bool Enable2020 { get; set; }
		[Boolean(Label = "Microvellum")]
		public bool EnableMicrovellum { get; set; }
	}
}
