using System.Windows.Forms;
using Falcon.Core.Presenters;

namespace Falcon.Windows.Controls.Presenters
{
    /// <summary>
    /// Keeps the one camera control that is open, so that it is shown again instead of opened twice.
    /// </summary>
    public class CameraInstanceManager : ICameraInstanceManager
    {
        private object _control;

        public bool IsCameraOpen
        {
            get { return _control != null; }
        }

        public void ShowControl()
        {
            var form = _control as Form;
            if (form == null) return;
            form.Show();
            form.BringToFront();
        }

        public void CloseControl()
        {
            var form = _control as Form;
            _control = null;
            if (form != null && !form.IsDisposed) form.Close();
        }

        public void SetControl(object ctrl)
        {
            _control = ctrl;
        }

        public void ClearControl()
        {
            _control = null;
        }

        public bool IsCurrent(object ctrl)
        {
            return ReferenceEquals(_control, ctrl);
        }
    }
}
