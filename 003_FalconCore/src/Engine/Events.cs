using Falcon.Core.Interfaces;

namespace Falcon.Core.Engine
{
    /// <summary>
    /// A marker interface; any type that implements it can be raised.
    /// </summary>
    public interface IDomainEvent
    {

    }

    /// <summary>
    /// Handlers are found either among registered presenters or by container resolution.
    /// </summary>
    public interface Handles<T> where T : IDomainEvent
    {
        void Handle(T args);
    }
}
