/*
 * Configures the shared show-view activity for the top view, passing the text "Show Top" and 200.
 */
using Falcon.Core;
using Falcon.Core.Entities;

namespace Falcon.Windows.Controls.Actvities
{
    public class ShowTopViewActivity : AbstractShowViewActivity
    {
        public ShowTopViewActivity()
            : base(ViewType.Top,
            "Show Top", 200)
        {
        }
    }
}
