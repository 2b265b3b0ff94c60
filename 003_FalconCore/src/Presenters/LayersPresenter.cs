/*
 * Runs the layer-editing dialog. A strategy chosen from Parameters supplies the bound CAD layers,
 * which are wrapped as ViewLayers with display colours and shown in a hosted view. Add and edit
 * open a second hosted dialog, which can open a colour chooser; each confirmed change goes to the
 * strategy, the list is rebuilt and CurrentPageChanged is raised. When the main dialog closes with
 * OK, the view's layers and selected layer are applied through the strategy. A changed default
 * layer type is stored in the settings and the default layers are reloaded. Parameters must be set
 * before ShowView, because ShowView initializes the strategy first.
 */
using System;
using System.Linq;
using Falcon.Core.Events;
using Falcon.Core.Engine;
using Falcon.Core.Actions;
using Falcon.Core.Entities;
using Falcon.Core.Entities.CAD;
using Falcon.Core.Interfaces;
using Falcon.Core.Interfaces.View;

namespace Falcon.Core.Presenters
{
    public class LayersPresenter : IPresenter<ILayerView>
    {
        private readonly IProvideApplicationDisplayAttributes _displayAttributes;
        private readonly IPresentHostedView<IAddLayerView> _addLayerHoster;
        private readonly IPresentHostedView<IChooseColorView> _chooseColorHoster;
        private readonly IProvideLayersForPresenter _layersForPresenter;
        private readonly IUserSettingManager _settings;
        private readonly ILoadDefaultLayers _defaultLayerLoader;

        public IPresentHostedView<ILayerView> ViewHoster { get; set; }

        public LayersPresenter(IPresentHostedView<ILayerView> viewHoster,
                               IProvideApplicationDisplayAttributes displayAttributes,
                               IPresentHostedView<IAddLayerView> addLayerHoster,
                               IPresentHostedView<IChooseColorView> chooseColorHoster,
                               IProvideLayersForPresenter layersForPresenter,
                               IUserSettingManager settings,
                               ILoadDefaultLayers defaultLayerLoader)
        {
            ViewHoster = viewHoster;
            _displayAttributes = displayAttributes;
            _addLayerHoster = addLayerHoster;
            _chooseColorHoster = chooseColorHoster;
            _layersForPresenter = layersForPresenter;
            _settings = settings;
            _defaultLayerLoader = defaultLayerLoader;
        }

        public ILayerView View
        {
            get { return ViewHoster.HostedView; }
        }

        public object Parameters {private get; set; }

        public void ShowView()
        {
            // This must run first, because it picks the strategy that every later call goes
            // through, including PushLayersToView.
            _layersForPresenter.Initialize(Parameters);
            PushLayersToView();
            View.AddLayer += OnAddLayer;
            View.EditLayer += OnEditLayer;
            View.DeleteLayer += OnDeleteLayer;
            View.VisibilityChanged += OnVisibiliyChanged;
            View.DisplayDefaultsCombo = _layersForPresenter.DisplayDefaultsCombo;
            // The settings object is read before the dialog opens and compared afterwards, so a
            // change of layer type is measured against the value shown at the start.
            var settings = _settings.Settings;
            if(_layersForPresenter.DisplayDefaultsCombo)
            {
                View.DefaultLayerTypes = DefaultLayerType.GetTypes();
                View.SelectedLayerType = DefaultLayerType.GetDefaultLayerType(settings.DefaultLayerTypeName);
            }
            View.Initialize();
            // This blocks until the dialog closes; true means the user confirmed, and only then is
            // anything applied.
            var result = ViewHoster.ShowView();
            if(result)
            {
                // Pressing OK requires a selected layer that has a backing layer; its Id tells the
                // strategy which layer is current.
                _layersForPresenter.ApplyLayers(View.Layers, View.SelectedLayer.BackingLayer.Id);
                _displayAttributes.RefreshAttributes();
                if(_layersForPresenter.DisplayDefaultsCombo)
                {
                    // Defaults are reloaded only when the chosen type name differs from the stored
                    // one; closing with the same type leaves them alone.
                    if(settings.DefaultLayerTypeName != View.SelectedLayerType.LayersType)
                    {
                        settings.DefaultLayerTypeName = View.SelectedLayerType.LayersType;
                        _defaultLayerLoader.LoadLayers();
                    }
                }
            }
        }

