/*
 * Lets internal code read the current scope together with its client.
 */
using System.Collections.Generic;

namespace Sentry.Internal
{
    internal interface IInternalScopeManager : ISentryScopeManager
    {
        KeyValuePair<Scope, ISentryClient> GetCurrent();
    }
}
