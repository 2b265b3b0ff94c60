/*
 * Toolbar button that starts the interactive combine-pages operation by raising a
 * StartUserOperation event for ICombinePages. It is kept out of the toolbox, shown as a button,
 * and enabled only when the job has a current page and at least two pages.
 */
using Falcon.Core.Engine;
using Falcon.Core.Entities;
using Falcon.Core.Entities.Activity;
using Falcon.Core.Entities.CAD;
using Falcon.Core.Events;
using Falcon.Core.Interfaces;
using System;
using System.Linq;

namespace Falcon.Core.Activities
{
    public class CombinePagesActivity : AbstractActivity
    {
        private readonly IProvideJobData _provideJobData;

        public CombinePagesActivity(IProvideJobData provideJobData)
        {            
            _provideJobData = provideJobData;
            Category = ActivityCategory.Common.Cad;
            Name = "Combine Pages";
            Weight = 20;
            DisplayInToolBox = false;
            Perform = OnPerform;
            DisplayType = ActivityDisplayType.Button;
        }

        private void OnPerform()
        {
            DomainEvents.Raise(StartUserOperation.Create<ICombinePages>());
        }

        /// <summary>
        /// Both checks must pass. With no current page, or with a single page, there is nothing to
        /// combine, so the button stays disabled.
        /// </summary>
        public override bool ConditionallyEnable()
        {
            if (_provideJobData.GetJobData().CurrentPage == null)
            {
                return false;
            }
            else if (_provideJobData.GetJobData().Pages.Count < 2)
            {
                return false;
            }

            return true;
        }

        public override ActivityDisplayType DisplayType { get; set; }
    }
}
