/*
 * Carries the state shown for a distance measurement: the constructor turns on the side bar and
 * sets the instructions, Distance raises PropertyChanged only when its text changes, and the
 * attributes expose a Clear button and a snap option kept in settings.
 */
namespace Falcon.Core.UserOperations
{
    using Falcon.Core.Annotations;
    using Falcon.Core.Attributes;
    using System;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;

    public class DistanceUserOperationDetails : UserOperationDetails, INotifyPropertyChanged
    {
        private string _distance;

        public DistanceUserOperationDetails()
        {
            DisplaySideBar = true;
            Instructions = "Click to points to calculate distance";
        }

        [BoundText]
        public string Distance
        {
            get
            {
                return _distance;
            }
            set
            {
                // Strings compare by value, so assigning the same text raises no event.
                if (value != _distance)
                {
                    _distance = value;
                    OnPropertyChanged();
                }
            }
        }

        [Button(Label = "Clear")]
        public Action<object> Clear { get; set; }

        [Boolean(Label = "Snap to closest Point")]
        [SaveInSettings]
        public bool SnapToClosest { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // Copying the delegate first means a handler removed between the null check and the
            // call cannot cause a null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
