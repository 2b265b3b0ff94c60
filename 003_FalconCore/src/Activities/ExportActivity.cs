/*
 * Dropdown parent that export entries name through ParentActivity. Its own Perform does nothing,
 * and it is enabled only while the job has a current page.
 */
using Falcon.Core.Interfaces;

namespace Falcon.Core.Activities
{
    public class ExportActivity : DropdownActivity
    {
        private readonly IProvideJobData _provideJobData;

        public ExportActivity(IProvideJobData provideJobData)
        {
            _provideJobData = provideJobData;
            Category = Falcon.Core.Entities.Activity.ActivityCategory.Common.File;
            Name = "Export";
            Weight = 310;
            DisplayInToolBox = false;
        }

        public override bool ConditionallyEnable()
        {
            if (_provideJobData.GetJobData().CurrentPage == null) return false;
            return true;
        }
    }
}
