/*
 * Hidden-from-toolbox button in the ORD category that starts the add-power-switch operation by
 * raising a StartUserOperation domain event. It is enabled only when a current page exists and
 * that page holds ORD details, so the operation cannot start before ORD mode is on.
 */
namespace Falcon.Core.ORD {
    using Activities;
    using Engine;
    using Events;
    using Interfaces;

    public class AddPowerSwitchActivity : ORDAbstractActivity {
        private readonly IManageCurrentPage _currentPage;

        public AddPowerSwitchActivity(IManageCurrentPage currentPage, IDisplayUserMessage userMessage)
            : base(userMessage) {
            this._currentPage = currentPage;
            this.Category = ORDActivities.Common.ORD;
            this.Name = "Add Power Switch";
            this.Weight = 340;
            this.DisplayInToolBox = false;
            this.Perform = OnPerform;
            this.DisplayType = ActivityDisplayType.Button;
        }

        /// <summary>
        /// Static because it uses no instance state; the raised event carries only the operation
        /// type.
        /// </summary>
        private static void OnPerform() {
            DomainEvents.Raise(StartUserOperation.Create<IAddPowerSwitchUserOperation>());
        }

        public override ActivityDisplayType DisplayType { get; set; }

        #region Overrides of AbstractActivity

        public override bool ConditionallyEnable() {
            if (this._currentPage.GetJobData().CurrentPage == null) return false;

            if (!this._currentPage.AdditionalDetailsExist(ORDDetails.DETAILS_KEY)) return false;

            return true;
        }

        #endregion
    }
}
