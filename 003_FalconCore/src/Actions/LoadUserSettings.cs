/*
 * Startup step that builds the user settings, hands them to the settings manager, and then
 * announces them with a UserSettingsLoaded event. Settings come from settings.json in the user
 * data directory when that file is present. Otherwise they come from the first record the document
 * store session returns, and failing that a fresh default is used. Profile keys are then read from
 * profiles.json in the secret data directory inside a finally block and attached to the same
 * settings object. SaveUserSettings writes both files on exit in the matching format, including
 * the marked, encrypted mail password that is decoded here.
 */
using System;
using System.Linq;
using Falcon.Core.Diagnostics;
using Falcon.Core.Engine;
using Falcon.Core.Entities;
using Falcon.Core.Events;
using Falcon.Core.Interfaces;
using Falcon.Core.Persistance;
using System.IO;
using Falcon.Core.Activities;
using Raven.Abstractions.Extensions;
using Newtonsoft.Json;
using TypeNameHandling = Newtonsoft.Json.TypeNameHandling;

namespace Falcon.Core.Actions
{
    public class LoadUserSettings : AbstractApplicationStartupActivity
    {
        private readonly IDiagnosticsLogger _logger;
        private readonly IFalconDocumentStore _documentStore;
        private readonly IUserSettingManager _settingsManager;
        private readonly IProvideVersionInformation _versionInformation;
        private readonly IDisplayUserMessage _userMessage;
        private readonly ILicenseKeyUtility _licenseKeyUtility;

        public LoadUserSettings(IDiagnosticsLogger logger,
            IFalconDocumentStore documentStore, IUserSettingManager settingsManager,
            IUpdateSplashScreenStatus splashScreenStatus, IProvideVersionInformation versionInformation,
            IDisplayUserMessage userMessage, ILicenseKeyUtility licenseKeyUtility) : base(splashScreenStatus)
        {
            _logger = logger;
            _documentStore = documentStore;
            _settingsManager = settingsManager;
            _versionInformation = versionInformation;
            _userMessage = userMessage;
            _licenseKeyUtility = licenseKeyUtility;
        }

        public override string GetDescription()
        {
            return "Loading User Settings";
        }

        public override void HandleStartup(ApplicationStartup args)
        {
            var outputFilePath = Path.Combine(_versionInformation.UserDataDirectory, "settings.json");
            var secreteFilePath = Path.Combine(_versionInformation.SecretDataDirectory, "profiles.json");

            // This default object stays in use when the store session is null, so Initialize still
            // receives settings.
            UserSettings settings = new UserSettings();

            try
            {
                if (File.Exists(outputFilePath))
                {
                    var serializer = JsonExtensions.CreateDefaultJsonSerializer();
                    // Auto type names let the file restore derived types that SaveUserSettings
                    // wrote with $type entries.
                    serializer.TypeNameHandling = TypeNameHandling.Auto;
                    // The JsonTextReader owns the StreamReader and closes it when disposed.
                    using (var reader = new JsonTextReader(new StreamReader(outputFilePath)))
                    {
                        settings = serializer.Deserialize<UserSettings>(reader);
                    }
                    _logger.WriteLog($"Existing User Settings File found - Last Saved : {settings.LastSaveTime}");

                    // A marked password has its marker stripped and is decrypted into
                    // RealPassword. An unmarked password is copied across as is.
                    if (settings.SendEmailSettings != null && settings.SendEmailSettings.Password != null)
                    {
                        if (settings.SendEmailSettings.Password.StartsWith("SECRET-PASSWORD-"))
                        {
                            var encodedPassword =
                                settings.SendEmailSettings.Password.Replace("SECRET-PASSWORD-", "");
                            settings.SendEmailSettings.RealPassword = _licenseKeyUtility.Decrypt(encodedPassword,
                                "SECRET-PASSWORD");
                        }
                        else
                        {
                            settings.SendEmailSettings.RealPassword = settings.SendEmailSettings.Password;
                        }
                    }

                    _settingsManager.Initialize(settings);
                }
                else
                {
                    using (var session = _documentStore.GetSession())
                    {
                        if (session != null)
                        {
                            // Only the first of at most 100 queried records is used.
                            settings =
                                session.Query<UserSettings>().Take(100).ToList().FirstOrDefault();
                            if (settings == null)
                            {
                                settings = new UserSettings();
                                _logger.WriteLog("User Settings not found, intializing default");
                            }
                            else
                            {
                                _logger.WriteLog($"Existing User Settings found - Last Saved : {settings.LastSaveTime}");
                            }
                        }
                    }

                    _settingsManager.Initialize(settings);
                }
            }
            finally
            {
                // This runs even when loading throws. The exception still propagates after this
                // block, and UserSettingsLoaded is then never raised.
                if (File.Exists(secreteFilePath))
                {
                    var serializer = JsonExtensions.CreateDefaultJsonSerializer();
                    serializer.TypeNameHandling = TypeNameHandling.Auto;
                    System.Collections.Generic.List<ProfileKey> profileKeys;
                    using (var reader = new JsonTextReader(new StreamReader(secreteFilePath)))
                    {
                        profileKeys = serializer.Deserialize<System.Collections.Generic.List<ProfileKey>>(reader);
                    }

                    _logger.WriteLog("Security initialized");
                    // Attached after Initialize, to the local object that was passed to it. When
                    // the file is missing, the existing ProfileKeys value is left alone.
                    settings.ProfileKeys = profileKeys;
                }
            }

            // Raised only after a normal finish; LoadDefaultLayers and SendEnquedIssueReports
            // handle this event.
            DomainEvents.Raise(new UserSettingsLoaded());
        }
    }
}
