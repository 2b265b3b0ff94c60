/*
 * Base class for button activities; every subclass gets DisplayType set to Button.
 */
namespace Falcon.Core.Activities
{
    public abstract class ButtonActivity : AbstractActivity
    {
        protected ButtonActivity()
        {
            DisplayType = ActivityDisplayType.Button;
        }

        public override ActivityDisplayType DisplayType { get; set; }
    }
}
