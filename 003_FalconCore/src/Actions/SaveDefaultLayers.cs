/*
 * On application exit, writes the current default layer document as indented JSON to the user data
 * directory. It uses the same file name that LoadDefaultLayers reads, so layer edits survive to
 * the next start. Nothing is written while the provider has no default layers.
 */
using Falcon.Core.Engine;
using Falcon.Core.Entities;
using Falcon.Core.Events;
using Falcon.Core.Interfaces;
using Raven.Abstractions.Extensions;
using Newtonsoft.Json;
using System.IO;
using System.Text;

namespace Falcon.Core.Actions
{
    public class SaveDefaultLayers : Handles<ApplicationExit>
    {
        private readonly IProvideDefaultLayers _settingsManager;
        private readonly IProvideVersionInformation _versionInformation;
        private readonly IUserSettingManager _settings;

        public SaveDefaultLayers(IProvideDefaultLayers settingsManager, IProvideVersionInformation versionInformation, IUserSettingManager settings)
        {
            _settingsManager = settingsManager;
            _versionInformation = versionInformation;
            _settings = settings;
        }

        public void Handle(ApplicationExit args)
        {
            if (_settingsManager.GetDefaultLayers() == null)
            {
                return;
            }
            var fileName = "default_layers.json";

            var userSettings = _settings.Settings;
            // A non-empty type name puts that layer type's prefix in front of default_layers.json;
            // an empty name keeps the plain name.
            if (!string.IsNullOrEmpty(userSettings.DefaultLayerTypeName))
            {
                var defaultLayer = DefaultLayerType.GetDefaultLayerType(userSettings.DefaultLayerTypeName);
                fileName = defaultLayer.FileNamePrefix + fileName;
            }

            var outputFilePath = Path.Combine(_versionInformation.UserDataDirectory, fileName);
            // Stamps the save time before serializing so the written file carries it.
            _settingsManager.DefaultLayerDocument.UpdateLastSaveTime();

            var serializer = JsonExtensions.CreateDefaultJsonSerializer();

            serializer.Formatting = Formatting.Indented;
            // Auto adds $type only where a runtime type differs from the declared type.
            serializer.TypeNameHandling = TypeNameHandling.Auto;

            var sb = new StringBuilder();
            serializer.Serialize(new JsonTextWriter(new StringWriter(sb)), _settingsManager.DefaultLayerDocument);

            File.WriteAllText(outputFilePath, sb.ToString());
        }
    }
}
