using System.ComponentModel;
using System.Runtime.CompilerServices;
using Falcon.Core.Annotations;

namespace Falcon.Core.Entities
{
    /// <summary>
    /// The status line of the main window; the window binds to Status.
    /// </summary>
    [System.Serializable]
    public class StatusAttributes : INotifyPropertyChanged
    {
        private string _status = "Ready";

        public string Status
        {
            get { return _status; }
            set { if (value != _status) { _status = value; OnPropertyChanged(); } }
        }

        [field: System.NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            var handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
