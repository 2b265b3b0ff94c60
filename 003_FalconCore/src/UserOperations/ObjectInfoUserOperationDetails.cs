/*
 * Holds the side-bar state for an object-inspection operation. The constructor turns the side bar
 * on and sets the instruction text, and ObjectInfo carries the detail text, notifying bound views
 * through PropertyChanged when it changes.
 */
using System.Runtime.CompilerServices;
using Falcon.Core.Annotations;
using Falcon.Core.Attributes;

namespace Falcon.Core.UserOperations
{
    public class ObjectInfoUserOperationDetails : UserOperationDetails, System.ComponentModel.INotifyPropertyChanged
    {
        private string _objectInfo;

        public ObjectInfoUserOperationDetails()
        {
            DisplaySideBar = true;
            Instructions = "Click an object to see details about it";
        }

        [BoundText(MultiLine = true,Lines = 5)]
        public string ObjectInfo
        {
            get { return _objectInfo; }
            set
            {
                // Strings compare by value here, so assigning identical text raises no
                // notification.
                if (value != _objectInfo)
                {
                    _objectInfo = value;
                    OnPropertyChanged("ObjectInfo");
                }
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // Copying to a local keeps the null check and the call on the same delegate.
            var handler = PropertyChanged;
            if (handler != null) handler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
    }
}
