/*
 * Gathers the outgoing email account fields for the EMail category and binds each one to a
 * property of the SendEmailSettings object nested in user settings. For each field, GetSettings
 * builds a SettingsItem that copies the value between that nested object and this instance.
 */
using Falcon.Core.Attributes;
using Falcon.Core.Interfaces;
using System.Collections.Generic;

namespace Falcon.Core.Entities.Settings
{
	public class EmailSettings : IContainSettingItems
	{
		public SettingsCategory Category { get { return SettingsCategory.Common.EMail; } }

		public List<ISettingsItem> GetSettings()
		{
			var list = new List<ISettingsItem>();
			// GetSettingsObject is replaced because the bound property lives on SendEmailSettings
			// rather than directly on UserSettings. Without this, the value would be read from and
			// written to the wrong object. The collector lambda ignores its parameter. Only the
			// property it names is used, and it is applied to this instance.
			var displayNameItem = new SettingsItem<EmailSettings>(100, this, settings => settings.SendEmailSettings.DisplayName, settigns => DisplayName)
			{
				GetSettingsObject = (manager) => manager.Settings.SendEmailSettings
			};
			list.Add(displayNameItem);
			var userNameItem = new SettingsItem<EmailSettings>(110, this, settings => settings.SendEmailSettings.UserName, settigns => UserName)
			{
				GetSettingsObject = (manager) => manager.Settings.SendEmailSettings
			};
			list.Add(userNameItem);
			var emailAddressItem = new SettingsItem<EmailSettings>(120, this, settings => settings.SendEmailSettings.EmailAddress, settigns => EmailAddress)
			{
				GetSettingsObject = (manager) => manager.Settings.SendEmailSettings
			};
			list.Add(emailAddressItem);
			// The Password property is bound to RealPassword, not to a property of the same name.
			// Its weight of 120 repeats the email address weight, so weight alone does not decide
			// which of the two comes first.
			var passwordItem = new SettingsItem<EmailSettings>(120, this, settings => settings.SendEmailSettings.RealPassword, settigns => Password)
			{
				GetSettingsObject = (manager) => manager.Settings.SendEmailSettings
			};
			list.Add(passwordItem);
			var stmpServerItem = new SettingsItem<EmailSettings>(130, this, settings => settings.SendEmailSettings.SMTPServer, settigns => SMTPServer)
			{
				GetSettingsObject = (manager) => manager.Settings.SendEmailSettings
			};
			list.Add(stmpServerItem);
			// Port is an int on this side, so the value copied through reflection has to be
			// assignable to int in both directions.
			var portItem = new SettingsItem<EmailSettings>(140, this, settings => settings.SendEmailSettings.Port, settigns => Port)
			{
				GetSettingsObject = (manager) => manager.Settings.SendEmailSettings
			};
			list.Add(portItem);
			var secureItem = new SettingsItem<EmailSettings>(150, this, settings => settings.SendEmailSettings.Secure, settigns => Secure)
			{
				GetSettingsObject = (manager) => manager.Settings.SendEmailSettings
			};
			list.Add(secureItem);
			return list;
		}

		[Value(Label = "Display Name:")]
		public string DisplayName { get; set; }

		[Value(Label = "User Name:")]
		public string UserName { get; set; }

		[Value(Label = "EMail Address:")]
		public string EmailAddress { get; set; }

		[Value(Label = "Password:", Mask=true)]
		public string Password { get; set; }

		[Value(Label = "SMTP Server:")]
		public string SMTPServer { get; set; }

		[Value(Label = "Port:")]
		public int Port { get; set; }

		[Boolean(Label = "Secure:")]
		public bool Secure { get; set; }
	}
}
