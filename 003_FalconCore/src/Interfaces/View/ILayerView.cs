/*
 * Layer manager view: layer list, selected layer, an optional default-type combo with its types
 * and selection, events to add, edit, delete and toggle visibility, and Initialize.
 */
using System.Collections.Generic;
using Falcon.Core.Entities;

namespace Falcon.Core.Interfaces.View
{
    public interface ILayerView : IHostedView
    {
        List<ViewLayer> Layers { get; set; }
        ViewLayer SelectedLayer { get; set; }
        bool DisplayDefaultsCombo { get; set; }
        List<DefaultLayerType> DefaultLayerTypes { get; set; }
        DefaultLayerType SelectedLayerType { get; set; }
        event System.EventHandler AddLayer;
        event System.EventHandler EditLayer;
        event System.EventHandler DeleteLayer;
        event System.EventHandler<VisibilityChangedArgs> VisibilityChanged;
        void Initialize();
    }
}
