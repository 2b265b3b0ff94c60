/*
 * Base for side-bar models, holding settable flags and instructions. RaiseRefresh fires
 * RefreshDetails with the instance as sender, and does nothing when no handler is attached.
 */
using System;
using Falcon.Core.Interfaces;

namespace Falcon.Core.UserOperations
{
    public abstract class UserOperationDetails : IUserOperationDetails
    {
        public bool DisplaySideBar { get; set; }
        public string Instructions { get; set; }

        /// <summary>
        /// Triggers refresh of detail properties.
        /// </summary>
        public event EventHandler RefreshDetails;

        public void RaiseRefresh()
        {
            if (RefreshDetails != null)
                RefreshDetails(this, EventArgs.Empty);
        }

        public bool AllowMultiSelect { get; set; }
    }
}
