/*
 * Trims one line or arc against another. The first visible line or arc clicked is held with a
 * highlight, and the second is the one it is trimmed against; once two distinct entities are held,
 * TrimOperation runs, the first entity is replaced by the curves it returns, and the selection is
 * cleared. While the operation is active, each page is hidden and then only lines and arcs lying
 * on its chosen plane are shown: this happens for every page at start and for the current page
 * when the user picks a plane. Dispose makes all pages visible again. _selected and _initialized
 * are shared by the selection path, the plane-change path and callbacks from TrimDetails.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Castle.Core.Internal;
using Falcon.Core.Activities;
using Falcon.Core.Diagnostics;
using Falcon.Core.Engine;
using Falcon.Core.Entities;
using Falcon.Core.Entities.CAD;
using Falcon.Core.Events;
using Falcon.Core.Geometry;
using Falcon.Core.Geometry.EyeshotConversion;
using Falcon.Core.Interfaces;
using devDept.Eyeshot.Entities;
using devDept.Geometry;

namespace Falcon.Core.UserOperations
{
    public class TrimUserOperation : ITrimUserOperation, Handles<SelectedPageChanged>, Handles<UserControlPanel>,Handles<ClearCurrentOperation>
    {
        private readonly IManageCurrentPage _currentPageManager;
        private readonly IDisplayUserMessage _displayUserMessage;
        private readonly IJobHistoryProvider _jobHistoryProvider;
        private readonly IDiagnosticsLogger _diagnosticsLogger;

        /// <summary>
        /// Holds the clicks in order: index 0 is the entity removed and replaced, and index 1 is
        /// the one it is trimmed against. The same entity never appears twice.
        /// </summary>
        private readonly List<CADEntitySelected> _selected;

        private readonly TrimDetails _details;

        /// <summary>
        /// False during construction and while a page change is applied, which turns
        /// OnSetExisting(true), called from the TrimDetails setter, into a no-op at those times.
        /// </summary>
        private bool _initialized;

        public TrimUserOperation(IManageCurrentPage currentPageManager, IDisplayUserMessage displayUserMessage,
            IJobHistoryProvider jobHistoryProvider, IDiagnosticsLogger diagnosticsLogger)
        {
            _currentPageManager = currentPageManager;
            _displayUserMessage = displayUserMessage;
            _jobHistoryProvider = jobHistoryProvider;
            _diagnosticsLogger = diagnosticsLogger;

            _initialized = false;

            // TrimDetails' constructor calls back into OnSetExisting and Clear before _selected
            // exists and while _initialized is false.
            _details = new TrimDetails(_currentPageManager, this);
            Details = _details;
            AllowSelection = true;
            _selected = new List<CADEntitySelected>();

            // false applies each page's own saved plane rather than a side-bar choice; this runs
            // before _initialized becomes true.
            OnSetExisting(false);

            // Paired with SetMaxUndo(false) in Dispose.
            _jobHistoryProvider.SetMaxUndo(true);

            DomainEvents.Raise(new CurrentPageChanged());

            _initialized = true;
        }

        public IUserOperationDetails Details { get; set; }

        public bool AllowSelection { get; set; }

        public bool KeepPendingPoints { get; set; }

        public bool KeepPendingPointsOnExit { get; set; }

        public string Arguments { get; set; }

        public void CADEntitySelected(CADEntitySelected args)
        {
            // Without a chosen plane, no selection is recorded.
            if (_details.SelectedExistingPlane.IsNullOrEmpty())
            {
                _displayUserMessage.DisplayStandardMessage("Trim", "Please select a plane to fillet from.", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            // Clicking an entity that is already held is ignored, so the pair is always two
            // distinct entities.
            if(Contains(args))
            {
                return;
            }

            // The type must match exactly, so subclasses of CADLine or CADArc are not accepted.
            // Hidden entities, such as those off the chosen plane, cannot be picked.
            if ((args.Entity.GetType() == typeof (CADLine) || args.Entity.GetType() == typeof (CADArc)) &&
                args.Entity.Visible)
            {
                _selected.Add(args);

                if (args.Entity is CADLine)
                {
                    // The highlight is a temporary item, and Clear removes it again.
                    _currentPageManager.AddTemporaryItem(new SelectedLine(((CADLine) args.Entity).Point1,
                        ((CADLine) args.Entity).Point2), true);
                }
                else
                {
                    _currentPageManager.AddTemporaryItem(new SelectedArc(((CADArc) args.Entity).StartPoint,
                        ((CADArc) args.Entity).MidPoint,
                        ((CADArc) args.Entity).EndPoint), true);
                }
            }

            // A click on an unsupported entity still reaches this check; while fewer than two
            // entities are held, the method just waits.
            if (_selected.Count != 2)
                return;

            // Clear runs whether or not the trim succeeded, so after a failure both entities must
            // be picked again.
            PerformTrim();
            Clear();
            DomainEvents.Raise(new AddHistoryPoint());
            DomainEvents.Raise(new RefreshViewport());
        }

        private void PerformTrim()
        {
            // TrimOperation reports its outcome through ErrorType. A result with -1 means success,
            // and no result with 1 means the entities do not intersect; any other combination
            // leaves the page untouched with no message.
            var trimOp = new TrimOperation(_selected[0], _selected[1]);
            var returnedValues = trimOp.Trim();

            if (returnedValues != null && trimOp.ErrorType == -1)
            {
                // Only the first entity is removed; the one trimmed against stays as it was.
                _currentPageManager.RemoveItem(_selected[0].Entity);

                foreach (var value in returnedValues.ToList())
                {
                    _currentPageManager.AddItem(value.CurveToCADEntity());
                }

                DomainEvents.Raise(new CurrentPageChanged());
            }

            if (returnedValues == null && trimOp.ErrorType == 1)
            {
                _displayUserMessage.DisplayStandardMessage("Trim", "Entities do not intersect.", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        public void Handle(SelectedPageChanged args)
        {
            // Clearing the flag first keeps the SelectedExistingPlane assignment below from
            // running OnSetExisting(true), so page visibility is not reapplied here; the setter
            // still calls Clear.
            _initialized = false;
            Clear();

            // With no current page, the method returns with _initialized still false, so later
            // plane choices are ignored until a page is selected.
            if (_currentPageManager.GetJobData().CurrentPage == null)
            {
                return;
            }

            var selectedPlaneId = _currentPageManager.GetJobData().CurrentPage.SelectedPlaneId;
            _details.SelectedExistingPlane = _currentPageManager.GetJobData().CurrentPage.GetPlaneNameByID(selectedPlaneId);

            // The names go to the choice control labelled "Existing Planes:", which must match the
            // Choice label on TrimDetails.SelectedExistingPlane.
            UpdatePlanesList();
            _initialized = true;
        }

        public void Handle(UserControlPanel args)
        {
            // The controls are stored on the job data so that UpdatePlanesList can pass them with
            // the choice update later.
            _currentPageManager.GetJobData().SetControls(args.Controls);
        }

        public void Handle(ClearCurrentOperation args)
        {
            Clear();
        }

        /// <summary>
        /// true handles a side-bar choice for the current page. false reapplies each page's saved
        /// plane across all pages and then restores the current page.
        /// </summary>
        public void OnSetExisting(bool planeChanged)
        {
            // A job with no pages has nothing to filter, which also skips the later calls to
            // CurrentPage.
            if (_currentPageManager.GetJobData().Pages.Count == 0)
            {
                return;
            }

            if (planeChanged && !_initialized)
            {
                return;
            }

            string currentPageNum;

            //Method that corresponds to changes in the combobox
            if (planeChanged)
            {
                if (_details == null)
                {
                    var id = _currentPageManager.GetJobData().CurrentPage.SelectedPlaneId;
                    var plane = _currentPageManager.GetJobData().CurrentPage.GetPlaneNameByID(id);
                    _currentPageManager.SetPlane(plane);
                }
                else
                {
                    _currentPageManager.SetPlane(_details.SelectedExistingPlane);
                }

                _currentPageManager.GetJobData().CurrentPage.SetVisible(false);

                // The plane is built from the first three stored points. A null Plane returns
                // after SetVisible(false), leaving that page with nothing re-shown.
                var newPlanePoints = _currentPageManager.GetJobData().CurrentPage.Plane;
                if (newPlanePoints == null)
                {
                    return;
                }

                var p1 = new Point3D(newPlanePoints[0].X, newPlanePoints[0].Y, newPlanePoints[0].Z);
                var p2 = new Point3D(newPlanePoints[1].X, newPlanePoints[1].Y, newPlanePoints[1].Z);
                var v3 = new Point3D(newPlanePoints[2].X, newPlanePoints[2].Y, newPlanePoints[2].Z);

                var newPlane = new Plane(p1, p2, v3);
                // The loop works on a copy of the entity list, and the copy is assigned back
                // through the page's Entities setter.
                var allEntities = new List<CADEntity>(_currentPageManager.GetJobData().CurrentPage.Entities);

                foreach (var entity in allEntities)
                {
                    var eyeshotEntity = entity.ToEyeshotEntity();
                    // Only lines and arcs within the 0.1 tolerance passed to IsInPlane are shown
                    // again; other entity kinds stay as SetVisible(false) left them.
                    if ((eyeshotEntity is Line || eyeshotEntity is Arc) && ((ICurve)eyeshotEntity).IsInPlane(newPlane, 0.1))
                    {
                        entity.Visible = true;
                    }
                }

                _currentPageManager.GetJobData().CurrentPage.Entities = allEntities;

                // Temporary history points record the visibility change; Dispose discards them
                // through ClearTemporaryPoints.
                DomainEvents.Raise(new AddTemporaryHistoryPoint());
                DomainEvents.Raise(new CurrentPageChanged());
            }

                //Change all pages
            else
            {
                // The current page id is saved because the loop switches CurrentPageId to each
                // page in turn, so SetPlane and CurrentPage act on that page.
                currentPageNum = _currentPageManager.GetJobData().CurrentPageId;

                foreach (JobPage page in _currentPageManager.GetJobData().Pages)
                {
                    _currentPageManager.GetJobData().CurrentPageId = page.Id;
                    _currentPageManager.SetPlane(page.GetPlaneNameByID(page.SelectedPlaneId));
                    _currentPageManager.GetJobData().CurrentPage.SetVisible(false);

                    var newPlanePoints = _currentPageManager.GetJobData().CurrentPage.Plane;
                    if (newPlanePoints == null)
                    {
                        // A page without plane points stays as SetVisible(false) left it and gets
                        // no history point.
                        continue;
                    }

                    var p1 = new Point3D(newPlanePoints[0].X, newPlanePoints[0].Y, newPlanePoints[0].Z);
                    var p2 = new Point3D(newPlanePoints[1].X, newPlanePoints[1].Y, newPlanePoints[1].Z);
                    var v3 = new Point3D(newPlanePoints[2].X, newPlanePoints[2].Y, newPlanePoints[2].Z);

                    var newPlane = new Plane(p1, p2, v3);
                    var allEntities = new List<CADEntity>(_currentPageManager.GetJobData().CurrentPage.Entities);

                    foreach (var entity in allEntities)
                    {
                        var eyeshotEntity = entity.ToEyeshotEntity();
                        if ((eyeshotEntity is Line || eyeshotEntity is Arc) && ((ICurve)eyeshotEntity).IsInPlane(newPlane, 0.1))
                        {
                            entity.Visible = true;
                        }
                    }

                    _currentPageManager.GetJobData().CurrentPage.Entities = allEntities;

                    DomainEvents.Raise(new AddTemporaryHistoryPoint());
                }

                _currentPageManager.GetJobData().CurrentPageId = currentPageNum;
                // The page number is derived by parsing the id, so ids must be integer strings:
                // "3" gives 3, and a non-numeric id throws FormatException.
                _currentPageManager.GetJobData().CurrentPageNumber = int.Parse(currentPageNum);

                DomainEvents.Raise(new CurrentPageChanged());
            }
        }

        public void OnClearPending(object obj)
        {
            Clear();
        }

        private void UpdatePlanesList()
        {
            var list = _currentPageManager.ExistingPlaneNames();
            var selectedPlaneId = _currentPageManager.GetJobData().CurrentPage.SelectedPlaneId;
            var selectedPlane = _currentPageManager.GetJobData().CurrentPage.GetPlaneNameByID(selectedPlaneId);

            DomainEvents.Raise(new UpdateChoiceControl(_currentPageManager.GetJobData().GetControls(), "Existing Planes:", null, selectedPlane, list));
        }

        /// <summary>
        /// Entities are compared by reference, so two events for the same object match even when
        /// their click points differ.
        /// </summary>
        private bool Contains(CADEntitySelected entity)
        {
            foreach (var curEntity in _selected)
            {
                if (curEntity.Entity == entity.Entity)
                {
                    return true;
                }
            }

            return false;
        }

        public void Clear()
        {
            // The null-conditional covers the call made from TrimDetails' constructor, which
            // happens before _selected is assigned.
            _selected?.Clear();

            _currentPageManager.ClearTemporaryItems();
            _currentPageManager.ClearPendingPoints();

            DomainEvents.Raise(new CurrentPageChanged());
        }

        /// <summary>
        /// Dispose makes every page visible, discards temporary history points and resets the undo
        /// setting from the constructor. A failure is logged instead of thrown, and
        /// CurrentPageChanged is raised in either case.
        /// </summary>
        public void Dispose()
        {
            try
            {
                foreach (var jobPage in _currentPageManager.GetJobData().Pages)
                {
                    jobPage.SetVisible(true);
                }

                Clear();

                _jobHistoryProvider.ClearTemporaryPoints();
                _jobHistoryProvider.Recolor();
                _jobHistoryProvider.SetMaxUndo(false);
            }
            catch (System.Exception e)
            {
                _diagnosticsLogger.WriteException(e);
            }
            
            DomainEvents.Raise(new CurrentPageChanged());
        }

        /// <summary>
        /// Only single selections drive this operation; multi-selection and measurement input do
        /// nothing.
        /// </summary>
        public void CADEntitiesSelected(CADEntitiesSelected args)
        {
        }

        public void MeasurementRecieved(MeasurementRecieved args)
        {
        }
    }
}
