namespace Falcon.Core.Engine
{
    /// <summary>
    /// Provides a means for generic event distribution.
    /// </summary>
    /// <typeparam name="T">The type of events that may be handled.</typeparam>
    public interface Handles<T>
    {
        /// <summary>
        /// Takes an action in response to an event.
        /// </summary>
        /// <param name="args">The event to handle.</param>
        void Handle(T args);
    }
}
