/*
 * Supplies the default layer document to the layer provider once user settings are loaded, or
 * whenever LoadLayers is called directly. If a saved layer file for the chosen layer type exists
 * in the user data directory, it is read back. Otherwise a built-in set is assembled from the
 * DefaultLayerTypeName setting. The file name and JSON format match what SaveDefaultLayers writes
 * on exit, so once a file has been saved it takes precedence over the built-in set.
 */
using Falcon.Core.Engine;
using Falcon.Core.Entities;
using Falcon.Core.Entities.CAD;
using Falcon.Core.Events;
using Falcon.Core.Interfaces;
using Falcon.Core.Persistance;
using Raven.Abstractions.Extensions;
using Newtonsoft.Json;
using System.IO;

namespace Falcon.Core.Actions
{
    /// <summary>
    /// Implements both the event handler and the on-demand interface through the single LoadLayers
    /// path.
    /// </summary>
    public class LoadDefaultLayers : Handles<UserSettingsLoaded>, ILoadDefaultLayers
    {
        private readonly IFalconDocumentStore _documentStore;
        private readonly IProvideDefaultLayers _defaultLayerProvider;
        private readonly IProvideVersionInformation _versionInformation;
        private readonly IUserSettingManager _settings;

        /// <summary>
        /// All four collaborators are stored as given; nothing is read until LoadLayers runs.
        /// </summary>
        public LoadDefaultLayers(IFalconDocumentStore documentStore, IProvideDefaultLayers defaultLayerProvider,
            IProvideVersionInformation versionInformation, IUserSettingManager settings)
        {
            _documentStore = documentStore;
            _defaultLayerProvider = defaultLayerProvider;
            _versionInformation = versionInformation;
            _settings = settings;
        }

        /// <summary>
        /// Runs after LoadUserSettings raises UserSettingsLoaded, so the settings read below have
        /// already been initialized.
        /// </summary>
        public void Handle(UserSettingsLoaded args)
        {
            LoadLayers();
        }

