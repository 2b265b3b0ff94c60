/*
 * Defines the Add Windows activity and its three mode variants. The abstract base names the
 * activity, sets its weight and button display, hides it from the toolbox, and when performed
 * starts the add-windows user operation. The activity is enabled only when the current page exists
 * and carries ORD details. Each subclass changes just the category, security resource and mode
 * name.
 */
using Falcon.Core.Activities;
using Falcon.Core.Engine;
using Falcon.Core.Entities;
using Falcon.Core.Events;
using Falcon.Core.Interfaces;
using Falcon.Core.UserOperations;

namespace Falcon.Core.ORD
{
    public abstract class AbstractAddWindowsActivity : AbstractActivity
    {
        private readonly IManageCurrentPage _currentPage;

        protected AbstractAddWindowsActivity(IManageCurrentPage currentPage)
        {
            _currentPage = currentPage;
            Name = "Add Windows";
            Weight = 310;
            DisplayInToolBox = false;
            Perform = OnPerform;
            DisplayType = ActivityDisplayType.Button;
        }

        /// <summary>
        /// Static because raising the start event needs no instance state.
        /// </summary>
        private static void OnPerform()
        {
             DomainEvents.Raise(StartUserOperation.Create<IAddWindowsUserOperation>());
        }

        protected abstract string GetMode();

        public override ActivityDisplayType DisplayType { get; set; }

        /// <summary>
        /// Checks the current page first so the details lookup never runs without one. It then
        /// requires the ORD details that entering ORD mode stores, so windows cannot be added
        /// before the floor and ceiling are measured.
        /// </summary>
        public override bool ConditionallyEnable()
        {
            if (_currentPage.GetJobData().CurrentPage == null)
            {
                return false;
            }
            else if (!_currentPage.AdditionalDetailsExist(ORDDetails.DETAILS_KEY))
            {
                return false;
            }

            return true;
        }
    }

    public class ORDAddWindowsActivity : AbstractAddWindowsActivity
    {
        public ORDAddWindowsActivity(IManageCurrentPage currentPage) : base(currentPage)
        {
            Category = ORDActivities.Common.ORD;
            SecurityResource = AbstractSecurityResource.Common.ORD;
        }

        protected override string GetMode()
        {
            return "Cabinet Vision";
        }
    }

    public class a2020AddWindowsActivity : AbstractAddWindowsActivity
    {
        public a2020AddWindowsActivity(IManageCurrentPage currentPage)
            : base(currentPage)
        {
            Category = a2020Activities.Common.a2020;
            SecurityResource = AbstractSecurityResource.Common.a2020;
        }

        protected override string GetMode()
        {
            return "2020";
        }
    }

    public class MicrovellumAddWindowsActivity : AbstractAddWindowsActivity
    {
        public MicrovellumAddWindowsActivity(IManageCurrentPage currentPage) : base(currentPage)
        {
            Category = MicrovellumActivities.Common.Microvellum;
            SecurityResource = AbstractSecurityResource.Common.Microvellum;
        }

        protected override string GetMode()
        {
            return "Microvellum";
        }
    }
}
