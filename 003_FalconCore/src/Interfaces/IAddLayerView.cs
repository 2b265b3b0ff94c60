/*
 * Hosted view holding a new ViewLayer that raises ChooseColor and offers RefreshColor.
 */
using Falcon.Core.Entities;

namespace Falcon.Core.Interfaces
{
    public interface IAddLayerView : IHostedView
    {
        ViewLayer NewLayer { get; set; }
        event System.EventHandler ChooseColor;

        void RefreshColor();
    }
}
