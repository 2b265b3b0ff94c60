using System;
using System.Collections.Generic;
using System.Linq;
using Falcon.Core.Entities.Enums;
using Falcon.Core.Interfaces;
using Newtonsoft.Json;

namespace Falcon.Core.Entities
{
    /// <summary>
    /// Holds only the id of the linear unit, looked up elsewhere.
    /// </summary>
    public class UnitOfMeasureSettings    
    {
        public UnitOfMeasureSettings()
        {
            //This value gets stored in a map to the new Unit of measure system
            LinearUnitOfMeasureId = UnitOfMeasure.Common.FeetInches32s.Id;
        }

        public string LinearUnitOfMeasureId { get; set; }
    }

    [JsonObject]
    public class UserSettings : PersistableEntity
    {
        /// <summary>
        /// Defaults also apply before deserialization fills values, so stored settings that omit a
        /// property keep these values.
        /// </summary>
        public UserSettings()
        {
            AutoSaveMinutes = 4;
            CustomSettings = new List<CustomSetting>();
            Units = new UnitOfMeasureSettings();
            SurfaceOptions = new DrawingSurfaceOptions();
            AccessKeys = new List<string>();
            ProfileKeys = new List<ProfileKey>();
            SendEmailSettings = new EmailFromDetails();
            ExportOptions = new ExportOptions();
            // Snap distance is in inches, so 0.125 is one eighth of an inch.
            SnapToDistance = 0.125;
            SkippedUpdates = new List<string>();
            DefaultLayerTypeName = DefaultLayerType.Custom.LayersType;
            Integrations = new IntegrationSettings();
            MaxInstallDialogRuns = 3;
            MaxUpdateDialogRuns = 1;
        }

        /// <summary>
        /// The user configuration for external integration settings.
        /// </summary>
        public IntegrationSettings Integrations { get; set; }

        /// <summary>
        /// Definition of export options available to the application.
        /// </summary>
        public ExportOptions ExportOptions { get; set; }

        /// <summary>
        /// The configuration for sending e-mail from the application.
        /// </summary>
        public EmailFromDetails SendEmailSettings { get; set; }

        /// <summary>
        /// Configuration for working with design surface.
        /// </summary>
        public DrawingSurfaceOptions SurfaceOptions { get; set; }

        /// <summary>
        /// The laser connection type.
        /// </summary>
        public LaserConnectionType LaserConnection { get; set; }

        /// <summary>
        /// The IP address of the LP camera.
        /// </summary>
        public string LPCameraIpAddress { get; set; }

        /// <summary>
        /// Configuration relating to unit of measures.
        /// </summary>
        public UnitOfMeasureSettings Units { get; set; }

        /// <summary>
        /// A list of unserialized settings values stored for this user.
        /// </summary>
        public List<CustomSetting> CustomSettings { get; set; }

        /// <summary>
        /// Whether internal updates are enabled.
        /// </summary>
        public bool InternalUpdates { get; set; }

        public object GetCustomSettingValue(string settingName)
        {
            var setting = GetCustomSetting(settingName);
            if (setting != null)
            {
                return setting.Value;
            }
            return null;
        }

        /// <summary>
        /// Returns null when the setting is missing or its value is not of type T.
        /// </summary>
        public T GetCustomSettingValue<T>(string settingName) where T : class
        {
            var setting = GetCustomSetting(settingName);
            if (setting != null)
            {
                return setting.Value as T;
            }
            return null;
        }

        private CustomSetting GetCustomSetting(string settingName)
        {
            // Names are compared exactly and case sensitively, and the first match wins if there
            // are duplicates.
            return CustomSettings.FirstOrDefault(x => x.Name == settingName);
        }

        /// <summary>
        /// Updates the existing entry in place so each name keeps a single entry.
        /// </summary>
        public void SetCustomSetting(string settingName, object value)
        {
            var setting = GetCustomSetting(settingName);
            if (setting != null)
            {
                setting.Value = value;
            }
            else
            {
                CustomSettings.Add(new CustomSetting() { Name = settingName, Value = value });
            }
        }

