/*
 * Removes entities from the page as the user picks them, either one at a time or several together,
 * since the details allow multi-select. Each removal runs inside UpdateJob and raises a history
 * point, so each pick or group becomes its own history step.
 */
using System.Linq;

using Falcon.Core.Engine;
using Falcon.Core.Events;
using Falcon.Core.Interfaces;

namespace Falcon.Core.UserOperations
{
    public class EraseUserOperation: IEraseUserOperation
    {
        private readonly IManageCurrentPage _currentPage;

        public EraseUserOperation(IManageCurrentPage currentPage)
        {
			_currentPage = currentPage;
            AllowSelection = true;
            Details = new InstructionOnlyOperationDetails("Click the entities to remove from the drawing") { AllowMultiSelect = true};
        }

        public void CADEntitySelected(CADEntitySelected args)
        {
            _currentPage.UpdateJob(() =>
            {
                _currentPage.RemoveItem(args.Entity);
                DomainEvents.Raise(new AddHistoryPoint());
                return new UpdateJobResult(true);
            });            
        }

        public void CADEntitiesSelected(CADEntitiesSelected args)
        {            
            _currentPage.UpdateJob(() =>
            {
                // A multi-select removes all of its entities under one job and records a single
                // history point for the whole group.
                args.Entities.ForEach(_currentPage.RemoveItem);
                DomainEvents.Raise(new AddHistoryPoint());
                return new UpdateJobResult(true);                
            });    
        }

        public void CADEntitiesSelected(System.Collections.Generic.List<CADEntitySelected> args)
        {
        }

        public void MeasurementRecieved(MeasurementRecieved args)
        {
        }

        public IUserOperationDetails Details { get; private set; }
        public bool AllowSelection { get; private set; }
        public bool KeepPendingPoints { get; set; }
        public bool KeepPendingPointsOnExit { get; set; }
        public string Arguments { get; set; }
    }
}
