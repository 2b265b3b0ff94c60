/*
 * File-menu Exit button that asks the application whether it may close. It raises ApplicationExit
 * only when CanClose is still true after that query event.
 */
using Falcon.Core.Engine;
using Falcon.Core.Entities.Activity;
using Falcon.Core.Events;
using Falcon.Core.Interfaces;
using System.Windows.Forms;

namespace Falcon.Core.Activities
{
    public class ExitApplicationActivity : ButtonActivity
    {

        public ExitApplicationActivity()
        {
            Perform = PerformActivity;
            Category = ActivityCategory.Common.File;
            Name = @"Exit";
            Weight = 9999;
        }
        private void PerformActivity()
        {
            // The same CanCloseApplication instance is raised and then read right away. Handlers
            // give their answer by setting its CanClose flag during Raise.
            var canClose = new CanCloseApplication();
            DomainEvents.Raise(canClose);
            if (canClose.CanClose)
            {
                DomainEvents.Raise(new ApplicationExit());
            }
        }
    }
}
