/*
 * Dropdown parent that import entries point to through ParentActivity. Its Perform does nothing,
 * and it is enabled only while the job has a current page.
 */
using Falcon.Core.Interfaces;

namespace Falcon.Core.Activities
{
    public class ImportActivity : DropdownActivity
    {
        private readonly IProvideJobData _provideJobData;

        public ImportActivity(IProvideJobData provideJobData)
        {
            _provideJobData = provideJobData;
            Category = Falcon.Core.Entities.Activity.ActivityCategory.Common.File;
            Name = "Import";
            Weight = 205;
            DisplayInToolBox = false;
        }

        public override bool ConditionallyEnable()
        {
            if (_provideJobData.GetJobData().CurrentPage == null) return false;
            return true;
        }
    }
}
