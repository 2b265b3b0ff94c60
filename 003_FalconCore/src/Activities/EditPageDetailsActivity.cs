/*
 * Edit-category button that opens the IPageDetails view. It is enabled only while the job has a
 * current page.
 */
using Falcon.Core.Interfaces;
using Falcon.Core.Interfaces.View;

namespace Falcon.Core.Activities
{
    public class EditPageDetailsActivity : ButtonActivity
    {
        private readonly IViewLauncher _viewLauncher;
        private readonly IProvideJobData _provideJobData;

        public EditPageDetailsActivity(IViewLauncher viewLauncher,IProvideJobData provideJobData)
        {
            _viewLauncher = viewLauncher;
            _provideJobData = provideJobData;
            Category = Falcon.Core.Entities.Activity.ActivityCategory.Common.Edit;
            Name = "Edit Page Details";
            Weight = 600;
            Perform = PerformActivity;
        }
        private void PerformActivity()
        {
            _viewLauncher.LaunchView<IPageDetails>();
        }
        /// <summary>
        /// Re-evaluated on each query. A null CurrentPage disables the button, and it keeps the
        /// Button display type from ButtonActivity.
        /// </summary>
        public override bool ConditionallyEnable()
        {
            if (_provideJobData.GetJobData().CurrentPage == null) return false;
            return true;
        }
    }
}
