/*
 * Side-bar model for the trim operation, tying a plane choice list and a clear button to its
 * TrimUserOperation. Setting SelectedExistingPlane asks the operation to switch to that plane and
 * then drops the pending selection. The choice list reads plane names from the page manager each
 * time ExistingPlanes is read, and ClearPending hands back the operation's own clear method.
 */
using System;
using System.Collections.Generic;
using Falcon.Core.Attributes;
using Falcon.Core.Interfaces;

namespace Falcon.Core.UserOperations
{
    public class TrimDetails : UserOperationDetails
    {
        private readonly IManageCurrentPage _manageCurrentPage;
        private readonly TrimUserOperation _operation;
        private string _selectedExistingPlane;

        public TrimDetails(IManageCurrentPage manageCurrentPage, TrimUserOperation operation)
        {
            _manageCurrentPage = manageCurrentPage;
            _operation = operation;

            DisplaySideBar = true;
            Instructions = "First click on the line/arc you would like to trim, then click on the line/arc you would like to trim to.";

            // This runs while the operation's constructor is still building its details, before
            // _initialized is true. OnSetExisting therefore returns without changing planes, and
            // Clear runs while the selection list is still null.
            SelectedExistingPlane = manageCurrentPage.GetCurrentPlane();
        }

        [Choice(Label = "Existing Planes:", DataSource = "ExistingPlanes")]
        public string SelectedExistingPlane
        {
            get { return _selectedExistingPlane; }
            set
            {
                _selectedExistingPlane = value;
                // The order matters: the plane switch happens first, then Clear removes highlights
                // and selections that belonged to the old plane.
                _operation.OnSetExisting(true);
                _operation.Clear();
            }
        }

        [Button(Label = "Clear Pending")]
        public Action<object> ClearPending 
        {
            get { return _operation.OnClearPending; }
        }

        public List<string> ExistingPlanes
        {
            // Reading this property queries the page manager each time, so the list reflects
            // planes added since the last read.
            get { return _manageCurrentPage.ExistingPlaneNames(); }
        }
    }
}
