/*
 * Implements a user operation that does nothing. Its selection and measurement handlers ignore
 * their arguments, selection is disallowed, and its details show no side bar and no instructions.
 */
using Falcon.Core.Device;
using Falcon.Core.Entities;
using Falcon.Core.Entities.CAD;
using Falcon.Core.Events;
using Falcon.Core.Interfaces;
using Falcon.Core.UserOperations;

namespace Falcon.Core.Providers
{
    public class EmptyUserOperation : IUserOperation
    {
        public EmptyUserOperation()
        {
            Details = new EmptyUserOperationDetails();
            // Both setters are private, so selection stays off and the details stay empty for the
            // object's lifetime.
            AllowSelection = false;
        }
        #region  Public Methods and Operators

        public void CADEntitySelected(CADEntitySelected args)
        {
        }
        #region IHandles<CADEntitiesSelected>

        public void CADEntitiesSelected(Events.CADEntitiesSelected args)
        {
        }

        #endregion

        #region IHandles<MeasurementRecieved>

        public void MeasurementRecieved(MeasurementRecieved args)
        {
        }

        #endregion

        #endregion

        #region  Properties

        public IUserOperationDetails Details { get; private set; }

        public bool AllowSelection { get; private set; }

        /// <summary>
        /// These flags and Arguments start at their defaults (false and null) and are only stored
        /// here.
        /// </summary>
        public bool KeepPendingPoints { get; set; }

        public bool KeepPendingPointsOnExit { get; set; }

        public string Arguments { get; set; }

        #endregion
    }
}
