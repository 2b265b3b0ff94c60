/*
 * Exposes the default layer list from IProvideDefaultLayers to a layer presenter as CAD layers and
 * writes the presenter's edits back into it. Reads copy each DefaultLayer into a new CADLayer.
 * Edits, additions and deletions change, in place, the objects and list that GetDefaultLayers
 * returns.
 */
using System.Collections.Generic;
using System.Linq;
using Falcon.Core.Entities.CAD;
using Falcon.Core.Entities;
using Falcon.Core.Interfaces;
using devDept.Eyeshot;

namespace Falcon.Core.Presenters {
    public class DefaultLayerStrategy : IProvideLayersForPresenter {
        private readonly IProvideDefaultLayers _defaultLayers;

        public DefaultLayerStrategy(IProvideDefaultLayers defaultLayers) {
            _defaultLayers = defaultLayers;
        }

        public void ApplyEditedLayer(CADLayer obj, string origId) {
            // First throws InvalidOperationException if no default layer has origId.
            DefaultLayer defLayer = _defaultLayers.GetDefaultLayers().First(x => x.Id == origId);
            defLayer.DXFColorCode = obj.DXFColorCode;
            defLayer.Dashed = obj.Dashed;
            defLayer.Name = obj.Name;
            defLayer.LineType = obj.LineType;
        }

        public void AddLayerToBoundLayers(CADLayer cadLayer) {
            // Id is not set here, so the new layer keeps whatever Id DefaultLayer gives it.
            DefaultLayer newLayer = new DefaultLayer() {
                Dashed = cadLayer.Dashed,
                DXFColorCode = cadLayer.DXFColorCode,
                LineType = cadLayer.LineType,
                Name = cadLayer.Name
            };
            _defaultLayers.GetDefaultLayers().Add(newLayer);

        }

        public List<CADLayer> GetBoundLayers() {
            List<CADLayer> movedLayers = new List<CADLayer>();
            foreach(var d in _defaultLayers.GetDefaultLayers()) {
                // The copies are new objects, so editing them changes nothing until
                // ApplyEditedLayer or ApplyLayers writes back. Visible is not copied.
                movedLayers.Add(new CADLayer() {
                    Id = d.Id,
                    Name = d.Name,
                    DXFColorCode = d.DXFColorCode,
                    Dashed = d.Dashed,
                    LineType = d.LineType
                });
            }
            return movedLayers;
        }

        public void ApplyLayers(List<ViewLayer> viewLayers, string selectedLayerId) {
            List<DefaultLayer> defaultLayers = _defaultLayers.GetDefaultLayers();

            foreach(var viewLayer in viewLayers) {
                // Each view layer must match a default layer by Id or First throws. The layers
                // handled earlier in the loop are already updated when it does.
                DefaultLayer defLayer = defaultLayers.First(x => x.Id == viewLayer.Id);
                defLayer.DXFColorCode = viewLayer.DXFColorCode;
                defLayer.Dashed = viewLayer.Dashed;
                defLayer.Visible = viewLayer.Visible;
                defLayer.Name = viewLayer.Name;
                defLayer.LineType = viewLayer.LineType;
            }
        }

        public void Initialize(object parameters) {
        }

        public void DeleteLayer(string id) {
            // Removes every layer with this Id. An unknown Id does nothing.
            _defaultLayers.GetDefaultLayers().RemoveAll(x => x.Id == id);
        }


        public bool DisplayDefaultsCombo {
            get { return true; }
        }
    }
}
