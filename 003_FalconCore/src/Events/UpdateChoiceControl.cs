/*
 * Domain event carrying a WinForms control collection, the current and new labels, a new selected
 * value and a new list, all stored in public fields as given.
 */
using Falcon.Core.Engine;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Falcon.Core.Events
{
    public class UpdateChoiceControl : IDomainEvent
    {
        public Control.ControlCollection Controls;
        public string CurrentLabel;
        public string NewLabel;
        public string NewSelected;
        public List<string> NewList;

        public UpdateChoiceControl(Control.ControlCollection controls, string currentLabel, string newLabel, string newSelected, List<string> newList)
        {
            Controls = controls;
            CurrentLabel = currentLabel;
            NewLabel = newLabel;
            NewSelected = newSelected;
            NewList = newList;
        }
    }
}
