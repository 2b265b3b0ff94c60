/*
 * Takes the same three events as IUserOperation, plus calls to set or clear the current operation,
 * to check whether one is selected, and to check whether pending points are kept on exit.
 */
using Falcon.Core.Events;

namespace Falcon.Core.Interfaces
{
    public interface IManageCurrentUserOperation
    {
        void CADEntitySelected(CADEntitySelected args);
        void CADEntitiesSelected(CADEntitiesSelected args);
        void MeasurementRecieved(MeasurementRecieved args);
        void ClearUserOperation();
        void SetCurrentOperation(IUserOperation generateOperation);
        bool IsOperationSelected { get; }
        bool KeepPendingOnExit();
    }
}
