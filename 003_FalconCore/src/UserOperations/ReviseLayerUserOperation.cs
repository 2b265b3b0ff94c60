/*
 * Moves clicked entities onto a chosen layer. The constructor starts the sidebar with the job's
 * current layer and enables selection. The Choose Layer button opens a layer picker and resolves
 * the picked id against the job's layers. Each single-entity selection then sets that layer inside
 * a job update and records a history point.
 */
using System.Linq;
using Falcon.Core.Attributes;
using Falcon.Core.Entities.CAD;
using Falcon.Core.Events;
using Falcon.Core.Interfaces;
using Falcon.Core.Interfaces.View;
using Falcon.Core.Presenters;
using Falcon.Core.Engine;
using Falcon.Core.Utility;
using devDept.Geometry;
using Falcon.Core.Entities;

namespace Falcon.Core.UserOperations
{
    public class ReviseLayerUserOperation : IReviseLayerUserOperation
    {
        private readonly IProvideJobData _jobData;
        private readonly IViewLauncher _viewLauncher;
        private readonly IManageCurrentPage _currentPageManager;
        private ReviseLayerDetails _reviseLayerDetails;
         
        public ReviseLayerUserOperation(IProvideJobData jobData, IViewLauncher viewLauncher,
                IManageCurrentPage currentPageManager)
        {
            _jobData = jobData;
            _viewLauncher = viewLauncher;
            _currentPageManager = currentPageManager;

            _reviseLayerDetails = new ReviseLayerDetails
            {
                ChooseLayer = OnChooseLayer,
                SelectedLayer = _jobData.GetCurrentLayer(),
            };

            Details = _reviseLayerDetails;

            AllowSelection = true;
        }

        private void OnChooseLayer(object sender)
        {
            var selectLayer = new SelectLayer();
            _viewLauncher.LaunchView<ILayerView>(selectLayer);

            // An empty id means the picker returned no choice, so the previous layer is kept.
            if (string.IsNullOrEmpty(selectLayer.SelectedLayerId))
                return;

            // First throws if no layer in the job has the picked id.
            _reviseLayerDetails.SelectedLayer = _jobData.GetJobData().Layers.First(x => x.Id == selectLayer.SelectedLayerId);
        }


        public void CADEntitySelected(CADEntitySelected args)
        {
            _currentPageManager.UpdateJob(() =>
            {
                // The entity's LayerId is set and the page manager is also told of the new layer.
                args.Entity.LayerId = _reviseLayerDetails.SelectedLayer.Id;
                _currentPageManager.UpdateLayer(args.Entity, _reviseLayerDetails.SelectedLayer.Id);
                return new UpdateJobResult(true, true);
            });
            // The history point is raised after the job update, so the reassignment is captured in
            // it.
            DomainEvents.Raise(new AddHistoryPoint());
        }

        public void CADEntitiesSelected(CADEntitiesSelected args)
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
