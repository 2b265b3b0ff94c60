/*
 * Adjusts an incoming point before normal measurement handling. It applies every stored laser
 * reposition in turn, then, outside RepositioningLaser mode, rotates the point from the job's raw
 * ORD floor plane onto the XY plane. Either change sets Transformed on the event.
 */
using System.Linq;
using Falcon.Core.Engine;
using Falcon.Core.Entities;
using Falcon.Core.Entities.CAD;
using Falcon.Core.Events;
using Falcon.Core.Geometry.EyeshotConversion;
using Falcon.Core.Interfaces;
using Falcon.Core.ORD;
using devDept.Geometry;

namespace Falcon.Core.Device
{
    public class RepositionLaserMeasurementReciever : Handles<PreMeasurementRecieved>
    {
        private readonly IManageCurrentPage _currentPageManager;

        public RepositionLaserMeasurementReciever(IManageCurrentPage currentPageManager)
        {
            _currentPageManager = currentPageManager;
        }

        public void Handle(PreMeasurementRecieved args)
        {
            var repositionLasers = _currentPageManager.GetRepositions();
            if(repositionLasers.Any())
            {
                // Each reposition acts on the result of the previous one, so the list order
                // determines the final position.
                foreach (var rep in repositionLasers)
                {
                    var convertedPoint = args.Point.RepositionPoint(rep);
                    args.Point = convertedPoint;                    
                }

                args.Transformed = true;
            }

            // While the laser is being repositioned, only the reposition step runs and the
            // floor-plane rotation is skipped.
            if (_currentPageManager.CurrentCaptureMode == CaptureMode.RepositioningLaser)
                return;

            if (_currentPageManager.AdditionalDetailsExist(ORDDetails.DETAILS_KEY))
            {
                var ordDetails =
                    _currentPageManager.GetAdditionalJobDetails<ORDDetails>(ORDDetails.DETAILS_KEY);

                if (ordDetails.GetRawFloorPlane() != null)
                {
                    var transform = new Transformation();
                    // The rotation maps the raw floor plane onto Plane.XY, so the floor becomes
                    // the horizontal reference.
                    transform.Rotation(ordDetails.GetRawFloorPlane().Points.ToEyeshotPlane(), Plane.XY);

                    var pointAfter = args.Point.ToEyeshotPoint();
                    pointAfter.TransformBy(transform);

                    var convertedPoint = new CADPoint(pointAfter.X, pointAfter.Y, pointAfter.Z);
                    args.Point = convertedPoint;
                    args.Transformed = true;
                }
            }
        }        
    }
}
