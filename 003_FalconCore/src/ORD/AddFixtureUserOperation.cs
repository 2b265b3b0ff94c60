/*
 * Base for fixture operations: one measured point on the selected wall places an ORDFixture of the
 * subclass's type, and an optional DXF file chosen in the sidebar is imported and placed at that
 * point. The constructor replaces the base Details with a fixture-specific details object whose
 * file list comes from the DXF provider for GetFixtureType. Imported entities are rotated twice,
 * then moved to the measured point and added to the page.
 */
namespace Falcon.Core.ORD {
    using System.Linq;
    using Castle.Components.DictionaryAdapter;
    using Core.Activities;
    using Core.Attributes;
    using Core.Entities;
    using Core.Entities.CAD;
    using Core.Events;
    using Core.Geometry.EyeshotConversion;
    using Core.Interfaces;
    using Core.Utility;
    using devDept.Eyeshot.Entities;
    using devDept.Geometry;
    using Engine;

    public abstract class AddFixtureUserOperation : AbstractAddORDItemUserOperation {
        private readonly IProvideStatus _provideStatus;
        private readonly IProvideJobData _provideJobData;

        private AddOrdFixtureOperationDetails _itemDetails;

        public AddFixtureUserOperation(IManageCurrentPage currentPage, IProvideJobData provideJobData, IProvideFixtureDXFFiles dxfFiles, IProvideStatus provideStatus, IDisplayUserMessage displayUserMessage)
            : base(currentPage,provideJobData,displayUserMessage) {

            this._provideStatus = provideStatus;
            this._provideJobData = provideJobData;
            // GetInstructions and GetFixtureType are called here, before any derived constructor
            // body runs, so their overrides must not depend on state set there.
            var details = new AddOrdFixtureOperationDetails(this.GetInstructions());
            // The new details object starts with no ClearPending handler, so this += leaves it
            // pointing only at ClearPending(object).
            details.ClearPending += this.ClearPending;
            details.FixtureFiles = dxfFiles.GetDXFFiles(this.GetFixtureType());
            this.Details = details;
            this._itemDetails = details;
        }

        /// <summary>
        /// Example: a GetEntityTypeString of "sink" yields "...add a sink to then take 1
        /// measurement designating its location".
        /// </summary>
        public override string GetInstructions() {
            return string.Format("Tap the ceiling/floor line of the wall to add a {0} to then take 1 measurement designating its location", this.GetEntityTypeString());
        }

        public abstract string GetEntityTypeString();
        protected abstract ORDFixtureType GetFixtureType();

        /// <summary>
        /// Creates and attaches the fixture first; the DXF import runs only when a file was chosen,
        /// and a null Result skips placement entirely.
        /// </summary>
        public override void PerformAction() {
            var fixture = ORDFixture.Create(this._measuredPoints, this._selectedWall, this._ordDetails.GetFloorPlane());
            fixture.Comment = this._details.Comment;
            fixture.FixtureType = this.GetFixtureType();
            fixture.CurrentLayerId = this.GetCurrentLayerId();
            this._selectedWall.Fixtures.Add(fixture);

            if (!string.IsNullOrEmpty(this._itemDetails.FixtureFile)) {
                var importDxfFile = new ImportDXFFile(this._itemDetails.FixtureFile, string.Empty);
                DomainEvents.Raise(importDxfFile);
                if (importDxfFile.Result != null) {
                    // A failed import only updates the status text; the loop below still walks
                    // whatever Entities the result holds.
                    if (!importDxfFile.Result.Success) {
                        this._provideStatus.UpdateStatus("Importing .DXF file failed.");
                    }

                    // A plane built from three points that all lie at z = 0, used only for its
                    // axes.
                    var planPlane = new Plane(new Point3D(0, 0, 0), new Point3D(10, 10, 0), new Point3D(29, 0, 0));
                    foreach (var entity in importDxfFile.Result.Entities) {
                        var eyshotEntitiy = entity.ToEyeshotEntity();

                        // Both rotations are applied before the translation, so they act on the
                        // entity's imported coordinates rather than on its final position at the
                        // measured point.
                        var eyRotation = new Rotation(MM.ToRadians(90.00), planPlane.AxisX + planPlane.AxisY);
                        eyshotEntitiy.TransformBy(eyRotation);

                        var eyRotation2 = new Rotation(MM.ToRadians(this._selectedWall.GetAngle()), planPlane.AxisZ);
                        eyshotEntitiy.TransformBy(eyRotation2);

                        // Moves each entity by the coordinates of the single measured point.
                        eyshotEntitiy.Translate(this._measuredPoints.First().X, this._measuredPoints.First().Y, this._measuredPoints.First().Z);

                        var addedEntity = eyshotEntitiy.ToCADEntity();
                        // Added as a page item rather than a temporary one, so the ClearPending
                        // that follows the commit leaves it in place.
                        this._currentPage.AddItem(addedEntity);
                    }
                }
            }
        }

        /// <summary>
        /// Takes only the first snap point found; the break stops the scan, so count is 0 or 1 and
        /// the action fires on the first measurement.
        /// </summary>
        public override bool ShouldPerformAction() {
            this._measuredPoints.Clear();
            var count = 0;
            foreach (var entity in this._provideJobData.GetJobData().CurrentPage.TemporaryEntities) {
                if (entity is SelectedSnapPoint) {
                    this._measuredPoints.Add(entity as CADPoint);
                    count += 1;
                    break;
                }
            }
            return count == 1;
        }

        /// <summary>
        /// No history point between measurements since a single point commits at once; the base
        /// still records one after the commit.
        /// </summary>
        public override bool ShouldTakeHistoryPoint() {
            return false;
        }
    }
}
