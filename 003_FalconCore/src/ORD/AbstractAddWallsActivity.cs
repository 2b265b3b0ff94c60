/*
 * Activity button that starts wall entry for a mode named by the subclass through GetMode. When
 * the current page has no ORD details it asks whether to enable the mode and, on OK, starts the
 * enter-ORD-mode operation with the mode name as its Arguments; otherwise it starts the add-walls
 * operation directly.
 */
namespace Falcon.Core.ORD {
    using Activities;
    using Engine;
    using Events;
    using Interfaces;

    public abstract class AbstractAddWallsActivity : AbstractActivity {
        private readonly IManageCurrentPage _currentPage;
        private readonly IDisplayUserMessage _userMessage;

        protected abstract string GetMode();

        protected AbstractAddWallsActivity(IManageCurrentPage currentPage, IDisplayUserMessage userMessage) {
            this._currentPage = currentPage;
            this._userMessage = userMessage;
            this.Name = "Add Walls";
            this.Weight = 200;
            this.DisplayInToolBox = false;
            this.Perform = this.OnPerform;
            this.DisplayType = ActivityDisplayType.Button;
        }

        private void OnPerform() {
            if (!this._currentPage.AdditionalDetailsExist(ORDDetails.DETAILS_KEY)) {
                // For a mode of "2020" the title reads "2020 Mode"; any result other than OK
                // starts nothing.
                var result = this._userMessage.DisplayStandardMessage($"{this.GetMode()} Mode", $"{this.GetMode()} mode must be enabled in order to add walls. Would you like to enable {this.GetMode()} mode?", System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Asterisk);
                if (result == System.Windows.Forms.DialogResult.OK) {
                    var startWalls = StartUserOperation.Create<IEnterORDModeUserOperation>();
                    startWalls.Arguments = this.GetMode();
                    DomainEvents.Raise(startWalls);
                }
            }
            else DomainEvents.Raise(StartUserOperation.Create<IAddWallsUserOperation>());
        }

        #region Overrides of AbstractActivity

        /// <summary>
        /// Needs only a current page, unlike the continue activity, because missing ORD details are
        /// handled inside OnPerform.
        /// </summary>
        public override bool ConditionallyEnable() {
            if (this._currentPage.GetJobData().CurrentPage == null) return false;

            return true;
        }

        public override ActivityDisplayType DisplayType { get; set; }

        #endregion
    }
}
