/*
 * Picks, in Initialize, which layer source the layers dialog works on, and passes every other call
 * to it. A SelectLayer parameter selects the select-only job strategy, the string "Default"
 * selects the default layers, and anything else, including null, selects the current job's layers.
 * Initialize must run before any other member, since all of them go through the chosen strategy.
 */
using System.Collections.Generic;
using Falcon.Core.Entities;
using Falcon.Core.Entities.CAD;
using Falcon.Core.Interfaces;

namespace Falcon.Core.Presenters
{
    /// <summary>
    /// This is the contract between LayersPresenter and a layer source; the strategies implement it
    /// too, so this class can hold any of them in _strategy.
    /// </summary>
    public interface IProvideLayersForPresenter
    {
        void Initialize(object parameter);
        void DeleteLayer(string id);
        bool DisplayDefaultsCombo { get; }
        void ApplyEditedLayer(CADLayer obj, string origId);
        void AddLayerToBoundLayers(CADLayer cadLayer);
        List<CADLayer> GetBoundLayers();
        void ApplyLayers(List<ViewLayer> viewLayers, string selectedLayerId);
    }

    public class ProvideLayersForPresenter : IProvideLayersForPresenter
    {
        private readonly IProvideJobData _jobManager;
        private readonly IProvideDefaultLayers _defaultLayers;

        private IProvideLayersForPresenter _strategy;

        public ProvideLayersForPresenter(IProvideJobData jobManager, IProvideDefaultLayers defaultLayers)
        {
            _jobManager = jobManager;
            _defaultLayers = defaultLayers;
        }

        public void Initialize(object parameter)
        {
            if(parameter is SelectLayer)
            {
                _strategy = new SelectOnlyJobLayerStrategy(_jobManager, parameter as SelectLayer);
            }
            else if(parameter as string == "Default")
            {
                _strategy = new DefaultLayerStrategy(_defaultLayers);
            }
            else
            {
                _strategy = new JobLayerStrategy(_jobManager);
            }
        }

        public void DeleteLayer(string id)
        {
            _strategy.DeleteLayer(id);
        }

        public bool DisplayDefaultsCombo
        {
            get { return _strategy.DisplayDefaultsCombo; }
        }

        public void ApplyEditedLayer(CADLayer obj, string origId)
        {
            _strategy.ApplyEditedLayer(obj, origId);
        }

        public void AddLayerToBoundLayers(CADLayer cadLayer)
        {
            _strategy.AddLayerToBoundLayers(cadLayer);
        }

        public List<CADLayer> GetBoundLayers()
        {
           return _strategy.GetBoundLayers();
        }

        public void ApplyLayers(List<ViewLayer> viewLayers, string selectedLayerId)
        {
           _strategy.ApplyLayers(viewLayers, selectedLayerId);
        }
    }

    /// <summary>
    /// This parameter asks for the select-only job strategy, which receives the whole object
    /// including SelectedLayerId.
    /// </summary>
    public class SelectLayer
    {
        public string SelectedLayerId;
    }
}
