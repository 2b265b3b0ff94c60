/*
 * Subclasses LoadDefaultLayers without adding behavior, passing the document store, default layer
 * provider, version information and user settings unchanged to the base constructor.
 */
using Falcon.Core.Interfaces;
using Falcon.Core.Persistance;

namespace Falcon.Core.Actions
{
    public class LoadDefaultLayersReloader : LoadDefaultLayers
    {
        public LoadDefaultLayersReloader(IFalconDocumentStore documentStore, IProvideDefaultLayers defaultLayerProvider, IProvideVersionInformation versionInformation, IUserSettingManager settings) : base(documentStore, defaultLayerProvider, versionInformation, settings)
        { }
    }
}
