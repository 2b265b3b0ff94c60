/*
 * Drives a two-stage interaction for placing an item on an ORD wall: the user first taps a wall's
 * floor or ceiling line, then takes measurements that are projected onto that wall's plane.
 * Selection state lives in two places, the _selectedWall/_selectedWallPlane fields and the page's
 * temporary items, which hold the highlighted wall outline and each measured SelectedSnapPoint.
 * Each measurement rebuilds the wall from those temporary items, then asks the subclass through
 * ShouldTakeHistoryPoint and ShouldPerformAction whether to record history or commit.
 * PerformAction runs inside UpdateJob and is followed by clearing the pending state.
 */
namespace Falcon.Core.ORD {
    using System.Collections.Generic;
    using Core.Activities;
    using Core.Attributes;
    using Core.Entities;
    using Core.Entities.CAD;
    using Core.Events;
    using Core.Geometry.EyeshotConversion;
    using Core.Interfaces;
    using devDept.Eyeshot.Entities;
    using devDept.Geometry;
    using Engine;

    public abstract class AbstractAddORDItemUserOperation : IUserOperation {
        protected readonly IManageCurrentPage _currentPage;

        private readonly IProvideJobData _jobData;
        private readonly IDisplayUserMessage _displayUserMessage;

        protected ORDDetails _ordDetails;
        protected ORDWall _selectedWall;
        protected Plane _selectedWallPlane;
        protected AddORDItemOperationDetails _details;

        /// <summary>
        /// The shown subclasses refill this from the page's snap points in ShouldPerformAction, so
        /// PerformAction sees exactly the points that triggered the commit.
        /// </summary>
        protected readonly List<CADPoint> _measuredPoints = new List<CADPoint>();

        public AbstractAddORDItemUserOperation(IManageCurrentPage currentPage, IProvideJobData jobData, IDisplayUserMessage displayUserMessage) {
            this._currentPage = currentPage;
            this._jobData = jobData;
            this._displayUserMessage = displayUserMessage;

            // GetInstructions is abstract and is called here, before any derived constructor body
            // has run, so overrides must not rely on fields the subclass sets in its own
            // constructor.
            if (this._details == null) {
                this.Details = this._details = new AddORDItemOperationDetails(this.GetInstructions());
                // The sidebar's Clear Pending button invokes this delegate, which routes to the
                // parameterless ClearPending.
                this._details.ClearPending = this.ClearPending;
            }

            this.AllowSelection = true;
            // Cached here, but ReselectWall reloads it on every measurement, so a changed page is
            // picked up before points are taken.
            this._ordDetails = this._jobData.GetJobData().CurrentPage.GetAdditionalJobDetails<ORDDetails>(ORDDetails.DETAILS_KEY);
        }

        public abstract string GetInstructions();

        /// <summary>
        /// Adapter matching the Action&lt;object&gt; signature the details button expects; the
        /// argument is ignored.
        /// </summary>
        protected void ClearPending(object obj) {
            this.ClearPending();
        }

