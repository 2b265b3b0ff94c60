/*
 * Collects six measured points to reposition the laser. The first three define a source plane and
 * the last three a destination plane, and the two are handed to the page as a RepositionLaser.
 * While the operation runs, the capture mode is switched to repositioning; it is restored after
 * the sixth point, or on disposal if the mode still differs. Selection is off and entity clicks
 * are ignored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Falcon.Core.Activities;
using Falcon.Core.Engine;
using Falcon.Core.Entities;
using Falcon.Core.Entities.CAD;
using Falcon.Core.Events;
using Falcon.Core.Interfaces;

namespace Falcon.Core.UserOperations
{
    public class RepositionLaserUserOperation : IRepositionLaserUserOperation, IDisposable
    {
        private List<CADPoint> _points;
        private IManageCurrentPage _manageCurrentPage;
        /// <summary>
        /// The capture mode in effect before this operation started, restored when it ends.
        /// </summary>
        private CaptureMode _origCaptureMode;
        private RepositionLaserDetails _repositionLaserDetails;

        public RepositionLaserUserOperation(IManageCurrentPage manageCurrentPage)
        {
            _points = new List<CADPoint>();
            _manageCurrentPage = manageCurrentPage;
            _repositionLaserDetails = new RepositionLaserDetails();
            Details = _repositionLaserDetails;
            _origCaptureMode = manageCurrentPage.CurrentCaptureMode;

            DomainEvents.Raise(new Events.CaptureModeChanged(CaptureMode.RepositioningLaser));
        }

        public void CADEntitySelected(CADEntitySelected args)
        {
        }

        public void CADEntitiesSelected(CADEntitiesSelected args)
        {
        }

        public void MeasurementRecieved(MeasurementRecieved args)
        {
            _points.Add(args.Point);

            args.Handled = true;

            // Only the first three points get a marker and label; points four to six add no
            // temporary items. A label reads count / count+3, so the three labels are 1 / 4, 2 / 5
            // and 3 / 6.
            if (_points.Count < 4)
            {
                _manageCurrentPage.UpdateJobWithoutHistory(() =>
                {
                    var point = new SelectedSnapPoint(args.Point);
                   
                    _manageCurrentPage.AddTemporaryItem(point, false);

                    // The label sits 4 units above the point, at size 4 and 45-degree angles, on
                    // the first current layer; First() throws if there are no current layers.
                    var text = new CADText(point.X, point.Y, point.Z + 4);
                    text.Text = _points.Count + " / " + (_points.Count + 3);

                    text.Size = 4;
                    text.AnglesSet = true;
                    text.VerticalAngle = 45;
                    text.HorizontalAngle = 45;

                    text.LayerId = _manageCurrentPage.CurrentLayers().First().Id;

                    _manageCurrentPage.AddTemporaryItem(text, false);

                    return new UpdateJobResult(true,true) {RaiseBestFit = true};
                });
            }

            // Completion happens only at exactly six points; the list is never cleared, so points
            // beyond six match neither branch here.
            if (_points.Count == 6)
            {
                var plane1 = new List<CADPoint>();

                // GetRange(0, 3) takes points 1 to 3 for the source plane, and GetRange(3, 3)
                // takes points 4 to 6 for the destination.
                plane1.AddRange(_points.GetRange(0, 3));

                var plane2 = new List<CADPoint>();

                plane2.AddRange(_points.GetRange(3, 3));
                _manageCurrentPage.AddReposition(
                    new RepositionLaser(new CADPlane(plane1, "Source"), new CADPlane(plane2, "Destination")));

                DomainEvents.Raise(StartUserOperation.CreateEmpty());
                
                DomainEvents.Raise(new Events.CaptureModeChanged(_origCaptureMode));

                DomainEvents.Raise(new CurrentPageChanged());
            }
        }

        

        public IUserOperationDetails Details { get; private set; }
        public bool AllowSelection { get { return false; } }
        public bool KeepPendingPoints { get; set; }
        public bool KeepPendingPointsOnExit { get; set; }
        public string Arguments { get; set; }

        public void Dispose()
        {
            // The restore event is raised only if the page's current mode differs from the saved
            // one.
            if (_origCaptureMode != _manageCurrentPage.CurrentCaptureMode)
            {
                DomainEvents.Raise(new Events.CaptureModeChanged(_origCaptureMode));
            }
        }
    }
}
