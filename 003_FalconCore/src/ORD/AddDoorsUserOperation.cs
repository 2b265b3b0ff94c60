/*
 * Places a door: after a wall is chosen, three snap points are collected from the page's temporary
 * items and turned into an ORDDoor attached to that wall, carrying the sidebar comment and the
 * current layer.
 */
namespace Falcon.Core.ORD {
    using Core.Activities;
    using Core.Entities.CAD;
    using Core.Events;
    using Core.Geometry.EyeshotConversion;
    using Core.Interfaces;
    using Core.Utility;
    using devDept.Eyeshot.Entities;
    using devDept.Geometry;
    using Engine;

    public class AddDoorsUserOperation : AbstractAddORDItemUserOperation, IAddDoorsUserOperation {
        /// <summary>
        /// Kept separately because the base class's job data field is private.
        /// </summary>
        private readonly IProvideJobData _jobData;

        public AddDoorsUserOperation(IManageCurrentPage currentPage, IProvideJobData jobData, IDisplayUserMessage displayUserMessage)
            : base(currentPage, jobData, displayUserMessage) {
            this._jobData = jobData;
        }

        public override string GetInstructions() {
            return "Tap the ceiling/floor line of the wall to add a door to then take 3 measurements left side, top side, and right side";
        }

        /// <summary>
        /// Runs inside the base class's UpdateJob call, right after ShouldPerformAction has filled
        /// _measuredPoints with the three snap points.
        /// </summary>
        public override void PerformAction() {
            var ordDoor = ORDDoor.Create(this._measuredPoints, this._selectedWall, this._ordDetails.GetFloorPlane());
            ordDoor.Comment = this._details.Comment;
            ordDoor.CurrentLayerId = this.GetCurrentLayerId();
            this._selectedWall.Doors.Add(ordDoor);
        }

        /// <summary>
        /// Refills _measuredPoints from every snap point on the page on each call and commits only
        /// when there are exactly three.
        /// </summary>
        public override bool ShouldPerformAction() {
            this._measuredPoints.Clear();
            var count = 0;
            foreach (var entity in this._jobData.GetJobData().CurrentPage.TemporaryEntities) {
                if (entity is SelectedSnapPoint) {
                    this._measuredPoints.Add(entity as CADPoint);
                    count += 1;
                }
            }
            return count == 3;
        }

        /// <summary>
        /// True for the first and second points only, so the third point gets no history point of
        /// its own; the base records one after committing.
        /// </summary>
        public override bool ShouldTakeHistoryPoint() {
            var count = 0;
            foreach (var entity in this._jobData.GetJobData().CurrentPage.TemporaryEntities) {
                if (entity is SelectedSnapPoint) {
                    count += 1;
                }
            }
            return count < 3;
        }
    }
}
