/*
 * Mirrors each newly measured item onto the liner plane while one is set. Every measured point is
 * projected onto the shared plane. A cross, line, arc or circle is then built from the projected
 * points and added to the current page on the chosen layer. Nothing happens while PlaneSet is
 * false.
 */
using Falcon.Core.Device;
using Falcon.Core.Engine;
using Falcon.Core.Entities.CAD;
using Falcon.Core.Geometry.EyeshotConversion;
using Falcon.Core.Interfaces;
using System.Collections.Generic;

namespace Falcon.Core.Pool
{
    internal class PoolLinerPlaneHandler : Handles<MeasuredItemAddedEvent>
    {
        /// <summary>
        /// Shared singleton written by the liner plane operation; read here for the plane and the
        /// layer.
        /// </summary>
        readonly IPoolLinerPlane _linerPlane;
        readonly IManageCurrentPage _currentPage;

        public PoolLinerPlaneHandler(IPoolLinerPlane linerPlane, IManageCurrentPage currentPage)
        {
            _linerPlane = linerPlane;
            _currentPage = currentPage;
        }

        public void Handle(MeasuredItemAddedEvent args)
        {
            if (_linerPlane.PlaneSet == false)
                return;

            // The first non-null of these, checked in the order point, line, arc, circle, decides
            // what is added; any other item type adds nothing.
            CADPoint point = args.AddedItem as CADPoint;
            CADLine line = args.AddedItem as CADLine;
            CADArc arc = args.AddedItem as CADArc;
            CADCircle circle = args.AddedItem as CADCircle;

            //project
            List<CADPoint> points = new List<CADPoint>();
            foreach(CADPoint p in args.MeasuredPoints)
            {
                // Converts to the Eyeshot point type to use its plane projection, then back to
                // CADPoint, keeping the measured order.
                CADPoint newPoint = p.ToEyeshotPoint().ProjectToPlane(_linerPlane.Plane).ToCADPoint();
                points.Add(newPoint);
            }            

            //add back to selected page
            if(point !=null)
            {
                // A point uses only the first projected point, marked as a cross, so at least one
                // measured point is required.
                var cross = points[0];
                cross.IsCross = true;
                cross.LayerId = _linerPlane.LayerId;
                _currentPage.AddItemWithoutLayer(cross);
            }
            else if(line != null)
            {
                // Builds a line from the first two projected points; for example, measured A and B
                // become A' and B' on the plane.
                var projectLine = new CADLine(points[0], points[1]);
                projectLine.LayerId = _linerPlane.LayerId;
                _currentPage.AddItemWithoutLayer(projectLine);
            }
            else if(arc != null)
            {
                // Builds an arc through the first three projected points, in measured order.
                var projectArc = new CADArc(points[0], points[1], points[2]);
                projectArc.LayerId = _linerPlane.LayerId;
                _currentPage.AddItemWithoutLayer(projectArc);
            }
            else if(circle != null)
            {
                // A circle is added only when exactly three points were measured; any other count
                // adds nothing.
                if(points.Count==3)
                {
                    var projectCircle = new CADCircle(points[0], points[1], points[2]);
                    projectCircle.LayerId = _linerPlane.LayerId;
                    _currentPage.AddItemWithoutLayer(projectCircle);
                }
            }
        }
    }
}
