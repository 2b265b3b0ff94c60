/*
 * Activity button that starts the continue-walls operation. It is enabled only when a current page
 * exists and that page already has ORD details, so continuing is never offered before the mode has
 * been entered; subclasses supply the mode name.
 */
namespace Falcon.Core.ORD {
    using Activities;
    using Engine;
    using Events;
    using Interfaces;

    public abstract class AbstractContinueWallsActivity : AbstractActivity {
        private readonly IManageCurrentPage _currentPage;

        protected abstract string GetMode();

        protected AbstractContinueWallsActivity(IManageCurrentPage currentPage) {
            this._currentPage = currentPage;
            this.Name = "Continue Walls";
            this.Weight = 201;
            this.DisplayInToolBox = false;
            this.Perform = OnPerform;
            this.DisplayType = ActivityDisplayType.Button;
        }

        /// <summary>
        /// Static because it needs no instance state; it only raises the start event.
        /// </summary>
        private static void OnPerform() {
            DomainEvents.Raise(StartUserOperation.Create<IContinueWallsUserOperation>());
        }

        #region Overrides of AbstractActivity

        public override ActivityDisplayType DisplayType { get; set; }
        public override bool ConditionallyEnable() {
            if (this._currentPage.GetJobData().CurrentPage == null) return false;

            if (!this._currentPage.AdditionalDetailsExist(ORDDetails.DETAILS_KEY)) return false;

            return true;
        }
        #endregion
    }
}
