/*
 * Exposes a breadcrumb limit and a function mapping one breadcrumb to another.
 */
using System;

namespace Sentry.Protocol
{
    public interface IScopeOptions
    {
        int MaxBreadcrumbs { get; }
        Func<Breadcrumb, Breadcrumb> BeforeBreadcrumb { get; }
    }
}
