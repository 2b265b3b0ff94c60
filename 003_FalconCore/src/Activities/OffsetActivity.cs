/*
 * Offset button in the CAD category. It does no geometry itself; it raises a StartUserOperation
 * event for IOffsetUserOperation and leaves the work to the handler of that event. It is kept out
 * of the toolbox, shown as a button, and enabled only while the job has a current page.
 */
using Falcon.Core.Engine;
using Falcon.Core.Entities;
using Falcon.Core.Entities.Activity;
using Falcon.Core.Entities.CAD;
using Falcon.Core.Events;
using Falcon.Core.Interfaces;

namespace Falcon.Core.Activities
{
    public class OffsetActivity : AbstractActivity
    {
        private readonly IManageCurrentPage _pageManager;
        private readonly IDisplayUserMessage _displayUserMessage;
        private readonly IProvideJobData _provideJobData;

        public OffsetActivity(IManageCurrentPage pageManager, IDisplayUserMessage displayUserMessage, IProvideJobData provideJobData)
        {
            _pageManager = pageManager;
            _displayUserMessage = displayUserMessage;
            _provideJobData = provideJobData;
            Category = ActivityCategory.Common.Cad;
            Name = "Offset";
            Weight = 200;
            DisplayInToolBox = false;
            Perform = OnPerform;
            DisplayType            = ActivityDisplayType.Button;
        }

       
        /// <summary>
        /// Static because it reads no instance state; the event alone starts the operation.
        /// </summary>
        private static void OnPerform()
        {
            DomainEvents.Raise(StartUserOperation.Create<IOffsetUserOperation>());
        }

        /// <summary>
        /// A null CurrentPage disables the button, and any current page enables it.
        /// </summary>
        public override bool ConditionallyEnable()
        {
            return _provideJobData.GetJobData().CurrentPage == null ? false : true;
        }

        public override ActivityDisplayType DisplayType { get; set; }
    }
}
