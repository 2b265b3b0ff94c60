/*
 * Base class for dropdown activities: sets DisplayType to Dropdown and gives Perform an action
 * that does nothing.
 */
using Falcon.Core.Entities.Activity;

namespace Falcon.Core.Activities
{
    public abstract class DropdownActivity : AbstractActivity
    {
        protected DropdownActivity()
        {
            Perform = () => { };
            DisplayType = ActivityDisplayType.Dropdown;
        }

        public override ActivityDisplayType DisplayType { get; set; }
    }
}