        private List<string> AccessKeys { get; set; }

        public List<ProfileKey> ProfileKeys { get; set; }

        /// <summary>
        /// The distance in inches which the design surface will snap to autonomously.
        /// </summary>
        public double SnapToDistance { get; set; }

        /// <summary>
        /// Whether or not to skip checking for updates.
        /// </summary>
        public bool RemoveUpdates { get; set; }

        /// <summary>
        /// Toggles fake laser off and on.
        /// </summary>
        public bool FakeLaser { get; set; }

        /// <summary>
        /// The auto save interval in minutes.
        /// </summary>
        public int AutoSaveMinutes { get; set; }

        /// <summary>
        /// Obsolete.
        /// </summary>
        public bool InternalUpdatesRemoved { get; set; }

        /// <summary>
        /// Obsolete.
        /// </summary>
        public bool InternalUpdatesRemoved2 { get; set; }

        /// <summary>
        /// Obsolete.
        /// </summary>
        public bool InternalUpdatesRemoved3 { get; set; }

        /// <summary>
        /// Versions that were skipped at the click of a button.
        /// </summary>
        public List<string> SkippedUpdates { get; set; }

        internal List<string> GetAccessKeys()
        {
            return AccessKeys;
        }

        //REMOVE CUSTOM SETTING
        public void RemoveCustomSetting(string key)
        {
            if (CustomSettings.Any(x => x.Name == key))
            {
                // Removes only the first entry with that name.
                CustomSettings.Remove(CustomSettings.First(x => x.Name == key));
            }
        }

        /// <summary>
        /// Null or empty versions are ignored, but duplicate versions are added again.
        /// </summary>
        public void AddSkipUpdate(string version)
        {
            //There seem to be some unswept settings with null skipped updates!
            if (SkippedUpdates == null)
            {
                SkippedUpdates = new List<string>();
            }

            if (!string.IsNullOrEmpty(version))
            {
                SkippedUpdates.Add(version);
            }
        }

        /// <summary>
        /// A null list means nothing is skipped.
        /// </summary>
        public bool ShouldSkipUpdate(string version)
        {
            //There seem to be some unswept settings with null skipped updates!
            if(SkippedUpdates == null)
            {
                return false;
            }

            return SkippedUpdates.Contains(version);
        }

        public string DefaultLayerTypeName { get; set; }

        /// <summary>
        /// Name of the last used camera device or null if none used.
        /// </summary>
        public string LastUsedCameraName { get; set; }

        public int CurrentInstallDialogRuns { get; set; }
        public int MaxInstallDialogRuns { get; set; }

        public int CurrentUpdateDialogRuns { get; set; }

        public int MaxUpdateDialogRuns { get; set; }
    }

    public class IntegrationSettings
    {
        public IntegrationSettings()
        {
            // All integrations are enabled by default.
            CabinetVisionEnabled = true;
            A2020Enabled = true;
            MicrovellumEnabled = true;
        }

        /// <summary>
        /// Whether or not to attempt to find and load the CV Integration module from the current execution directory.
        /// </summary>
        public bool CabinetVisionEnabled { get; set; }

        /// <summary>
        /// Whether or not to attempt to find and load the A2020 Integration module from the current execution directory.
        /// </summary>
        public bool A2020Enabled { get; set; }

        /// <summary>
        /// Whether or not to attempt to find and load the MV Integration modules from the current execution directory.
        /// </summary>
        public bool MicrovellumEnabled { get; set; }  
    }

    public class ExportOptions
    {
        /// <summary>
        /// Determines if control point rendering is included in exports
        /// </summary>
        public bool RemoveControlPoints { get; set; }

        public ExportOptions()
        {

        }
    }
}
