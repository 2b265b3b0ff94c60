/*
 * An Edit toolbox button that calls Undo on the job history provider. It is enabled only while the
 * job has a current page and ReachedBegining reports false. This mirrors the Redo button, which
 * checks ReachedEnd instead.
 */
using Falcon.Core.Entities.Activity;
using Falcon.Core.Engine;
using Falcon.Core.Interfaces;

namespace Falcon.Core.Activities
{
    public class UndoActivity : ButtonActivity
    {
        private readonly IJobHistoryProvider _jobHistoryProvider;
        private readonly IProvideJobData _provideJobData;

        public UndoActivity(IJobHistoryProvider jobHistoryProvider, IProvideJobData provideJobData)
        {
            _jobHistoryProvider = jobHistoryProvider;
            _provideJobData = provideJobData;
            Perform = PerformActivity;
            Category = ActivityCategory.Common.Edit;
            Name = "Undo";
            Weight = 200;
            DisplayInToolBox = true;
        }

        void PerformActivity()
        {
            _jobHistoryProvider.Undo();
        }

        public override bool ConditionallyEnable()
        {
            return _provideJobData.GetJobData().CurrentPage != null && !_jobHistoryProvider.ReachedBegining();
        }
    }
}
