/*
 * User operation that lets the user pick a page plane and a target layer, then arms or disarms the
 * shared liner plane that the measured-item handler projects onto. The constructor fills a details
 * object with the Set, Clear and layer-choice callbacks and with the plane choices. Set and Clear
 * write the shared state and then raise an event that starts an empty user operation.
 */
using Falcon.Core.Engine;
using Falcon.Core.Entities;
using Falcon.Core.Events;
using Falcon.Core.Geometry.EyeshotConversion;
using Falcon.Core.Interfaces;
using Falcon.Core.Interfaces.View;
using Falcon.Core.Presenters;
using System.Linq;

namespace Falcon.Core.Pool
{
    public class PoolLinerPlaneOperation : IPoolLinePlaneOperation
    {
        private readonly IPoolLinerPlane _poolLinerPlane;
        private readonly IManageCurrentPage _currentPage;
        private readonly IViewLauncher _viewLauncher;
        private readonly IProvideJobData _jobData;

        public PoolLinerPlaneOperation(IPoolLinerPlane poolLinerPlane, IManageCurrentPage currentPage, IViewLauncher viewLauncher, IProvideJobData jobData)
        {
            this._poolLinerPlane = poolLinerPlane;
            this._currentPage = currentPage;
            this._viewLauncher = viewLauncher;
            this._jobData = jobData;

            // Details and CastDetails are the same object; CastDetails exposes the concrete type
            // so the callbacks and choices can be assigned.
            Details = CastDetails = new PoolLinerPlaneOperationDetails();

            CastDetails.Set = Set;
            CastDetails.Clear = Clear;

            // The target layer defaults to the job's current layer until the user chooses another.
            CastDetails.SelectedLayer = _jobData.GetCurrentLayer();
            CastDetails.ChooseLayer = OnChooseLayer;

            var existingPlanes = _currentPage.ExistingPlaneNames();
            // Adds a blank first entry so the plane list starts with no plane selected.
            existingPlanes.Insert(0, "");
            CastDetails.ExistingPlanes = existingPlanes;
        }

        private void OnChooseLayer(object sender)
        {
            SelectLayer selectLayer = new SelectLayer(); ;
            _viewLauncher.LaunchView<ILayerView>(selectLayer);

            // When the layer view returns no id, as on cancel, the previous layer is kept.
            if (string.IsNullOrEmpty(selectLayer.SelectedLayerId))
                return;

            // First throws if no layer in the job has the returned id.
            CastDetails.SelectedLayer = _jobData.GetJobData().Layers.First(x => x.Id == selectLayer.SelectedLayerId);
        }

        private void Clear(object obj)
        {
            // Disarms projection, so later measurements are no longer mirrored.
            _poolLinerPlane.Clear();
            DomainEvents.Raise(StartUserOperation.CreateEmpty());
        }

        private void Set(object o)
        {
            var plane = _currentPage.GetPlane(CastDetails.Plane);
            // An unknown plane name leaves the shared state untouched and raises no event.
            if (plane == null)
                return;

            // Clears first so no stale value survives, then arms the plane with the new plane and
            // layer.
            _poolLinerPlane.Clear();

            _poolLinerPlane.PlaneSet = true;
            // Builds the projection plane in Eyeshot form from the page plane's points.
            _poolLinerPlane.Plane = plane.Points.ToEyeshotPlane();
            // SelectedLayer must be non-null here, or reading Id throws.
            _poolLinerPlane.LayerId = CastDetails.SelectedLayer.Id;

            DomainEvents.Raise(StartUserOperation.CreateEmpty());
        }

        public PoolLinerPlaneOperationDetails CastDetails { get; set; }

        public void CADEntitySelected(CADEntitySelected args)
        {
            //Noop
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

        public void Dispose()
        {

        }
    }
}
