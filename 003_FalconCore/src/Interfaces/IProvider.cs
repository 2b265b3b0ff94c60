namespace Falcon.Core.Interfaces
{
    /// <summary>
    /// Marks a provider: a service that holds application state for the other components.
    /// </summary>
    public interface IProvider
    {
    }
}
