/*
 * Exposes the one export option, RemoveControlPoints, in the Export category. It is bound to the
 * ExportOptions object nested in user settings.
 */
using Falcon.Core.Attributes;
using Falcon.Core.Interfaces;
using System.Collections.Generic;

namespace Falcon.Core.Entities.Settings
{
	public class ExportSettings : IContainSettingItems
	{
		public SettingsCategory Category { get { return SettingsCategory.Common.Export; } }

		public List<ISettingsItem> GetSettings()
		{
			var list = new List<ISettingsItem>();
			var removeControlPointsItem = new SettingsItem<ExportSettings>(100, this, settings => settings.ExportOptions.RemoveControlPoints, settings => RemoveControlPoints);
			// This is set after construction because the default target is manager.Settings
			// itself, not ExportOptions.
			removeControlPointsItem.GetSettingsObject = (manager) => manager.Settings.ExportOptions;
			list.Add(removeControlPointsItem);
			return list;
		}

		[Boolean(Label = "Remove Control Points")]
		public bool RemoveControlPoints { get; set; }
	}
}
