/*
 * Offsets the lines and arcs on the current page by the sidebar Amount when an entity is clicked.
 * An invalid amount only updates the status bar. Otherwise, each line and arc in the page's entity
 * list is converted to an Eyeshot curve. It is offset within the plane through its end points and
 * the origin, and the result is written back into the CAD entity. The offset direction is chosen
 * so the result moves away from the origin. All edits run in a single job update followed by one
 * history point.
 */
using Falcon.Core.Attributes;
using Falcon.Core.Entities.CAD;
using Falcon.Core.Events;
using Falcon.Core.Geometry;
using Falcon.Core.Geometry.EyeshotConversion;
using Falcon.Core.Interfaces;
using Falcon.Core.Engine;
using System.Linq;
using Vector3D = devDept.Geometry.Vector3D;
using devDept.Eyeshot.Entities;


using ANP = Falcon.Core.Geometry.EyeshotConversion.ANPointExtensionMethods;
using ANS = Falcon.Core.Geometry.EyeshotConversion.ANSizeExtensionMethods;
using ANV = Falcon.Core.Geometry.EyeshotConversion.ANVectorExtensionMethods;

namespace Falcon.Core.UserOperations

{
    public class ScaleObjectsUserOperation : IScaleObjectsOperation
    {
        private readonly IManageCurrentPage _manageCurrentPage;
        private ScaleObjectsUserOperationDetails _details;
        private IDistanceConverter _converter;
        private readonly IProvideStatus _statusProvider;

        public ScaleObjectsUserOperation(IManageCurrentPage manageCurrentPage, IDistanceConverter converter,IProvideStatus statusProvider)
        {
            _manageCurrentPage = manageCurrentPage;
            _converter = converter;
            _statusProvider = statusProvider;
            Details = _details = new ScaleObjectsUserOperationDetails();
            AllowSelection = true;
        }

        public void CADEntitySelected(CADEntitySelected args)
        {
            // Nothing is changed while the amount is invalid.
            if (!_details.Amount.IsValid)
            {
                _statusProvider.UpdateStatus("Scale amount must be a valid number.");
                return;
            }
                
            var localPoint = args.Closest.ToEyeshotPoint();
            var amount = _details.Amount.GetCommonValue(_converter);

            _manageCurrentPage.UpdateJob(() =>
            {
                // The list is materialized with ToList before any entity is modified.
                var entitiesToManage = _manageCurrentPage
                    .GetEntities()
                    .Where(x => x is CADLine || x is CADArc)
                    .ToList();

                foreach (var cadEntity in entitiesToManage)
                {
                    var cadEntityAsEyeshot = cadEntity.ToEyeshotEntity() as ICurve; 
                    // The plane passes through the curve's end points and the origin, so its
                    // normal is the offset direction. A line whose extension passes through the
                    // origin gives three collinear points here, so the XY plane is used instead.
                    var planeNormal = Vector3D.Cross(new Vector3D(new devDept.Geometry.Point3D(0, 0, 0), cadEntityAsEyeshot.StartPoint), new Vector3D(new devDept.Geometry.Point3D(0, 0, 0), cadEntityAsEyeshot.EndPoint));
                    var plane = planeNormal.IsZero ? devDept.Geometry.Plane.XY : new devDept.Geometry.Plane(cadEntityAsEyeshot.StartPoint, cadEntityAsEyeshot.EndPoint, new devDept.Geometry.Point3D(0, 0, 0));
                    // The reference size for the direction test is the curve length for arcs and
                    // the midpoint's distance from the origin for lines.
                    var length = cadEntityAsEyeshot.Length();
                    if (cadEntityAsEyeshot is Line)
                    {
                        length = ((Line) cadEntityAsEyeshot).MidPoint.DistanceTo(new devDept.Geometry.Point3D(0, 0, 0));

                    }

                    // The first attempt uses the positive amount along the plane normal.
                    var newLocalCurve = cadEntityAsEyeshot.Offset(amount, plane.AxisZ, 0, true);
                    if (newLocalCurve is devDept.Eyeshot.Entities.Arc)
                    {
                        // If the arc got shorter, the offset went the wrong way, so it is redone
                        // with the negated amount.
                        if (newLocalCurve.Length() < length)
                        {
                            // The curve is converted again from the unmodified CAD entity before
                            // the negated offset is applied.
                            cadEntityAsEyeshot = cadEntity.ToEyeshotEntity() as ICurve; 
                            newLocalCurve = cadEntityAsEyeshot.Offset(-1*amount, plane.AxisZ, 0, true);
                        }
                    }

                    if (newLocalCurve is Line)
                    {
                        // For example, a line from (10,-5,0) to (10,5,0) has its midpoint 10 from
                        // the origin. With an amount of 2, an offset landing at x=8 is closer than
                        // 10, so the line is redone with -2 and lands at x=12.
                        if (((Line)newLocalCurve).MidPoint.DistanceTo(new devDept.Geometry.Point3D(0, 0, 0)) < length)
                        {
                            cadEntityAsEyeshot = cadEntity.ToEyeshotEntity() as ICurve; 
                            newLocalCurve = cadEntityAsEyeshot.Offset(-1 * amount, plane.AxisZ, 0, true);
                        }
                    }

                    var newEntity = newLocalCurve.CurveToCADEntity();
                    // The offset geometry is applied to the existing CAD entity, so the entity
                    // itself is updated.
                    cadEntity.Apply( newEntity);
                }

                return new UpdateJobResult(true, true);
            });

            // A single history point covers the whole batch of offsets.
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

    /// <summary>
    /// Sidebar model. The SaveInSettings attribute is applied to Amount.
    /// </summary>
    public class ScaleObjectsUserOperationDetails : UserOperationDetails
    {
        public ScaleObjectsUserOperationDetails()
        {
            this.DisplaySideBar = true;
            Instructions = "Click an object and watch it scale";
        }
        [LinearMeasurementValue(Label = "Amount:"), SaveInSettings]
        public LinearMeasurementValue Amount { get; set; }
    }


}
