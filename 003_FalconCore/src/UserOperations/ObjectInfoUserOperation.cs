/*
 * Shows information about one clicked CAD entity. Each single-entity selection runs inside an
 * update without history: it clears the page's temporary items, marks the clicked entity as a
 * temporary selected item, and stores the info provider's result for that entity on the details
 * object. Multi-entity selections and measurements are ignored, and selection is allowed from
 * construction onward.
 */
using Falcon.Core.Activities;
using Falcon.Core.Diagnostics;
using Falcon.Core.Engine;
using Falcon.Core.Entities.CAD;
using Falcon.Core.Events;
using Falcon.Core.Geometry.EyeshotConversion;
using Falcon.Core.Interfaces;

namespace Falcon.Core.UserOperations
{
    public class ObjectInfoUserOperation : IObjectInfoUserOperation
    {
        private readonly IManageCurrentPage _manageCurrentPage;
        private readonly IObjectInfoProvider _infoProvider;
        /// <summary>
        /// _details and Details refer to the same object; _details keeps the concrete type so
        /// ObjectInfo can be set without a cast.
        /// </summary>
        private ObjectInfoUserOperationDetails _details;

        public ObjectInfoUserOperation(IManageCurrentPage manageCurrentPage, IObjectInfoProvider infoProvider)
        {
            _manageCurrentPage = manageCurrentPage;
            _infoProvider = infoProvider;
            Details = _details = new ObjectInfoUserOperationDetails();
            AllowSelection = true;
        }

        #region OperationEvents

        public void CADEntitySelected(CADEntitySelected args)
        {
            _manageCurrentPage.UpdateJobWithoutHistory(() =>
            {
                // Clearing before adding means only the most recently clicked entity stays marked;
                // earlier highlights are dropped first.
                _manageCurrentPage.ClearTemporaryItems();
                SelectItem(args);
                return new UpdateJobResult(true, true);
            });
        }

        public void CADEntitiesSelected(CADEntitiesSelected args)
        {
        }

        private void SelectItem(CADEntitySelected args)
        {
            // The marker is a separate selected-entity object built from the clicked entity, added
            // as a temporary item and not to the page's real entities.
            var selectedItem = SelectedObjectFactory.CreateSelectedEntity(args.Entity);
            _manageCurrentPage.AddTemporaryItem(selectedItem, true);

            _details.ObjectInfo = _infoProvider.GetInfo(args.Entity);
        }

        public void MeasurementRecieved(MeasurementRecieved args)
        {
        }

        #endregion

        public IUserOperationDetails Details { get; private set; }
        public bool AllowSelection { get; private set; }
        public bool KeepPendingPoints { get; set; }
        public bool KeepPendingPointsOnExit { get; set; }
        public string Arguments {
            get;
            set;
        }
    }
}