        private void OnVisibiliyChanged(object sender, VisibilityChangedArgs e)
        {
            // First throws if no bound layer has the changed layer's Id, so the view and the
            // strategy must hold the same ids.
            var layer = _layersForPresenter.GetBoundLayers().First(x => x.Id == e.ChangedLayer.Id);
            layer.Visible = e.ChangedLayer.Visible;
            // MainViewPresenter also implements Handles<CurrentPageChanged> and refreshes
            // undo/redo when it receives it.
            DomainEvents.Raise(new CurrentPageChanged());
        }

        private void PushLayersToView()
        {
            // The whole list is rebuilt from the bound layers on every call, so after any add,
            // edit or delete the view gets fresh ViewLayer objects.
            var viewLayers = new System.Collections.Generic.List<ViewLayer>();
            var boundLayers = _layersForPresenter.GetBoundLayers();
            foreach (var boundLayer in boundLayers)
            {
                var layer = new ViewLayer(boundLayer);
                // A colour code missing from the CAD colour table falls back to black instead of
                // failing the lookup.
                if (CADColors.Instance.CodeExists(boundLayer.DXFColorCode))
                {
                    layer.DrawColor = CADColors.Instance.FindByCode(boundLayer.DXFColorCode).DisplayColor;
                }
                else
                {
                    layer.DrawColor = System.Drawing.Color.Black;
                }
                viewLayers.Add(layer);
            }
            View.Layers = viewLayers;
        }

        private void OnDeleteLayer(object sender, EventArgs e)
        {
            _layersForPresenter.DeleteLayer(View.SelectedLayer.Id);
            PushLayersToView();
        }

        private void OnEditLayer(object sender, EventArgs e)
        {
            // The Id is captured before the dialog runs, so the strategy receives the Id the layer
            // had when editing began.
            var origId = View.SelectedLayer.Id;
            var viewLayer = View.SelectedLayer;

            AddEditLayer(viewLayer, layer => _layersForPresenter.ApplyEditedLayer(layer, origId));
        }

        /// <summary>
        /// Only name, colour code, dash, visibility and line type are copied. The Id is not copied,
        /// so the new CADLayer keeps whatever Id its constructor gave it.
        /// </summary>
        private static void ApplyViewLayerToCADLayer(ViewLayer viewLayer, CADLayer cadLayer)
        {
            cadLayer.Name = viewLayer.Name;
            cadLayer.DXFColorCode = viewLayer.DXFColorCode;
            cadLayer.Dashed = viewLayer.Dashed;
            cadLayer.Visible = viewLayer.Visible;
            cadLayer.LineType = viewLayer.LineType;
        }

        private void OnAddLayer(object sender, EventArgs e)
        {
            // New layers start black with colour code "0", so the dialog has a colour before the
            // user picks one.
            var newLayer = new ViewLayer {DrawColor = System.Drawing.Color.Black, DXFColorCode = "0"};
            AddEditLayer(newLayer, _layersForPresenter.AddLayerToBoundLayers);
        }

        private void AddEditLayer(ViewLayer layer, Action<CADLayer> onComplete)
        {
            _addLayerHoster.HostedView.NewLayer = layer;
            // The colour handler is attached only while this dialog is open and removed right
            // after, so repeated add or edit calls do not stack handlers.
            _addLayerHoster.HostedView.ChooseColor += OnChooseColor;
            var result = _addLayerHoster.ShowView();
            _addLayerHoster.HostedView.ChooseColor -= OnChooseColor;
            if (result)
            {
                var newCadLayer = new CADLayer();
                // NewLayer is read back from the hosted view rather than taken from the argument,
                // so the view's current layer is the one applied.
                ApplyViewLayerToCADLayer(_addLayerHoster.HostedView.NewLayer, newCadLayer);
                // The callback decides what happens next: add appends the layer to the bound
                // layers, while edit passes it with the captured original Id.
                onComplete.Invoke(newCadLayer);
                PushLayersToView();
                DomainEvents.Raise(new CurrentPageChanged());
            }
        }

        private void OnChooseColor(object sender, EventArgs e)
        {
            
            var result = _chooseColorHoster.ShowView();
            if (result)
            {
                // Both the DXF number and the display colour are written so the stored code and
                // the on-screen colour agree; RefreshColor then repaints the add/edit dialog.
                _addLayerHoster.HostedView.NewLayer.DXFColorCode = _chooseColorHoster.HostedView.SelectedColor.DxfNumber;
                _addLayerHoster.HostedView.NewLayer.DrawColor = _chooseColorHoster.HostedView.SelectedColor.DisplayColor;
                _addLayerHoster.HostedView.RefreshColor();
            }
        }
    }
}
