/*
 * Holds the offset operation's side-bar settings: the offset amount, the chosen existing plane and
 * a clear-pending action, with the plane list read from the current page. Choosing a plane calls
 * back into the owning OffsetUserOperation so it re-shows that plane's lines and drops any pending
 * selection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Falcon.Core.Attributes;
using Falcon.Core.Interfaces;

namespace Falcon.Core.UserOperations
{
    public class OffsetDetails : UserOperationDetails
    {
        private readonly IManageCurrentPage _manageCurrentPage;
        private readonly OffsetUserOperation _operation;
        private string _selectedExistingPlane;

        public OffsetDetails(IManageCurrentPage manageCurrentPage, OffsetUserOperation operation)
        {
            _manageCurrentPage = manageCurrentPage;
            _operation = operation;
            // The default amount of 2 sets its entered text, validity and value together, so it is
            // usable before the user edits it.
            Amount = new LinearMeasurementValue { EnteredText = "2", IsValid = true, Value = 2 };
            DisplaySideBar = true;
            Instructions = "Click a line or arc to offset, then the direction to offset.";
            // Assigning through the property already calls OnSetExisting(true) and Clear on the
            // operation during its construction; OnSetExisting returns early then because the
            // operation is not yet initialized.
            SelectedExistingPlane = manageCurrentPage.GetCurrentPlane();
        }

        #region Controls

        [LinearMeasurementValue(Label = "Amount:")]
        [SaveInSettings]
        public LinearMeasurementValue Amount { get; set; }

        [Choice(Label = "Existing Planes:", DataSource = "ExistingPlanes")]
        public string SelectedExistingPlane
        {
            get
            {
                return _selectedExistingPlane;
            }
            set
            {
                _selectedExistingPlane = value;
                _operation.OnSetExisting(true);
                _operation.Clear();
            }
        }

        [Button(Label = "Clear Pending")]
        public Action<object> ClearPending { get; set; }

        #endregion

        #region Lists

        /// <summary>
        /// Read on every access, so the choice list reflects the page's current planes rather than
        /// a snapshot.
        /// </summary>
        public List<string> ExistingPlanes { get { return _manageCurrentPage.ExistingPlaneNames(); } }

        #endregion

    }
}
