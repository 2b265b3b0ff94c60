using Falcon.Core.Interfaces;

namespace Falcon.Core.Engine
{
    /// <summary>
    /// A marker interface; any type that implements it can be raised.
    /// </summary>
    public interface IDomainEvent
    {

    }

    // Handles<T> stands in Engine/Handles.cs: one copy is built, the unconstrained one its callers fit.
}
