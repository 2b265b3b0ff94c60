/*
 * Creates parallel offset copies of lines and arcs on a chosen plane. On start, and whenever the
 * plane changes, each page is hidden and only the lines and arcs lying in its plane are made
 * visible again. The first click on a visible line or arc previews two temporary curves, one on
 * each side at the entered distance. A second click on one of those previews commits it as a real
 * entity with a history point. OffsetDetails drives plane changes through OnSetExisting and Clear,
 * and domain events clear the operation, switch pages or store panel controls. Disposing makes
 * every page visible again and resets history state.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Castle.Core.Internal;
using Falcon.Core.Activities;
using Falcon.Core.Diagnostics;
using Falcon.Core.Engine;
using Falcon.Core.Entities;
using Falcon.Core.Entities.CAD;
using Falcon.Core.Events;
using Falcon.Core.Geometry.EyeshotConversion;
using Falcon.Core.Interfaces;
using devDept.Eyeshot.Entities;


using System;
using System.Linq;

namespace Falcon.Core.UserOperations
{
    public class OffsetUserOperation : IOffsetUserOperation,
                                        Handles<ClearCurrentOperation>,
                                        Handles<SelectedPageChanged>,
                                        Handles<UserControlPanel>,
                                        IDisposable
    {

        private readonly IManageCurrentPage _currentPage;
        private readonly IProvideStatus _statusProvider;
        private readonly IDistanceConverter _converter;
        private readonly IJobHistoryProvider _jobHistoryProvider;
        private readonly IDisplayUserMessage _displayUserMessage;
        private readonly IDiagnosticsLogger _diagnosticsLogger;
        /// <summary>
        /// Index 0 holds the picked source entity and index 1 the picked preview; the count decides
        /// what CADEntitySelected does next.
        /// </summary>
        private readonly List<CADEntity> _selected;
        private readonly OffsetDetails _details;
        /// <summary>
        /// False during construction and during a page switch, so that setting
        /// SelectedExistingPlane at those times does not run the visibility pass in
        /// OnSetExisting(true).
        /// </summary>
        private bool _initialized;

        public OffsetUserOperation(IManageCurrentPage currentPage,
                                    IProvideStatus statusProvider,
                                    IDistanceConverter converter,
                                    IJobHistoryProvider jobHistoryProvider,
                                    IDisplayUserMessage displayUserMessage,
                                    IDiagnosticsLogger diagnosticsLogger)
        {
            _currentPage = currentPage;
            _statusProvider = statusProvider;
            _converter = converter;
            _jobHistoryProvider = jobHistoryProvider;
            _displayUserMessage = displayUserMessage;
            _diagnosticsLogger = diagnosticsLogger;
            _initialized = false;
            // Details must exist before OnSetExisting(false) below, because that call reads
            // _details.
            Details = _details = new OffsetDetails(_currentPage, this);

            _details.ClearPending = e => { Clear(); };

            AllowSelection = true;

            _selected = new List<CADEntity>();

            // With planeChanged false, visibility is recomputed for every page using each page's
            // own selected plane, not only the current page.
            OnSetExisting(false);

            // Paired with SetMaxUndo(false) in Dispose.
            _jobHistoryProvider.SetMaxUndo(true);

            DomainEvents.Raise(new CurrentPageChanged());
            _initialized = true;
        }

        #region OperationEvents

        public void CADEntitySelected(CADEntitySelected args)
        {
            // With no plane chosen nothing is offset; the user is told, and the selection is left
            // unchanged.
            if (_details.SelectedExistingPlane.IsNullOrEmpty())
            {
                _displayUserMessage.DisplayStandardMessage("Offset", "Please select a plane to offset from.",
                                                           MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            // Hidden entities are ignored, so only lines and arcs left visible by the plane pass
            // can be offset.
            if ((args.Entity is CADLine || args.Entity is CADArc) && args.Entity.Visible)
            {
                // Clicking an edge of the plane's own reference triangle does nothing.
                if(IsPlaneLine(args.Entity)) return;
                if (!_selected.Contains(args.Entity))
                {
                    // The first pick accepts any qualifying line or arc. A later pick must be a
                    // preview entity (SelectedLine or SelectedArc), so clicking another ordinary
                    // line while previews are shown does nothing. A repeated click on an entity
                    // already in _selected adds nothing but still reaches the count checks below.
                    if (_selected.Count == 0)
                    {
                        _selected.Add(args.Entity);
                    }
                    else
                    {
                        if (args.Entity is SelectedLine || args.Entity is SelectedArc)
                        {
                            _selected.Add(args.Entity);
                        }
                        else
                            return;
                    }
                }

                if (_selected.Count == 1)
                {
                    // An invalid amount clears the pick and shows a status message instead of
                    // previewing.
                    if (!_details.Amount.IsValid)
                    {
                        _statusProvider.UpdateStatus("Offset amount must be a valid number.");
                        Clear();
                        return;
                    }

                    // Previews are added without history, so they are not separate undo steps.
                    _currentPage.UpdateJobWithoutHistory(() =>
                    {
                        var plane = _currentPage.GetPlane().ToEyeshotPlane();
                        var addOffset = (_selected[0]).ToEyeshotEntity() as ICurve;


                        // Offsetting by +d and -d along the plane normal gives one candidate on
                        // each side, where d is the amount converted through _converter; for
                        // example, an amount of 2 yields one curve 2 away on each side. Offset may
                        // return null, and that side then gets no preview.
                        var offsetCurve = addOffset.Offset(_details.Amount.GetCommonValue(_converter), plane.AxisZ, 0.0, true);
                        var trimOffset = addOffset.Offset(-1*_details.Amount.GetCommonValue(_converter), plane.AxisZ, 0.0, true);

                        if (offsetCurve != null)
                            _currentPage.AddTemporaryItem(offsetCurve.CurveToCADEntity().CreateSelectedEntity(), false);
                        if (trimOffset != null)
                            _currentPage.AddTemporaryItem(trimOffset.CurveToCADEntity().CreateSelectedEntity(), false);

                        DomainEvents.Raise(new CurrentPageChanged());

                        return new UpdateJobResult(true);
                    });
                }

                // Count 2 means a preview was picked: it is turned back into a normal entity and
                // added inside a history-recording update, which also clears selection and
                // previews. The history point and viewport refresh are raised after the update
                // returns.
                if (_selected.Count == 2)
                {
                    _currentPage.UpdateJob(() =>
                    {
                        _currentPage.AddItem(_selected[1].CreateEntityFromSelected());
                        Clear();
                        return new UpdateJobResult(true);
                    });
                    DomainEvents.Raise(new AddHistoryPoint());
                    DomainEvents.Raise(new RefreshViewport());
                }
            }
        }

        public void Handle(UserControlPanel args)
        {
            // Stores the panel's controls on the job, so UpdatePlanesList can later reach the
            // Existing Planes control through GetControls.
            _currentPage.GetJobData().SetControls(args.Controls);
        }

        public void Handle(ClearCurrentOperation args)
        {
            Clear();
        }

        public void Handle(SelectedPageChanged args)
        {
            // While the plane field is reset the setter only clears and skips the visibility pass.
            // If the new page is null, _initialized stays false, so later plane choices are
            // ignored by OnSetExisting until another page switch sets it.
            _initialized = false;
            Clear();
            if (_currentPage.GetJobData().CurrentPage == null) return;
            string selectedPlaneId = _currentPage.GetJobData().CurrentPage.SelectedPlaneId;
            _details.SelectedExistingPlane = _currentPage.GetJobData().CurrentPage.GetPlaneNameByID(selectedPlaneId);
            UpdatePlanesList();
            _initialized = true;
        }

        private bool IsPlaneLine(CADEntity entity)
        {
            // Arcs are never treated as plane edges. Lines are compared in both directions against
            // the three edges formed by the plane's first three points.
            if(entity is CADArc) return false;
            var plane = _currentPage.GetPlane();
            var line = ((CADLine) entity).ToEyeshotEntity() as Line;

            if (line == null) return false;
            if (Equals(line.StartPoint, plane[0].ToEyeshotPoint()) && Equals(line.EndPoint, plane[1].ToEyeshotPoint()) ||
                Equals(line.StartPoint, plane[0].ToEyeshotPoint()) && Equals(line.EndPoint, plane[2].ToEyeshotPoint()) ||
                Equals(line.StartPoint, plane[1].ToEyeshotPoint()) && Equals(line.EndPoint, plane[2].ToEyeshotPoint()) ||
                Equals(line.EndPoint, plane[0].ToEyeshotPoint()) && Equals(line.StartPoint, plane[1].ToEyeshotPoint()) ||
                Equals(line.EndPoint, plane[0].ToEyeshotPoint()) && Equals(line.StartPoint, plane[2].ToEyeshotPoint()) ||
                Equals(line.EndPoint, plane[1].ToEyeshotPoint()) && Equals(line.StartPoint, plane[2].ToEyeshotPoint()))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Points match when X, Y and Z agree after rounding to 5 decimals. For example, 1.000004
        /// and 0.999996 both become 1.00000 and match, while 1.000004 and 1.000006 become 1.00000
        /// and 1.00001 and do not match, although they are closer together.
        /// </summary>
        public bool Equals(devDept.Geometry.Point3D entity1, devDept.Geometry.Point3D entity2)
        {
            if (Math.Round(entity1.X, 5).Equals(Math.Round(entity2.X, 5))
                && Math.Round(entity1.Y, 5).Equals(Math.Round(entity2.Y, 5))
                && Math.Round(entity1.Z, 5).Equals(Math.Round(entity2.Z, 5)))
            {
                return true;
            }
            return false;
        }

        private void UpdatePlanesList()
        {
            List<string> pages = _currentPage.ExistingPlaneNames();
            string id = _currentPage.GetJobData().CurrentPage.SelectedPlaneId;
            string planeName = _currentPage.GetJobData().CurrentPage.GetPlaneNameByID(id);

            // The control is found by its label text, which must equal the Choice label declared
            // in OffsetDetails.
            DomainEvents.Raise(new UpdateChoiceControl(_currentPage.GetJobData().GetControls(), 
                                                        "Existing Planes:",
                                                        null,
                                                        planeName,
                                                        pages));
        }

        public void OnSetExisting(bool planeChanged)
        {
            // With no pages there is nothing to show. A plane change before initialization is
            // ignored, which covers the calls from OffsetDetails' constructor and from the
            // page-switch handler.
            if (_currentPage.GetJobData().Pages.Count == 0) return;

            if (planeChanged && !_initialized) return;


            if (planeChanged) // hide lines except current plane
            {
                // With no details object, the plane name comes from the page's stored plane id
                // instead.
                if (_details == null)
                {
                    var id = _currentPage.GetJobData().CurrentPage.SelectedPlaneId;
                    var planeName = _currentPage.GetJobData().CurrentPage.GetPlaneNameByID(id);

                        _currentPage.SetPlane(planeName);
                }
                else
                {
                    _currentPage.SetPlane(_details.SelectedExistingPlane);
                }

                // Everything on the page is hidden first. Then only lines and arcs lying in the
                // plane through the first three plane points, within a tolerance of 0.1, become
                // visible again; every other entity type stays hidden.
                _currentPage.GetJobData().CurrentPage.SetVisible(false);
            
                List<CADPoint> plane = _currentPage.GetJobData().CurrentPage.Plane;
                if (plane == null) return;
                devDept.Geometry.Point3D p1 = new devDept.Geometry.Point3D(plane[0].X, plane[0].Y, plane[0].Z);
                devDept.Geometry.Point3D p2 = new devDept.Geometry.Point3D(plane[1].X, plane[1].Y, plane[1].Z);
                devDept.Geometry.Point3D p3 = new devDept.Geometry.Point3D(plane[2].X, plane[2].Y, plane[2].Z);
                devDept.Geometry.Plane pln = new devDept.Geometry.Plane(p1, p2, p3);
                // The copy holds the same entity references, so setting Visible on its elements
                // changes the page's own entities.
                List<CADEntity> Items = new List<CADEntity>(_currentPage.GetJobData().CurrentPage.Entities);
                foreach (CADEntity Entity in Items)
                {
                    var entity3d = Entity.ToEyeshotEntity();
                    if ((entity3d is Line || entity3d is Arc) && (entity3d as ICurve).IsInPlane(pln, 0.1))
                    {
                        Entity.Visible = true;
                    }
                }
                _currentPage.GetJobData().CurrentPage.Entities = Items;
                DomainEvents.Raise(new AddTemporaryHistoryPoint());
                DomainEvents.Raise(new CurrentPageChanged());
            }
            else
            {
                // The loop points CurrentPageId at each page in turn so that SetPlane and
                // CurrentPage act on that page. The saved id is restored afterwards and must parse
                // as an integer for CurrentPageNumber.
                string CurPage = _currentPage.GetJobData().CurrentPageId; //original current page
            
                foreach (var page in _currentPage.GetJobData().Pages)
                {
                    _currentPage.GetJobData().CurrentPageId = page.Id;
                    _currentPage.SetPlane(page.GetPlaneNameByID(page.SelectedPlaneId));
                    
                    _currentPage.GetJobData().CurrentPage.SetVisible(false);
                    
                    List<CADPoint> plane = _currentPage.GetJobData().CurrentPage.Plane;
                    // A page without plane points is skipped, and all of its entities stay hidden.
                    if (plane == null) continue;
                    devDept.Geometry.Point3D p1 = new devDept.Geometry.Point3D(plane[0].X, plane[0].Y, plane[0].Z);
                    devDept.Geometry.Point3D p2 = new devDept.Geometry.Point3D(plane[1].X, plane[1].Y, plane[1].Z);
                    devDept.Geometry.Point3D p3 = new devDept.Geometry.Point3D(plane[2].X, plane[2].Y, plane[2].Z);
                    devDept.Geometry.Plane pln = new devDept.Geometry.Plane(p1, p2, p3);

                    List<CADEntity> Items = new List<CADEntity>(_currentPage.GetJobData().CurrentPage.Entities);
                    foreach (var Entity in Items)
                    {
                        var entity3d = Entity.ToEyeshotEntity();
                        if ((entity3d is Line || entity3d is Arc) && (entity3d as ICurve).IsInPlane(pln, 0.1))
                        {
                            Entity.Visible = true;
                        }
                    }
                    _currentPage.GetJobData().CurrentPage.Entities = Items;

                    // Raised once per page processed.
                    DomainEvents.Raise(new AddTemporaryHistoryPoint());
                }
                _currentPage.GetJobData().CurrentPageId = CurPage;
                _currentPage.GetJobData().CurrentPageNumber = int.Parse(CurPage);
                DomainEvents.Raise(new CurrentPageChanged());
            }
        }

        public void Clear()
        {
            // _selected is still null when OffsetDetails' constructor calls Clear during this
            // class's construction.
            if(_selected != null) _selected.Clear();
            _currentPage.ClearTemporaryItems();
            _currentPage.ClearPendingPoints();
        }

        #endregion

        #region Properties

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

        #endregion

        public void Dispose()
        {
            // Cleanup errors are logged instead of thrown, and the page-changed event below is
            // raised in either case.
            try
            {
                foreach (var page in _currentPage.GetJobData().Pages)
                {
                    page.SetVisible(true);
                }
                Clear();
                _jobHistoryProvider.ClearTemporaryPoints();
                _jobHistoryProvider.Recolor();
                _jobHistoryProvider.SetMaxUndo(false);
                
            }
            catch (Exception ex)
            {
                _diagnosticsLogger.WriteException(ex);
            }

            DomainEvents.Raise(new CurrentPageChanged());
        }
    }
}
