/*
 * On application startup, asks the job data provider to fetch job data. Any returned value is
 * ignored here, so the loading effect happens inside the provider.
 */
using Falcon.Core.Events;
using Falcon.Core.Interfaces;

namespace Falcon.Core.Actions
{
    public class LoadJobData : Engine.Handles<ApplicationStartup>
    {
        private readonly IProvideJobData _jobDataProvider;
        
        public LoadJobData(IProvideJobData jobDataProvider)
        {
            _jobDataProvider = jobDataProvider;
        }

        public void Handle(ApplicationStartup args)
        {
            _jobDataProvider.GetJobData();
        }
    }
}
