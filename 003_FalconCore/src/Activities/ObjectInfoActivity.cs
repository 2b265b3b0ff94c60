/*
 * Object Info button in the CAD category that starts the object info user operation through a
 * StartUserOperation domain event. It is kept out of the toolbox, shown as a button, and enabled
 * only while the job has a current page.
 */
using Falcon.Core.Entities;
using Falcon.Core.Entities.Activity;
using Falcon.Core.Engine;
using Falcon.Core.Events;
using Falcon.Core.Interfaces;
using System;

namespace Falcon.Core.Activities
{
    public class ObjectInfoActivity : AbstractActivity
    {
        private readonly IProvideJobData _provideJobData;

        public ObjectInfoActivity(IProvideJobData provideJobData)
        {
            _provideJobData = provideJobData;
            Category = ActivityCategory.Common.Cad;
            Name = "Object Info";
            Weight = 910;
            DisplayInToolBox = false;
            Perform = OnPerform;
            DisplayType = ActivityDisplayType.Button;
        }


        private static void OnPerform()
        {
            DomainEvents.Raise(StartUserOperation.Create<IObjectInfoUserOperation>());
        }

        public override bool ConditionallyEnable()
        {
            return _provideJobData.GetJobData().CurrentPage == null ? false : true;
        }

        public override ActivityDisplayType DisplayType { get; set; }
    }
}
