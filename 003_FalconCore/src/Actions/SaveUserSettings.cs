/*
 * On application exit, writes the user settings to settings.json in the user data directory and
 * the profile keys to profiles.json in the secret data directory, the two files LoadUserSettings
 * reads at the next start. Before writing, each profile key is adjusted to the current time and
 * the save time is stamped. The plain mail password is also replaced by its marked, encrypted
 * form.
 */
using Falcon.Core.Engine;
using Falcon.Core.Events;
using Falcon.Core.Interfaces;
using Raven.Abstractions.Extensions;
using Newtonsoft.Json;
using System;
using System.IO;
using System.Text;

namespace Falcon.Core.Actions
{
    public class SaveUserSettings : Handles<ApplicationExit>
    {
        private readonly IUserSettingManager _settingsManager;
        private readonly IProvideVersionInformation _versionInformation;
        private readonly ILicenseKeyUtility _licenseKeyUtility;

        public SaveUserSettings(IUserSettingManager settingsManager, IProvideVersionInformation versionInformation,
            ILicenseKeyUtility licenseKeyUtility)
        {
            _settingsManager = settingsManager;
            _versionInformation = versionInformation;
            _licenseKeyUtility = licenseKeyUtility;
        }

        public void Handle(ApplicationExit args)
        {
            // Skips saving entirely when no settings are held.
            if (_settingsManager.Settings == null)
            {
                return;
            }

            // Requires a non-null ProfileKeys list; each key is adjusted in place.
            foreach (var profileKey in _settingsManager.Settings.ProfileKeys)
            {
                profileKey.AdjustForDate(DateTime.Now);
            }

            var outputFilePath = Path.Combine(_versionInformation.UserDataDirectory, "settings.json");
            var secretFilePath = Path.Combine(_versionInformation.SecretDataDirectory, "profiles.json");

            _settingsManager.Settings.UpdateLastSaveTime();

            var settings = _settingsManager.Settings;
            if (settings.SendEmailSettings != null && settings.SendEmailSettings.RealPassword != null)
            {
                settings.SendEmailSettings.Password = $"SECRET-PASSWORD-{_licenseKeyUtility.Encrypt(settings.SendEmailSettings.RealPassword, "SECRET-PASSWORD")}";
                // Clearing RealPassword keeps the plain value out of the written JSON, and it
                // stays null in memory afterwards.
                settings.SendEmailSettings.RealPassword = null;
            }

            var serializer = JsonExtensions.CreateDefaultJsonSerializer();

            serializer.Formatting = Formatting.Indented;
            serializer.TypeNameHandling = TypeNameHandling.Auto;

            var sb = new StringBuilder();
            serializer.Serialize(new JsonTextWriter(new StringWriter(sb)), _settingsManager.Settings);
            File.WriteAllText(outputFilePath, sb.ToString());

            var sb2 = new StringBuilder();
            // The same serializer writes the key list on its own to the secret file.
            serializer.Serialize(new JsonTextWriter(new StringWriter(sb2)), _settingsManager.Settings.ProfileKeys);
            File.WriteAllText(secretFilePath, sb2.ToString());
        }
    }
}
