/*
 * Carries the view layer whose visibility changed, set by the constructor.
 */
using Falcon.Core.Entities;

namespace Falcon.Core.Interfaces.View
{
    public class VisibilityChangedArgs
    {
        public ViewLayer ChangedLayer { get; set; }

        public VisibilityChangedArgs(ViewLayer changedLayer)
        {
            ChangedLayer = changedLayer;
        }
    }
}
