/*
 * Hosted view for a JobPage, with Initialize and ApplyChanges calls.
 */
using Falcon.Core.Entities;

namespace Falcon.Core.Interfaces.View
{
    public interface IPageDetails : IHostedView
    {
        JobPage CurrentPage { get; set; }
        void Initialize();

        void ApplyChanges();
    }
}
