/*
 * Offers a choice of laser connection type and a camera address in the Device category.
 * GetSettings first rebuilds the LaserConnections list from the available lasers, then binds both
 * fields directly to UserSettings. The Choice attribute names that list by the string
 * "LaserConnections", so the property name and the DataSource text have to stay in step.
 */
using Falcon.Core.Attributes;
using Falcon.Core.Entities.Enums;
using Falcon.Core.Interfaces;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Falcon.Core.Entities.Settings
{
	public class LaserDetailsSettings : IContainSettingItems
	{
		private readonly IProvideAvailableLasers _availableLasers;

		public LaserDetailsSettings( IProvideAvailableLasers availableLasers)
		{
			_availableLasers = availableLasers;
		}
		public SettingsCategory Category => SettingsCategory.Common.Device;

		public List<ISettingsItem> GetSettings()
		{
			// The list is replaced on every call, so it reflects the lasers available at the time
			// GetSettings runs.
			LaserConnections = new List<ValueDisplayPair>();
			foreach (var laser in _availableLasers.AvailableLaserTypes)
			{
				// Each laser key becomes the stored value. Its label comes from the Display
				// attribute on the laser value.
				LaserConnections.Add(new ValueDisplayPair{ Value = laser.Key, Display =GetDisplayValue(laser.Value) });
			}
			var list = new List<ISettingsItem>();
			list.Add(new SettingsItem<LaserDetailsSettings>(100, this, settings => settings.LaserConnection, settings => settings.LaserConnection));
			list.Add(new SettingsItem<LaserDetailsSettings>(101, this, settings => settings.LPCameraIpAddress, settings => settings.LPCameraIpAddress));
			return list;
		}

		

		[Choice(Label = "Laser Connection:", DataSource = "LaserConnections")]
		public LaserConnectionType LaserConnection { get; set; }

		[Value(Label="LP Camera IP Address")]
		public string LPCameraIpAddress { get; set; }

		

		public List<ValueDisplayPair> LaserConnections { get; set; }

		/// <summary>
		/// Finds the member whose name matches value.ToString() and returns that member's Display
		/// Name if one is present, or the plain name if not. A null value throws on GetType. A
		/// value with no member of that name, such as a combined flag value, throws on name[0].
		/// </summary>
		public static string GetDisplayValue<T>(T value)
		{
			var type = value.GetType();
			var name = type.GetMember(value.ToString());
			var attributes = name[0].GetCustomAttributes(typeof(DisplayAttribute), false) as DisplayAttribute[];
			if (attributes == null) return string.Empty;
			return attributes.Length > 0 ? attributes[0].Name : value.ToString();
		}


	}
}
