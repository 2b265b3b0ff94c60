/*
 * Declares what a presenter needs from a layer source: applying an edited layer under its original
 * id, adding, listing and deleting bound CAD layers, and applying view layers with a selected id.
 */
using System.Collections.Generic;
using Falcon.Core.Entities.CAD;
using Falcon.Core.Entities;

namespace Falcon.Core.Presenters
{
    public interface IProvideLayersForPresenter
    {
        void ApplyEditedLayer(CADLayer obj, string origId);
        void AddLayerToBoundLayers(CADLayer cadLayer);
        List<CADLayer> GetBoundLayers();
        void ApplyLayers(List<ViewLayer> viewLayers, string selectedLayerId);
        void Initialize(object parameters);
        void DeleteLayer(string id);
        bool DisplayDefaultsCombo { get; }
    }
}
