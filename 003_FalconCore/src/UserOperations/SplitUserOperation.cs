/*
 * Splits a clicked CAD line in two at a distance the user enters in the side bar. Selections
 * arrive at CADEntitySelected, which checks the entered distance against validity and the line's
 * length. SplitLine then edits the page inside an UpdateJob callback: it shortens the selected
 * line to end at the split point, adds a new line on the same layer covering the rest, and then
 * raises a history point.
 */
using System.Linq;
using Falcon.Core.Engine;
using Falcon.Core.Entities;
using Falcon.Core.Entities.CAD;
using Falcon.Core.Events;
using Falcon.Core.Geometry;
using Falcon.Core.Geometry.EyeshotConversion;
using Falcon.Core.Interfaces;

namespace Falcon.Core.UserOperations
{
    public class SplitUserOperation : ISplitUserOperation
    {
        private IManageCurrentPage _manageCurrentPage;
        private readonly IProvideStatus _statusProvider;
        private readonly IDistanceConverter _converter;
        private SplitLineDetails _splitLineDetails;


        public SplitUserOperation(IManageCurrentPage currentPageManager, IProvideStatus statusProvider, IDistanceConverter converter)
        {
            _manageCurrentPage = currentPageManager;
            _statusProvider = statusProvider;
            _converter = converter;

            // Details and this field refer to the same object, so a Distance set through Details
            // is the value CADEntitySelected reads.
            _splitLineDetails = new SplitLineDetails();

            Details = _splitLineDetails;
            AllowSelection = true;
        }

        public void CADEntitySelected(CADEntitySelected args)
        {
            // Validity is checked before any geometry work; an invalid distance changes nothing on
            // the page except clearing temporary items.
            if (!_splitLineDetails.Distance.IsValid)
            {
                _statusProvider.UpdateStatus("Split distance must be a valid number.");
                _manageCurrentPage.ClearTemporaryItems();
            }
            else
            {
                var line = args.Entity as CADLine;
                var newArc = args.Entity as CADArc;
                // Anything other than a line, arcs included, is ignored without a status message.
                if (line == null)
                {
                    return;
                }
                // The distance is compared in the converter's common value. For example, 12
                // against a line length of 10 is refused, while exactly 10 is allowed.
                if (_splitLineDetails.Distance.GetCommonValue(_converter) > line.Length())
                {
                    _statusProvider.UpdateStatus("Split distance must not exceed the line length.");
                    _manageCurrentPage.ClearTemporaryItems();
                    return;
                }
                if (line != null)
                {
                    SplitLine(args, line);
                    _statusProvider.UpdateStatus("Line successfully split.");
                }
            }
        }

        private void SplitLine(CADEntitySelected args, CADLine selectedLine)
        {
            _manageCurrentPage.UpdateJob(() =>
            {
                var selectedLineEyeshot = (devDept.Eyeshot.Entities.Line)selectedLine.ToEyeshotEntity();
                var distanceFromSelected = _splitLineDetails.Distance.GetCommonValue(_converter);
                // The distance is measured from whichever endpoint is nearer the click. When
                // Point2 is closer, it is turned into an offset from Point1: length 10, distance 3
                // and a click near Point2 give 7, so the split lies 3 from Point2. A tie counts
                // from Point1.
                if (selectedLine.Point1.DistanceFrom(args.Closest) > selectedLine.Point2.DistanceFrom(args.Closest))
                {
                    distanceFromSelected = selectedLine.Length() - distanceFromSelected;
                }

                var splitPoint = selectedLineEyeshot.PointAt(distanceFromSelected);

                // The new line takes the original Point2 before it is overwritten two lines below;
                // doing these steps in the other order would give the new piece zero length.
                var splitLine = new CADLine(splitPoint.ToCADPoint(), selectedLine.Point2);
                splitLine.LayerId = selectedLine.LayerId;

                // The selected line stays on the page as the first segment, edited in place, so
                // only the second segment is added.
                selectedLine.Point2 = splitPoint.ToCADPoint();
                _manageCurrentPage.AddItem(splitLine);
                return new UpdateJobResult(true);
            });

            // The history point is raised after UpdateJob returns, so it follows the completed
            // edit.
            DomainEvents.Raise(new AddHistoryPoint());
        }

        private void SplitArc(CADEntitySelected args, CADArc selectedArc)
        {
            _manageCurrentPage.UpdateJob(() =>
            {
                var selectedArcEyeshot = (devDept.Eyeshot.Entities.Arc)selectedArc.ToEyeshotEntity();
                var distanceFromSelected = _splitLineDetails.Distance.GetCommonValue(_converter);
                if (selectedArc.Point1.DistanceFrom(args.Closest) > selectedArc.Point3.DistanceFrom(args.Closest))
                {
                    distanceFromSelected = selectedArc.Length() - distanceFromSelected;
                }

                var splitPoint1 = selectedArcEyeshot.GetPointsByLength(distanceFromSelected).ToList().First();
                var midPoint = ((devDept.Eyeshot.Entities.Circle)selectedArcEyeshot).PointAt(0.5);
                var startPoint = ((devDept.Eyeshot.Entities.Circle)selectedArcEyeshot).PointAt(selectedArcEyeshot.Length() - 0.5);

                var splitArc = new CADArc(splitPoint1.ToCADPoint(), startPoint.ToCADPoint(), selectedArc.Point3);
                splitArc.LayerId = selectedArc.LayerId;

                selectedArc.Point2 = midPoint.ToCADPoint();
                selectedArc.Point3 = splitPoint1.ToCADPoint();

                _manageCurrentPage.AddItem(splitArc);

                return new UpdateJobResult(true);
            });
        }

        /// <summary>
        /// This operation reacts only to single selections; multi-selection and measurement input
        /// do nothing.
        /// </summary>
        public void CADEntitiesSelected(CADEntitiesSelected args)
        {
        }

        public void MeasurementRecieved(MeasurementRecieved args)
        {
        }

        /// <summary>
        /// Set once in the constructor and read-only from outside.
        /// </summary>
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
