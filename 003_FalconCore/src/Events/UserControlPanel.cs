/*
 * Domain event carrying a WinForms control collection in a public field, stored as given.
 */
using Falcon.Core.Engine;
using System.Windows.Forms;

namespace Falcon.Core.Events
{
    public class UserControlPanel : IDomainEvent
    {
        public Control.ControlCollection Controls;

        public UserControlPanel(Control.ControlCollection controls)
        {
            Controls = controls;
        }
    }
}
