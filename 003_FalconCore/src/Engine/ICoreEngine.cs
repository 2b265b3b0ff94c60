/*
 * Service locator contract that resolves single instances, all instances, view presenters and
 * every activity.
 */
using System;
using Falcon.Core.Interfaces;

namespace Falcon.Core.Engine
{
    public interface ICoreEngine
    {
        T Resolve<T>();
        object Resolve(Type type);
        IPresenter<T> ResolveView<T>();
        T[] ResolveAll<T>();
        IActivity[] ResolveAllActivities();
    }
}
