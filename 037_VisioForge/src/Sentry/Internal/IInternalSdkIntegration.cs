/*
 * Adds an Unregister step, taking a hub, to SDK integrations.
 */
using Sentry.Integrations;

namespace Sentry.Internal
{
    internal interface IInternalSdkIntegration : ISdkIntegration
    {
        void Unregister(IHub hub);
    }
}
