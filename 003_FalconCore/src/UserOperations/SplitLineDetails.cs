/*
 * Side-bar settings for the split operation: fixed flags that show the side bar and allow a single
 * selection, an instruction string, and a Distance value. The attributes on Distance mark it as a
 * labelled linear measurement that is saved in settings.
 */
using Falcon.Core.Attributes;
using Falcon.Core.Interfaces;

namespace Falcon.Core.UserOperations
{
    public class SplitLineDetails : IUserOperationDetails
    {
        public bool DisplaySideBar
        {
            get { return true; }
        }

        public string Instructions
        {
            get { return "Specify a distance then click a line.  The distance will be measured from the closed point to where clicked."; }
        }

        public bool AllowMultiSelect
        {
            get { return false; }
        }

        public event System.EventHandler RefreshDetails;

        [LinearMeasurementValue(Label = "Distance:")]
        [SaveInSettings]
        public LinearMeasurementValue Distance { get; set; }
    }
}
