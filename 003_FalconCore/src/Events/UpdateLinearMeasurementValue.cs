/*
 * Domain event carrying a WinForms control collection, a new label and a disable flag. The
 * constructor never sets CurrentLabel, so it stays null unless assigned.
 */
using Falcon.Core.Engine;
using System.Windows.Forms;

namespace Falcon.Core.Events
{
    public class UpdateLinearMeasurementValue : IDomainEvent
    {
        public Control.ControlCollection Controls;
        public string CurrentLabel;
        public string NewLabel;
        public bool Disable;

        public UpdateLinearMeasurementValue(Control.ControlCollection controls, string newLabel, bool disable)
        {
            Controls = controls;
            NewLabel = newLabel;
            Disable = disable;
        }
    }
}
