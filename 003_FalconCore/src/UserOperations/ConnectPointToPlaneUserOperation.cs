/*
 * Lets the user pick a plane and then click points. Each click projects the clicked point onto
 * that plane and adds two things: a line from the point to its projection, and a text label at the
 * clicked point showing the line's length. The plane name and text size come from the shared
 * ConnectPointToPlaneDetails. The label's layer depends on which side of the projection the point
 * lies. Dispose clears the point list and any temporary items on the page.
 */
using System.Collections.Generic;
using System.Linq;
using Falcon.Core.Activities;
using Falcon.Core.Engine;
using Falcon.Core.Entities.CAD;
using Falcon.Core.Events;
using Falcon.Core.Geometry.EyeshotConversion;
using Falcon.Core.Interfaces;
using CADEntity = Falcon.Core.Entities.CAD.CADEntity;

namespace Falcon.Core.UserOperations {
    public class ConnectPointToPlaneUserOperation : IConnectPointToPlaneUserOperation {
        #region Fields

        private readonly IManageCurrentPage _manageCurrentPage;
        private readonly IDistanceConverter _distanceConverter;
        private readonly IProvideJobData _jobData;
        private readonly IProvideStatus _statusProvider;
        private ConnectPointToPlaneDetails _connectPointToPlaneDetails;
        /// <summary>
        /// Layer ids for the labels come from the first layer whose DXFColorCode is "1" or "5",
        /// falling back to the current layer when no such layer exists; both are set once in the
        /// constructor.
        /// </summary>
        private string _redLayer;
        private string _blueLayer;
        private List<SelectedSnapPoint> _points = new List<SelectedSnapPoint> ();

        #endregion

        #region Constructors

        public ConnectPointToPlaneUserOperation( IManageCurrentPage manageCurrentPage , IDistanceConverter distanceConverter, IProvideJobData jobData , IProvideStatus statusProvider ) {
            _manageCurrentPage = manageCurrentPage;
            _distanceConverter = distanceConverter;
            _jobData = jobData;
            _statusProvider = statusProvider;
            _connectPointToPlaneDetails = new ConnectPointToPlaneDetails();

            var existingPlaneNames = manageCurrentPage.ExistingPlaneNames();
            // An empty first entry makes "no plane" the first choice; CADEntitySelected treats an
            // empty selection as not chosen yet.
            existingPlaneNames.Insert(0, "");
            _connectPointToPlaneDetails.ExistingPlanes = existingPlaneNames;

            Details = _connectPointToPlaneDetails;
            AllowSelection = true;

            var cadLayer = _jobData.GetJobData().Layers.FirstOrDefault(x => x.DXFColorCode == "1");
            _redLayer = cadLayer == null ? _jobData.GetJobData().CurrentLayerId : cadLayer.Id;
            
            var layer = _jobData.GetJobData().Layers.FirstOrDefault(x => x.DXFColorCode == "5");
            _blueLayer = layer == null ? _jobData.GetJobData().CurrentLayerId : layer.Id;
        }

        #endregion

        #region Methods

        public void CADEntitySelected(CADEntitySelected args) {
            var point1 = new SelectedSnapPoint (args.Closest);

            System.Console.Out.WriteLine ("point1 = {0}", point1);
            // Without a chosen plane, nothing is added and no history point is raised; the status
            // text tells the user, and CurrentPageChanged is raised.
            if (string.IsNullOrEmpty(_connectPointToPlaneDetails.SelectedExistingPlane)) {
                _statusProvider.UpdateStatus("Please select a plane first.");
                DomainEvents.Raise(new CurrentPageChanged());
                return;
            }

            _manageCurrentPage.UpdateJob(() => {

                var cadPlane = _manageCurrentPage.GetPlane(_connectPointToPlaneDetails.SelectedExistingPlane);
                
                var plane = cadPlane.Points.ToEyeshotPlane();
                var projectedPoint = point1.ToEyeshotPoint().ProjectToPlane(plane);
                var projectedCADPoint = projectedPoint.ToCADPoint();

                var line = new CADLine(point1, projectedCADPoint);

                var size = _connectPointToPlaneDetails.TextSize;
                // Label size has a floor of 0.5, so the default TextSize of 0 or a value like 0.2
                // becomes 0.5.
                if (size < 0.5) {
                    size = 0.5;
                }

                var text = new Entities.CADText(point1.X, point1.Y, point1.Z) {
                    Text = _distanceConverter.GetLinearMesurement(line.Length()),
                    Size = size
                };

                // The label sits at the clicked point, so this compares its Z with the
                // projection's Z: clicked Z 2 with projected Z 5 goes to _redLayer, while an equal
                // or higher Z goes to _blueLayer.
                if (text.Z < projectedCADPoint.Z) {
                    text.LayerId = _redLayer;
                } else {
                    text.LayerId = _blueLayer;
                }

                _manageCurrentPage.AddItemWithoutLayer(text);
                _manageCurrentPage.AddItem(line);
                return new UpdateJobResult (result: true, updatePage: true);
            });

            DomainEvents.Raise(new AddHistoryPoint ());
        }
        public void CADEntitiesSelected(Events.CADEntitiesSelected args) {
        }

        public void MeasurementRecieved(MeasurementRecieved args) { }

        #endregion
        
        #region Properties

        public IUserOperationDetails Details { get; private set; }
        public bool AllowSelection { get; private set; }
        public bool KeepPendingPoints { get; set; }
        public bool KeepPendingPointsOnExit { get; set; }
        public string Arguments { get; set; }
        #endregion

        #region Implementation of IDisposable

        public void Dispose() {
            Clear();
        }

        #endregion

        private void Clear() {
            _points.Clear();
            _manageCurrentPage.ClearTemporaryItems();
        }
    }
}
