/*
 * Holds the sidebar settings for the add-walls operation: instruction text, single selection, a
 * wall thickness that defaults to 3 and is saved in settings, and a Finish Walls button callback.
 */
using Falcon.Core.Attributes;
using Falcon.Core.UserOperations;

namespace Falcon.Core.ORD
{
    public class AddORDWallsUserOperationDetails : UserOperationDetails
    {
        public AddORDWallsUserOperationDetails()
        {
            Instructions = "Measure two points on each wall clockwise";
            DisplaySideBar = true;
            AllowMultiSelect = false;
            WallThickness = new LinearMeasurementValue{Value = 3};
        }

        [LinearMeasurementValue(Label = "Wall thickness:")]
        [SaveInSettings]
        public LinearMeasurementValue WallThickness { get; set; }

        [Button(Label = "Finish Walls")]
        public System.Action<object> FinishWalls { get; set; }
    }
}
