/*
 * Provider of ApplicationDisplayAttributes, with a RefreshAttributes call.
 */
using Falcon.Core.Entities;

namespace Falcon.Core.Interfaces
{
    public interface IProvideApplicationDisplayAttributes : IProvider
    {
        ApplicationDisplayAttributes GetDisplayAttributes();

        void RefreshAttributes();
    }
}
