/*
 * Hosted view exposing the chosen CADColor as a read-write SelectedColor.
 */
using Falcon.Core.Entities.CAD;

namespace Falcon.Core.Interfaces
{
    public interface IChooseColorView : IHostedView
    {
        CADColor SelectedColor { get; set; }
    }
}
