/*
 * Configures an operation that moves clicked entities to another layer, with multi-select enabled.
 * SelectedLayer holds the target CADLayer and reports changes through PropertyChanged. ChooseLayer
 * exposes a delegate that the Button attribute presents as a labeled action.
 */
using System;
using System.Runtime.CompilerServices;
using Falcon.Core.Annotations;
using Falcon.Core.Attributes;
using Falcon.Core.Entities.CAD;

namespace Falcon.Core.UserOperations
{
    public class ReviseLayerDetails : UserOperationDetails, System.ComponentModel.INotifyPropertyChanged
    {
        private CADLayer _CurentLayer;

        public ReviseLayerDetails()
        {
            // ChooseLayer has a public setter, so callers may replace this default handler after
            // construction.
            ChooseLayer = SelectNewLayer;
            DisplaySideBar = true;
            Instructions = "Click an entity to change it's layer";
            AllowMultiSelect = true;
        }

        private void SelectNewLayer(object o)
        {
        }

        [Button(Label = "Choose Layer")]
        public Action<object> ChooseLayer { get; set; }

        [LayerValue(Label = "Layer:")]
        public CADLayer SelectedLayer
        {
            get { return _CurentLayer; }
            set
            {
                // This compares references, so a different CADLayer instance always notifies, even
                // one that compares equal, while assigning null over null does not.
                if (!ReferenceEquals(value, _CurentLayer))
                {
                    _CurentLayer = value;
                    OnPropertyChanged("SelectedLayer");
                }
            }
        }

        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            var handler = PropertyChanged;
            if (handler != null) handler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
    }
}
