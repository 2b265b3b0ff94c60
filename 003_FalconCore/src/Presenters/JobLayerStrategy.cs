/*
 * Applies a layer editor's changes to the job's layer list. JobLayerStrategy works on the live
 * Layers list returned by the job data, so adds, edits and deletes take effect at once.
 * SelectOnlyJobLayerStrategy keeps this behaviour but records the chosen layer in a SelectLayer
 * instead of in the job's current layer.
 */
using System.Collections.Generic;
using System.Linq;
using Falcon.Core.Entities;
using Falcon.Core.Entities.CAD;
using Falcon.Core.Interfaces;

namespace Falcon.Core.Presenters
{
    public class SelectOnlyJobLayerStrategy : JobLayerStrategy
    {
        private readonly SelectLayer _selectLayer;

        public SelectOnlyJobLayerStrategy(IProvideJobData jobManager, SelectLayer selectLayer) : base(jobManager)
        {
            _selectLayer = selectLayer;
        }

        public override void ApplyLayers(List<ViewLayer> viewLayers, string selectedLayerId)
        {
            _selectLayer.SelectedLayerId = selectedLayerId;
        }
    }

    public class JobLayerStrategy : IProvideLayersForPresenter
    {
        private readonly IProvideJobData _jobManager;

        public JobLayerStrategy(IProvideJobData jobManager)
        {
            _jobManager = jobManager;
        }

        public void ApplyEditedLayer(CADLayer obj, string origId)
        {
            // First throws if no layer has origId. The matched layer keeps its own id, and only
            // the properties listed below are copied over.
            var toClear = GetBoundLayers().First(x => x.Id == origId);
            toClear.Name = obj.Name;
            toClear.LineType = obj.LineType;
            toClear.DXFColorCode = obj.DXFColorCode;
            toClear.Dashed = obj.Dashed;
            toClear.Visible = obj.Visible;
        }

        public void AddLayerToBoundLayers(CADLayer cadLayer)
        {
            GetBoundLayers().Add(cadLayer);
        }

        public List<CADLayer> GetBoundLayers()
        {
            return _jobManager.GetJobData().Layers;
        }

        public virtual void ApplyLayers(List<ViewLayer> viewLayers, string selectedLayerId)
        {
            // viewLayers is not read here; only the selected id is stored.
            _jobManager.GetJobData().CurrentLayerId = selectedLayerId;
        }

        public void DeleteLayer(string id)
        {
            // Removes every layer with this id and does nothing when none matches.
            _jobManager.GetJobData().Layers.RemoveAll(x => x.Id == id);
        }

        public bool DisplayDefaultsCombo { get; private set; }

        public void Initialize(object parameters)
        {
        }
    }
}