        /// <summary>
        /// Selecting anything first discards the previous selection and any snap points, so
        /// switching walls restarts the measurement sequence. A wall matches when the tapped entity
        /// equals its floor or ceiling line; its outline, minus text, is drawn as temporary
        /// selected entities, which later lets ReselectWall rebuild the selection from the page.
        /// </summary>
        public void CADEntitySelected(CADEntitySelected args) {
            this.ClearPending();
            // as yields null for anything that is not a CADLine.
            var line = args.Entity as CADLine;
            foreach (var wallGroup in this._ordDetails.WallGroups) {
                foreach (var wall in wallGroup.Walls) {
                    if (wall.FloorLine.Equals(line) || wall.CeilingLine.Equals(line)) {
                        this._selectedWall = wall;
                        this._selectedWallPlane = wall.GetWallPlanePoints().ToEyeshotPlane();

                        foreach (var entity in wall.GetWallOutline()) {
                            if(entity is CADText) continue;
                            this._currentPage.AddTemporaryItem(SelectedObjectFactory.CreateSelectedEntity(entity), true);
                        }

                        // Raised after the outline has been added, so the history point includes
                        // the highlighted wall.
                        DomainEvents.Raise(new AddHistoryPoint());

                        // Leaves only the inner loop over this group's walls; later wall groups
                        // are still scanned.
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Removes every temporary item on the page, including the outline and snap points, and
        /// forgets the wall and its plane.
        /// </summary>
        private void ClearPending() {
            this._currentPage.ClearTemporaryItems();
            this._selectedWall = null;
            this._selectedWallPlane = null;
        }

        public void CADEntitiesSelected(CADEntitiesSelected args) {
        }

        /// <summary>
        /// Handled is set even when no wall is selected, so the measurement is consumed either way.
        /// Example for a door: after the first and second points ShouldTakeHistoryPoint is true;
        /// the third point triggers PerformAction, then pending items are cleared and one history
        /// point is recorded.
        /// </summary>
        public void MeasurementRecieved(MeasurementRecieved args) {
            // Runs first because the fields may not match what the page shows; the temporary items
            // are treated as the source of the selection.
            this.ReselectWall();

            args.Handled = true;
            if (this._selectedWall == null) {
                this._displayUserMessage.DisplayStandardMessage("Select Wall", "Please select a wall first to start taking measurements.", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                return;
            }

            // Projecting onto the wall plane keeps every measured point on the selected wall's
            // surface, whatever depth the raw measurement had.
            var point = args.Point
                .ToEyeshotPoint()
                .ProjectToPlane(this._selectedWallPlane)
                .ToCADPoint();
            this._currentPage.AddTemporaryItem(new SelectedSnapPoint(point), true);

            if (this.ShouldTakeHistoryPoint()) {
                DomainEvents.Raise(new AddHistoryPoint());
            }

            if (this.ShouldPerformAction()) {
                // PerformAction runs inside UpdateJob so the new item is applied as a job update.
                this._currentPage.UpdateJob(() => {
                    this.PerformAction();
                    return new UpdateJobResult(true, true);
                });
                // Cleared after the update so the next item starts from a fresh wall selection.
                this.ClearPending();
                DomainEvents.Raise(new AddHistoryPoint());
            }
        }

        public abstract void PerformAction();

        /// <summary>
        /// Collects the SelectedLine temporary entities and, only when exactly four exist, picks
        /// the first wall whose floor or ceiling line equals one of them. With any other count, or
        /// with no match, the fields keep their previous values.
        /// </summary>
        private void ReselectWall() {
            this._ordDetails = this._jobData.GetJobData().CurrentPage.GetAdditionalJobDetails<ORDDetails>(ORDDetails.DETAILS_KEY);
            var lines = new List<CADLine>();
            foreach (var tempEntity in this._jobData.GetJobData().CurrentPage.TemporaryEntities) {
                if (tempEntity is SelectedLine) {
                    var selectedLine = tempEntity as SelectedLine;
                    var tempLine = new CADLine(selectedLine.Point1, selectedLine.Point2);
                    lines.Add(tempLine);
                }
            }

            // Four lines are taken as a complete wall outline; any other count skips the search.
            if (lines.Count == 4) {
                foreach (var wallGroup in this._ordDetails.WallGroups) {
                    foreach (var wall in wallGroup.Walls) {
                        foreach (var line in lines) {
                            if (wall.CeilingLine.Equals(line) || wall.FloorLine.Equals(line)) {
                                this._selectedWall = wall;
                                this._selectedWallPlane = wall.GetWallPlanePoints().ToEyeshotPlane();
                                return;
                            }
                        }
                    }
                }
            }
        }

        public IUserOperationDetails Details { get; set; }
        public bool AllowSelection { get; private set; }
        public bool KeepPendingPoints { get; set; }
        public bool KeepPendingPointsOnExit { get; set; }
        public string Arguments { get; set; }
        
        public abstract bool ShouldPerformAction();
        public abstract bool ShouldTakeHistoryPoint();

        /// <summary>
        /// Reads the layer id fresh from job data on each call, so a commit uses the layer that is
        /// current at that moment.
        /// </summary>
        protected string GetCurrentLayerId() {
            return this._jobData.GetJobData().CurrentLayerId;
        }
    }

    /// <summary>
    /// Sidebar model shared by the ORD item operations: it shows the instructions, disallows
    /// multi-select, and exposes a Comment field and a Clear Pending button through attributes.
    /// </summary>
    public class AddORDItemOperationDetails : IUserOperationDetails {
        public AddORDItemOperationDetails(string instructions) {
            this.Instructions = instructions;
            this.DisplaySideBar = true;
            this.AllowMultiSelect = false;
        }

        public bool DisplaySideBar { get; private set; }
        public string Instructions { get; private set; }
        public bool AllowMultiSelect { get; private set; }
        public event System.EventHandler RefreshDetails;

        /// <summary>
        /// Subclasses' PerformAction copies this text onto the created item.
        /// </summary>
        [Value(Label = "Comment:")]
        [SaveInSettings]
        public string Comment { get; set; }

        [Button(Label = "Clear Pending")]
        public System.Action<object> ClearPending { get; set; }
    }
}
