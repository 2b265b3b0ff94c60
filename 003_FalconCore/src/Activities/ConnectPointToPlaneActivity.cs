/*
 * CAD button that starts the connect-point-to-plane user operation by raising StartUserOperation
 * for IConnectPointToPlaneUserOperation. It is enabled only when the job has a current page.
 */
using Falcon.Core.Engine;
using Falcon.Core.Events;
using Falcon.Core.Interfaces;

namespace Falcon.Core.Activities
{
    public class ConnectPointToPlaneActivity : AbstractActivity
    {
        private readonly IProvideJobData _provideJobData;

        public ConnectPointToPlaneActivity(IProvideJobData provideJobData)
        {
            _provideJobData = provideJobData;
            Category = Falcon.Core.Entities.Activity.ActivityCategory.Common.Cad;
            Name = "Connect Point to Plane";
            Weight = 399;
            DisplayInToolBox = false;
            Perform = OnPerform;
            DisplayType = ActivityDisplayType.Button;
        }

        /// <summary>
        /// Static because it uses no instance state: all it does is raise the start request. The
        /// constructor wraps it in Perform.
        /// </summary>
        private static void OnPerform()
        {
            DomainEvents.Raise(StartUserOperation.Create<IConnectPointToPlaneUserOperation>());
        }

        public override bool ConditionallyEnable()
        {
            if (_provideJobData.GetJobData().CurrentPage == null) return false;
            return true;
        }

        public override ActivityDisplayType DisplayType { get; set; }
    }
}