        public void LoadLayers()
        {
            // Base name for the layer file. A layer type puts its prefix in front, so a prefix of
            // "x_" would give x_default_layers.json.
            string fileName = "default_layers.json";
            var userSettings = _settings.Settings;
            // GetDefaultLayerType is consulted only for a non-empty type name; with no name, the
            // plain file name is used.
            if (!string.IsNullOrEmpty(userSettings.DefaultLayerTypeName))
            {
                var defaultLayer = DefaultLayerType.GetDefaultLayerType(userSettings.DefaultLayerTypeName);
                fileName = defaultLayer.FileNamePrefix + fileName;
            }

            // The read here and the write in SaveDefaultLayers use the same directory and the same
            // naming rule.
            var outputFilePath = Path.Combine(_versionInformation.UserDataDirectory, fileName);
            // A saved file wins over every built-in set, whatever type name is chosen.
            if (File.Exists(outputFilePath))
            {
                var serializer = JsonExtensions.CreateDefaultJsonSerializer();
                DefaultLayerDocument target;
                // Both readers are disposed after deserializing, which closes the file before the
                // provider sees the result.
                using (var streamReader = new StreamReader(outputFilePath))
                using (var jsonReader = new JsonTextReader(streamReader))
                {
                    // The JSON is read in full before the provider is initialized; a malformed
                    // file throws out of LoadLayers.
                    target = serializer.Deserialize<DefaultLayerDocument>(jsonReader);
                }
                _defaultLayerProvider.Initialize(target);
            }
            else
            {
                DefaultLayerDocument document = null;
                DefaultLayer measuredPointLayer = null;
                // Shared hidden layer for measured points, appended as the last layer of every
                // built-in set.
                measuredPointLayer = new DefaultLayer
                {
                    Name = "Measured Points",
                    DXFColorCode = "1",
                    Dashed = false,
                    LineType = CADLineType.ByLayer,
                    Visible = false
                };
                // The fixed Id is set after construction so this layer keeps a known identity; the
                // other layers get no Id here.
                measuredPointLayer.Id = DefaultLayer.MeasuredPointsId;


                // A type name other than the three below, including an empty one, leaves this
                // document with no layers, and AddedMeasuredPointLayer is not assigned here.
                document = new DefaultLayerDocument();

                // Comparisons are exact and case-sensitive, so a name with different casing
                // matches no set.
                if (_settings.Settings.DefaultLayerTypeName == "CUSTOM")
                {
                    // CUSTOM set: five drawing layers, the last one dashed, followed by the
                    // measured point layer.
                    document.Layers.Add(new DefaultLayer
                    {
                        Name = "0",
                        DXFColorCode = "0",
                        Dashed = false,
                        LineType = CADLineType.ByLayer
                    });
                    document.Layers.Add(new DefaultLayer
                    {
                        Name = "Red",
                        DXFColorCode = "1",
                        Dashed = false,
                        LineType = CADLineType.ByLayer
                    });
                    document.Layers.Add(new DefaultLayer
                    {
                        Name = "Blue",
                        DXFColorCode = "5",
                        Dashed = false,
                        LineType = CADLineType.ByLayer
                    });
                    document.Layers.Add(new DefaultLayer
                    {
                        Name = "Green",
                        DXFColorCode = "3",
                        Dashed = false,
                        LineType = CADLineType.ByLayer
                    });
                    document.Layers.Add(new DefaultLayer
                    {
                        Name = "Black Dashed",
                        DXFColorCode = "0",
                        Dashed = true,
                        LineType = CADLineType.ByLayer
                    });
                    // The same measured point instance goes into whichever set is built; only one
                    // set can match.
                    document.Layers.Add(measuredPointLayer);
                    // Set alongside adding the measured point layer in each built-in set.
                    document.AddedMeasuredPointLayer = true;
                }

                if (_settings.Settings.DefaultLayerTypeName == "BOAT")
                {
                    // BOAT set: ten named layers, each with a different colour code, followed by
                    // the measured point layer, for eleven in all.
                    document.Layers.Add(new DefaultLayer
                    {
                        Name = "Port",
                        DXFColorCode = "1",
                        Dashed = false,
                        LineType = CADLineType.ByLayer
                    });
                    document.Layers.Add(new DefaultLayer
                    {
                        Name = "Starboard",
                        DXFColorCode = "3",
                        Dashed = false,
                        LineType = CADLineType.ByLayer
                    });
                    document.Layers.Add(new DefaultLayer
                    {
                        Name = "Keel",
                        DXFColorCode = "5",
                        Dashed = false,
                        LineType = CADLineType.ByLayer
                    });
                    document.Layers.Add(new DefaultLayer
                    {
                        Name = "Transom",
                        DXFColorCode = "26",
                        Dashed = false,
                        LineType = CADLineType.ByLayer
                    });
                    document.Layers.Add(new DefaultLayer
                    {
                        Name = "Top",
                        DXFColorCode = "50",
                        Dashed = false,
                        LineType = CADLineType.ByLayer
                    });
                    document.Layers.Add(new DefaultLayer
                    {
                        Name = "Aft",
                        DXFColorCode = "202",
                        Dashed = false,
                        LineType = CADLineType.ByLayer
                    });
                    document.Layers.Add(new DefaultLayer
                    {
                        Name = "Gunwale",
                        DXFColorCode = "221",
                        Dashed = false,
                        LineType = CADLineType.ByLayer
                    });
                    document.Layers.Add(new DefaultLayer
                    {
                        Name = "Cleat",
                        DXFColorCode = "141",
                        Dashed = false,
                        LineType = CADLineType.ByLayer
                    });
                    document.Layers.Add(new DefaultLayer
                    {
                        Name = "Stern",
                        DXFColorCode = "14",
                        Dashed = false,
                        LineType = CADLineType.ByLayer
                    });
                    document.Layers.Add(new DefaultLayer
                    {
                        Name = "Hull",
                        DXFColorCode = "0",
                        Dashed = false,
                        LineType = CADLineType.ByLayer
                    });
                    document.Layers.Add(measuredPointLayer);
                    document.AddedMeasuredPointLayer = true;
                }

                if (_settings.Settings.DefaultLayerTypeName == "AWNING")
                {
                    // AWNING set: three layers, the first one dashed, followed by the measured
                    // point layer.
                    document.Layers.Add(new DefaultLayer
                    {
                        Name = "Inner Frame",

                        DXFColorCode = "0",
                        Dashed = true,
                        LineType = CADLineType.ByLayer
                    });
                    document.Layers.Add(new DefaultLayer
                    {
                        Name = "Putter Frame",
                        DXFColorCode = "1",
                        Dashed = false,
                        LineType = CADLineType.ByLayer
                    });
                    document.Layers.Add(new DefaultLayer
                    {
                        Name = "Return",
                        DXFColorCode = "3",
                        Dashed = false,
                        LineType = CADLineType.ByLayer
                    });
                    document.Layers.Add(measuredPointLayer);
                    document.AddedMeasuredPointLayer = true;
                }

                // The provider receives the built document even when it is empty.
                _defaultLayerProvider.Initialize(document);
            }
        }
    }
}
