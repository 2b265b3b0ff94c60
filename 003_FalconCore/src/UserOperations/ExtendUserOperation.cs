/*
 * Runs an interactive Extend command: the user picks a line or arc on the current working plane,
 * then a second line or arc, and the first is replaced by an extended version that reaches the
 * second. ExtendUserOperation gathers the two picks, hands them to ExtendOperations, swaps the
 * result into the page and shows a message for known failures. ExtendDetails is the side-bar
 * model. Changing its plane choice calls back into the operation to show only curves lying on that
 * plane and to drop pending picks. The _initialized flag stops those callbacks from filtering
 * while the operation is being built or while a page change is handled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Falcon.Core.Diagnostics;
using Falcon.Core.Engine;
using Falcon.Core.Entities;
using Falcon.Core.Entities.CAD;
using Falcon.Core.Events;
using Falcon.Core.Geometry;
using Falcon.Core.Geometry.EyeshotConversion;
using Falcon.Core.Interfaces;
using Falcon.Core.ORD;
using devDept.Eyeshot.Entities;
using System.Windows.Forms;
using devDept.Geometry;
using Arc = devDept.Eyeshot.Entities.Arc;
using Falcon.Core.Activities;
using Line = devDept.Eyeshot.Entities.Line;
using Entity = devDept.Eyeshot.Entities.Entity;
using Castle.Core.Internal;
using Falcon.Core.Attributes;
using Falcon.Core.UserOperations;

namespace Falcon.Core.UserOperations
{
    public class ExtendUserOperation : IExtendUserOperation, Handles<SelectedPageChanged>, Handles<UserControlPanel>,
        Handles<ClearCurrentOperation>
    {
        private readonly IManageCurrentPage _currentPageManager;
        private readonly IDisplayUserMessage _displayUserMessage;
        private readonly IJobHistoryProvider _jobHistoryProvider;
        private readonly IDiagnosticsLogger _diagnosticsLogger;
        /// <summary>
        /// Side-bar model whose SelectedExistingPlane setter calls OnSetExisting(true) and Clear on
        /// this operation.
        /// </summary>
        private readonly ExtendDetails _details;
        /// <summary>
        /// Picks collected so far; PerformExtend runs once it holds two, and Clear then empties it.
        /// </summary>
        private readonly List<CADEntitySelected> _selected;
        /// <summary>
        /// While false, OnSetExisting(true) returns at once, so setting a plane inside the
        /// constructor or Handle(SelectedPageChanged) does not re-filter the page.
        /// </summary>
        private bool _initialized;

        public ExtendUserOperation(IManageCurrentPage currentPageManager, IDisplayUserMessage displayUserMessage,
            IJobHistoryProvider jobHistoryProvider, IDiagnosticsLogger diagnosticsLogger)
        {
            _currentPageManager = currentPageManager;
            _displayUserMessage = displayUserMessage;
            _jobHistoryProvider = jobHistoryProvider;
            _diagnosticsLogger = diagnosticsLogger;
            // The ExtendDetails constructor sets SelectedExistingPlane, which calls
            // OnSetExisting(true) before _details is assigned; this false value makes that call
            // return early.
            _initialized = false;
            AllowSelection = true;
            _selected = new List<CADEntitySelected>();
            _details = new ExtendDetails(_currentPageManager, this);
            Details = _details;
            // The start-up pass filters every page by its own selected plane, unlike the
            // plane-changed path, which works only on the current page.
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
            // A plane must be chosen first, since only curves on that plane are shown and can be
            // picked.
            if (_details.SelectedExistingPlane.IsNullOrEmpty())
            {
                _displayUserMessage.DisplayStandardMessage("Extend", "Please select a plane to fillet from.",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // Picking the same entity twice is ignored, so the two picks are always different
            // entities.
            if (Contains(args))
            {
                return;
            }

            // Exact type checks, so subclasses of CADLine or CADArc are not accepted; hidden
            // entities (those off the plane) are skipped as well.
            if (((args.Entity.GetType() == typeof (CADLine)) || (args.Entity.GetType() == typeof (CADArc)))
                && args.Entity.Visible)
            {
                // An ORD entity cannot be the first pick, which is the one that gets extended, but
                // it can be the target.
                if (args.Entity.OrdEntity && (_selected.Count == 0))
                {
                    return;
                }

                _selected.Add(args);
                if (args.Entity is CADLine)
                {
                    // Adds a highlight for the pick as a temporary item, which Clear removes
                    // later.
                    _currentPageManager.AddTemporaryItem(
                        new SelectedLine(((CADLine) args.Entity).Point1, ((CADLine) args.Entity).Point2), true);
                }
                else
                {
                    _currentPageManager.AddTemporaryItem(
                        new SelectedArc(((CADArc) args.Entity).StartPoint, ((CADArc) args.Entity).MidPoint,
                            ((CADArc) args.Entity).EndPoint), true);
                }
            }

            // Fires only when this pick was the second one. Clear runs whether the extend worked
            // or not, so the user starts a new pair either way.
            if (_selected.Count == 2)
            {
                PerformExtend();
                Clear();
                DomainEvents.Raise(new AddHistoryPoint());
                DomainEvents.Raise(new RefreshViewport());
            }
        }

        /// <summary>
        /// Extends the first pick to the second. Success needs both a non-null entity and ErrorType
        /// -1; only then is the first entity removed and the new one added. ErrorType 1 and 2 give
        /// a message, and any other null result passes silently.
        /// </summary>
        private void PerformExtend()
        {
            var e = new ExtendOperations(_currentPageManager, _selected[0], _selected[1]);
            CADEntity newCADlyer = e.Extend();
            if ((newCADlyer != null) && (e.ErrorType == -1))
            {
                _currentPageManager.RemoveItem(_selected[0].Entity);
                _currentPageManager.AddItem(newCADlyer);
                DomainEvents.Raise(new CurrentPageChanged());
            }
            if ((newCADlyer == null) && (e.ErrorType == 1))
            {
                _displayUserMessage.DisplayStandardMessage("Extend", "Entities do not intersect.",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            if ((newCADlyer == null) && (e.ErrorType == 2))
            {
                _displayUserMessage.DisplayStandardMessage("Extend", "Entitiy is already extended.",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        public void Handle(SelectedPageChanged args)
        {
            // Lowered so that assigning SelectedExistingPlane below runs only Clear, not the plane
            // filter, and raised again at the end.
            _initialized = false;
            Clear();
            if (_currentPageManager.GetJobData().CurrentPage == null)
            {
                return;
            }
            var existingPlaneId = _currentPageManager.GetJobData().CurrentPage.SelectedPlaneId;
            // Loads the new page's own selected plane into the side bar, and UpdatePlanesList then
            // refreshes the choice list.
            _details.SelectedExistingPlane = _currentPageManager.GetJobData().CurrentPage.GetPlaneNameByID(existingPlaneId);
            UpdatePlanesList();
            _initialized = true;
        }

        public void Handle(UserControlPanel args)
        {
            // Saves the panel's controls in the job data, where UpdatePlanesList reads them back.
            _currentPageManager.GetJobData().SetControls(args.Controls);
        }

        public void Handle(ClearCurrentOperation args)
        {
            Clear();
        }

        /// <summary>
        /// With planeChanged true, it hides the current page, sets the chosen plane and shows again
        /// only lines and arcs within 0.1 of it. With false, it does the same for every page using
        /// each page's own selected plane, then restores the original current page.
        /// </summary>
        public void OnSetExisting(bool planeChanged)
        {
            if (_currentPageManager.GetJobData().Pages.Count == 0)
            {
                return;
            }
            if (planeChanged && !_initialized)
            {
                return;
            }
            string temp;
            if (planeChanged)
            {
                // The null branch falls back to the page's stored plane selection.
                if (_details == null)
                {
                    var selectedPlaneId = _currentPageManager.GetJobData().CurrentPage.SelectedPlaneId;
                    var planeName = _currentPageManager.GetJobData().CurrentPage.GetPlaneNameByID(selectedPlaneId);
                    _currentPageManager.SetPlane(planeName);
                }
                else
                {
                    _currentPageManager.SetPlane(_details.SelectedExistingPlane);
                }
                _currentPageManager.GetJobData().CurrentPage.SetVisible(false);
                List<CADPoint> p = _currentPageManager.GetJobData().CurrentPage.Plane;
                if (p == null) return;
                // The plane is built from the first three points of the page plane, so the list
                // needs at least three entries.
                var a = new Point3D(p[0].X, p[0].Y, p[0].Z);
                var b = new Point3D(p[1].X, p[1].Y, p[1].Z);
                var c = new Point3D(p[2].X, p[2].Y, p[2].Z);
                var pl = new Plane(a, b, c);
                // Works on a copy of the entity list and writes it back at the end; the entities
                // in it are shared, so their Visible flags change in place.
                var entities = new List<CADEntity>(_currentPageManager.GetJobData().CurrentPage.Entities);
                foreach (CADEntity e in entities)
                {
                    Entity ent = e.ToEyeshotEntity();
                    if ((ent is Line) || (ent is Arc))
                    {
                        ICurve curve = (ICurve) ent;
                        if (curve.IsInPlane(pl, 0.1))
                        {
                            e.Visible = true;
                        }
                    }
                }

                // ORD pages keep walls in their extra page details, outside the entity list, so
                // walls are shown by their own plane check.
                var isOrdPage = _currentPageManager.GetJobData().CurrentPage.AdditionalPageDetails.ContainsKey("ORD_DETAILS");
                if (isOrdPage)
                {
                    foreach (ORDWallGroup wallGroup in ((ORDDetails)_currentPageManager.GetJobData().CurrentPage.AdditionalPageDetails["ORD_DETAILS"]).WallGroups)
                    {
                        foreach (ORDWall wall in wallGroup.Walls)
                        {
                            wall.SetVisibleIfOnPlane(_currentPageManager.GetJobData().CurrentPage.Plane);
                        }
                    }
                }

                _currentPageManager.GetJobData().CurrentPage.Entities = entities;
                DomainEvents.Raise(new AddTemporaryHistoryPoint());
                DomainEvents.Raise(new CurrentPageChanged());
                return;
            }
            // The loop below switches CurrentPageId to each page in turn, so the caller's page id
            // is saved here and restored after the loop.
            temp = _currentPageManager.GetJobData().CurrentPageId;

            foreach (JobPage page in _currentPageManager.GetJobData().Pages)
            {
                _currentPageManager.GetJobData().CurrentPageId = page.Id;
                _currentPageManager.SetPlane(page.GetPlaneNameByID(page.SelectedPlaneId));
                _currentPageManager.GetJobData().CurrentPage.SetVisible(false);
                List<CADPoint> p = _currentPageManager.GetJobData().CurrentPage.Plane;
                // A page with no plane skips the showing step, but SetVisible(false) has already
                // run on it.
                if (p == null) continue;
                var a = new Point3D(p[0].X, p[0].Y, p[0].Z);
                var b = new Point3D(p[1].X, p[1].Y, p[1].Z);
                var c = new Point3D(p[2].X, p[2].Y, p[2].Z);
                var pl = new Plane(a, b, c);
                var entities = new List<CADEntity>(_currentPageManager.GetJobData().CurrentPage.Entities);
                foreach (CADEntity e in entities)
                {
                    Entity ent = e.ToEyeshotEntity();
                    if ((ent is Line) || (ent is Arc))
                    {
                        ICurve curve = (ICurve) ent;
                        if (curve.IsInPlane(pl, 0.1))
                        {
                            e.Visible = true;
                        }
                    }
                }

                var isOrdPage = _currentPageManager.GetJobData().CurrentPage.AdditionalPageDetails.ContainsKey("ORD_DETAILS");
                if (isOrdPage)
                {
                    foreach (ORDWallGroup wallGroup in ((ORDDetails)_currentPageManager.GetJobData().CurrentPage.AdditionalPageDetails["ORD_DETAILS"]).WallGroups)
                    {
                        foreach (ORDWall wall in wallGroup.Walls)
                        {
                            wall.SetVisibleIfOnPlane(_currentPageManager.GetJobData().CurrentPage.Plane);
                        }
                    }
                }

                _currentPageManager.GetJobData().CurrentPage.Entities = entities;
                DomainEvents.Raise(new AddTemporaryHistoryPoint());
            }
            _currentPageManager.GetJobData().CurrentPageId = temp;
            // The page number comes from parsing the saved id, so page ids are expected to be
            // integer strings.
            _currentPageManager.GetJobData().CurrentPageNumber = int.Parse(temp);
            DomainEvents.Raise(new CurrentPageChanged());
        }

        public void OnClearPending(object obj)
        {
            Clear();
        }

        public void UpdatePlanesList()
        {
            List<string> existingPlaneNames = _currentPageManager.ExistingPlaneNames();
            var id = _currentPageManager.GetJobData().CurrentPage.SelectedPlaneId;
            var name = _currentPageManager.GetJobData().CurrentPage.GetPlaneNameByID(id);
            // Sends the current page's plane name and all existing plane names to the "Existing
            // Planes:" choice control.
            DomainEvents.Raise(new UpdateChoiceControl(_currentPageManager.GetJobData().GetControls(), "Existing Planes:", null, name, existingPlaneNames));
        }

        private bool Contains(CADEntitySelected entity)
        {
            // Matches by entity reference, not by the selection event.
            return _selected.Any(s => s.Entity == entity.Entity);
        }

        /// <summary>
        /// Drops the picks, their highlights and any pending points, then asks for a redraw.
        /// </summary>
        public void Clear()
        {
            if (_selected != null)
            {
                _selected.Clear();
            }
            _currentPageManager.ClearTemporaryItems();
            _currentPageManager.ClearPendingPoints();

            DomainEvents.Raise(new CurrentPageChanged());
        }

        /// <summary>
        /// Makes every page visible again, undoing the plane filtering, and clears temporary
        /// history. Errors are logged and not rethrown, and the final redraw is raised even after
        /// an error.
        /// </summary>
        public void Dispose()
        {
            try
            {
                foreach (JobPage page in _currentPageManager.GetJobData().Pages)
                {
                    page.SetVisible(true);
                }
                Clear();
                _jobHistoryProvider.ClearTemporaryPoints();
                _jobHistoryProvider.Recolor();
                _jobHistoryProvider.SetMaxUndo(false);
            }
            catch (Exception e)
            {
                _diagnosticsLogger.WriteException(e);
            }
            DomainEvents.Raise(new CurrentPageChanged());
        }

        public void CADEntitiesSelected(CADEntitiesSelected args)
        {
        }

        public void MeasurementRecieved(MeasurementRecieved args)
        {
        }
    }

    public class ExtendDetails : UserOperationDetails
    {
        private readonly IManageCurrentPage _manageCurrentPage;
        private readonly ExtendUserOperation _operation;
        private string _selectedExistingPlane;

        public ExtendDetails(IManageCurrentPage manageCurrentPage, ExtendUserOperation operation)
        {
            _manageCurrentPage = manageCurrentPage;
            _operation = operation;
            DisplaySideBar = true;
            Instructions =
                "First click on the line/arc you would like to extend, then click on the line/arc you would like to extend to.";
            // Calls the setter, so OnSetExisting(true) and Clear run while the operation is still
            // being built.
            SelectedExistingPlane = manageCurrentPage.GetCurrentPlane();
        }

        /// <summary>
        /// DataSource names the ExistingPlanes property below, which supplies the choices.
        /// </summary>
        [Choice(Label = "Existing Planes:", DataSource = "ExistingPlanes")]
        public string SelectedExistingPlane
        {
            get { return _selectedExistingPlane; }
            // Every change, whether from the UI or from code, re-filters the page and throws away
            // pending picks.
            set
            {
                _selectedExistingPlane = value;
                _operation.OnSetExisting(true);
                _operation.Clear();
            }
        }

        [Button(Label = "Clear Pending")]
        public Action<object> ClearPending
        {
            get { return _operation.OnClearPending; }
        }

        public List<String> ExistingPlanes
        {
            // Reads the plane names anew on each get instead of caching them.
            get { return _manageCurrentPage.ExistingPlaneNames(); }
        }
    }
}
