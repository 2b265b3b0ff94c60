/*
 * Handles JobDataSet events by calling Clear on the injected history provider, so history points
 * taken before a job's data is set are dropped once it is set.
 */
using Falcon.Core.Engine;
using Falcon.Core.Events;
using Falcon.Core.Interfaces;

namespace Falcon.Core.Actions
{
    public class ClearHistoryAction : Handles<JobDataSet>
    {
        private readonly IProvideHistory _historyProvider;

        public ClearHistoryAction(IProvideHistory historyProvider)
        {
            _historyProvider = historyProvider;
        }

        public void Handle(JobDataSet args)
        {
            _historyProvider.Clear();
        }
    }
}
