using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using Falcon.Core.Annotations;

namespace Falcon.Core.Entities
{
    /// <summary>
    /// What the main window shows about the job: its name, the version, the capture mode with the
    /// current layer and its colour, and the laser connection. The window binds to it, so each
    /// change raises PropertyChanged.
    /// </summary>
    [System.Serializable]
    public class ApplicationDisplayAttributes : INotifyPropertyChanged
    {
        private string _jobName;
        private string _versionNumber;
        private CaptureMode _mode;
        private string _modeAndColor;
        private Color _colorForModeAndColor;
        private string _laserConnection;

        public string JobName
        {
            get { return _jobName; }
            set { if (value != _jobName) { _jobName = value; OnPropertyChanged(); } }
        }

        public string VersionNumber
        {
            get { return _versionNumber; }
            set { if (value != _versionNumber) { _versionNumber = value; OnPropertyChanged(); } }
        }

        public CaptureMode Mode
        {
            get { return _mode; }
            set { if (value != _mode) { _mode = value; OnPropertyChanged(); } }
        }

        public string ModeAndColor
        {
            get { return _modeAndColor; }
            set { if (value != _modeAndColor) { _modeAndColor = value; OnPropertyChanged(); } }
        }

        public Color ColorForModeAndColor
        {
            get { return _colorForModeAndColor; }
            set { if (value != _colorForModeAndColor) { _colorForModeAndColor = value; OnPropertyChanged(); } }
        }

        public string LaserConnection
        {
            get { return _laserConnection; }
            set { if (value != _laserConnection) { _laserConnection = value; OnPropertyChanged(); } }
        }

        private string _trialInformation;

        /// <summary>
        /// The days left on a time-limited licence, when there is one.
        /// </summary>
        public string TrialInformation
        {
            get { return _trialInformation; }
            set { if (value != _trialInformation) { _trialInformation = value; OnPropertyChanged(); } }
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
