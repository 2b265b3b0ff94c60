/*
 * An Edit toolbox button that calls Redo on the job history provider. It is enabled only while the
 * job has a current page and ReachedEnd reports false, so both the page and the history position
 * decide whether it can be pressed.
 */
using Falcon.Core.Entities.Activity;
using Falcon.Core.Engine;
using Falcon.Core.Interfaces;

namespace Falcon.Core.Activities
{
    public class RedoActivity : ButtonActivity
    {
        private readonly IJobHistoryProvider _jobHistoryProvider;
        private readonly IProvideJobData _provideJobData;

        public RedoActivity(IJobHistoryProvider jobHistoryProvider, IProvideJobData provideJobData)
        {
            _jobHistoryProvider = jobHistoryProvider;
            _provideJobData = provideJobData;
            Perform = PerformActivity;
            Category = ActivityCategory.Common.Edit;
            Name = "Redo";
            Weight = 210;
            DisplayInToolBox = true;
        }

        void PerformActivity()
        {
            _jobHistoryProvider.Redo();
        }

        public override bool ConditionallyEnable()
        {
            return _provideJobData.GetJobData().CurrentPage != null && !_jobHistoryProvider.ReachedEnd();
        }
    }
}
