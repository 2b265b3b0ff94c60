/*
 * Holds the side-bar settings for the point-to-plane operation: the chosen plane name, a text size
 * kept in settings, and the plane names that the choice list reads through its DataSource.
 */
using System.Collections.Generic;
using Falcon.Core.Attributes;

namespace Falcon.Core.UserOperations {
    public class ConnectPointToPlaneDetails : UserOperationDetails {
     
        public ConnectPointToPlaneDetails() {
            DisplaySideBar = true;
            Instructions = "Choose a plane then click points to draw a line between the point and the plane";
        }

        [Choice(Label = "Existing Plane", DataSource = "ExistingPlanes")]
        public string SelectedExistingPlane { get; set; }

        [Value(Label = "Text Size")]
        [SaveInSettings]
        public double TextSize { get; set; }

        public List<string> ExistingPlanes { get; set; }

    }

}
