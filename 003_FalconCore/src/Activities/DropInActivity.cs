/*
 * Drop-In button that starts the DXF import user operation by raising a domain event. It is kept
 * out of the toolbox and enabled only while the job has a current page.
 */
using Falcon.Core.Entities.Activity;
using Falcon.Core.Interfaces;
using Falcon.Core.Events;
using Falcon.Core.Engine;

namespace Falcon.Core.Activities
{
    public class DropInActivity : ButtonActivity
    {
        private readonly IProvideJobData _provideJobData;

        public DropInActivity(IProvideJobData provideJobData)
        {
            _provideJobData = provideJobData;
            Category = ActivityCategory.Common.Cad;
            Name = "Drop-In";
            Weight = 110;
            DisplayInToolBox = false;
            Perform = OnPerform;
        }

        private static void OnPerform()
        {
            DomainEvents.Raise(StartUserOperation.Create<IImportDXFUserOperation>());
        }

        public override bool ConditionallyEnable()
        {
            // Returns true exactly when GetJobData reports a non-null CurrentPage. Any other case
            // returns false.
            return _provideJobData.GetJobData().CurrentPage == null ? false : true;
        }
    }
}
