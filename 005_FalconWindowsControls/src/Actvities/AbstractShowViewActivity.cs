using Falcon.Core.Activities;
using Falcon.Core.Engine;
using Falcon.Core.Entities;
using Falcon.Core.Entities.Activity;
using Falcon.Core.Events;

namespace Falcon.Windows.Controls.Actvities
{
    /// <summary>
    /// Base for the View menu entries that turn the drawing to one standard view.
    /// </summary>
    public abstract class AbstractShowViewActivity : ButtonActivity
    {
        private readonly ViewType _viewType;

        protected AbstractShowViewActivity(ViewType viewType, string name, int weight)
        {
            _viewType = viewType;
            Category = ActivityCategory.Common.View;
            Name = name;
            Weight = weight;
            DisplayInToolBox = false;
            Perform = OnPerform;
        }

        private void OnPerform()
        {
            DomainEvents.Raise(new UpdateViewArgs { ViewType = _viewType });
        }
    }
}
