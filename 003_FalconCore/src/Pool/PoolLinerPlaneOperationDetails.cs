/*
 * Holds the settings a user fills in for a pool liner plane operation: a plane picked from a list,
 * a chosen layer, and button callbacks. The Plane choice names ExistingPlanes as its data source.
 * Only SelectedLayer raises PropertyChanged, so bound views see layer changes but not the other
 * properties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Falcon.Core.Annotations;
using Falcon.Core.Attributes;
using Falcon.Core.Entities.CAD;
using Falcon.Core.Interfaces;

namespace Falcon.Core.Pool
{
    public class PoolLinerPlaneOperationDetails : IUserOperationDetails, INotifyPropertyChanged
    {
        private CADLayer _selectedLayer;

        /// <summary>
        /// Sidebar display on and multi-select off are fixed here, since these setters are private.
        /// </summary>
        public PoolLinerPlaneOperationDetails()
        {
            DisplaySideBar = true;
            Instructions = "Setup the details of how to mirror the measured entities to the level point for the pool liner";
            AllowMultiSelect = false;
        }

        public bool DisplaySideBar { get; private set; }

        public string Instructions { get; private set; }

        public bool AllowMultiSelect { get; private set; }
        public event EventHandler RefreshDetails;
        [Choice(Label = "Plane", DataSource = "ExistingPlanes")] 
        public string Plane { get; set; }

        [Button(Label = "Choose Layer")]
        public Action<object> ChooseLayer { get; set; }

        [LayerValue(Label = "Layer:")]
        public CADLayer SelectedLayer
        {
            get { return _selectedLayer; }
            set
            {
                // Assigning the same reference again returns early, so no change event fires.
                if (value == _selectedLayer) return;
                _selectedLayer = value;
                OnPropertyChanged();
            }
        }

        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // Copying the handler to a local avoids a null call if the last listener unsubscribes
            // after the check.
            var handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public List<string> ExistingPlanes { get; set; }
        [Button(Label = "Set")]
        public Action<object> Set { get; set; }
        [Button(Label = "Clear")]
        public Action<object> Clear { get; set; }
    }
}
