using Falcon.Core.Entities;
using Falcon.Core.Entities.Activity;
using Falcon.Core.Engine;
using Falcon.Core.Events;
using Falcon.Core.Interfaces;

namespace Falcon.Core.Activities
{
    /// <summary>
    /// Button that starts the intersect-plane operation. It is gated by the Internal security
    /// resource and hidden from the toolbox.
    /// </summary>
    public class IntersectPlaneActivity : AbstractActivity
    {
        private readonly IProvideJobData _provideJobData;
        public override AbstractSecurityResource SecurityResource => AbstractSecurityResource.Common.Internal;

        public IntersectPlaneActivity(IProvideJobData provideJobData)
        {
            _provideJobData = provideJobData;
            Category = ActivityCategory.Common.Cad;
            Name = "Intersect Plane";
            Weight = 320;
            DisplayInToolBox = false;
            Perform = OnPerform;
            DisplayType = ActivityDisplayType.Button;
        }


        private static void OnPerform()
        {
            DomainEvents.Raise(StartUserOperation.Create<IIntersectPlaneOperation>());
        }

        /// <summary>
        /// Enabled only while the job has a current page. GetJobData is dereferenced directly, so
        /// it must never return null.
        /// </summary>
        public override bool ConditionallyEnable()
        {
            return _provideJobData.GetJobData().CurrentPage == null ? false : true;
        }

        /// <summary>
        /// Settable override so the constructor can assign the Button display type.
        /// </summary>
        public override ActivityDisplayType DisplayType { get; set; }
    }
}
