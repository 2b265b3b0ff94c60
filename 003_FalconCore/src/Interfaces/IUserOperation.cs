/*
 * One interactive operation. It receives entity selections and measurements and exposes sidebar
 * details. It also states whether selection is allowed and whether pending points are kept while
 * it runs and on exit.
 */
using Falcon.Core.Events;

namespace Falcon.Core.Interfaces
{
    public interface IUserOperation
    {
        void CADEntitySelected(CADEntitySelected args);
        void CADEntitiesSelected(CADEntitiesSelected args);
        void MeasurementRecieved(MeasurementRecieved args);

        IUserOperationDetails Details { get; }

        bool AllowSelection { get; }

        bool KeepPendingPoints { get; set; }

        bool KeepPendingPointsOnExit { get; set; }

        string Arguments { get; set; }
    }
}
