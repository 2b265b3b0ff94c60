/*
 * Base handler for events of type T. On each Handle call it fetches the display attributes object
 * from its provider, then passes that object and the event to SetValue, which subclasses override
 * to copy event data onto it.
 */
using Falcon.Core.Engine;
using Falcon.Core.Interfaces;

namespace Falcon.Core.Providers
{
    public abstract class AbstractionApplicationDisplayHandler<T> : Handles<T>
    {
        private readonly IProvideApplicationDisplayAttributes _displayAttributes;

        public AbstractionApplicationDisplayHandler(IProvideApplicationDisplayAttributes displayAttributes)
        {
            _displayAttributes = displayAttributes;
        }

        public void Handle(T args)
        {
            // The attributes are fetched on every event rather than cached, so each call works on
            // whatever object the provider returns at that moment.
            var attributes = _displayAttributes.GetDisplayAttributes();

            SetValue(attributes, args);
        }

        public abstract void SetValue(Entities.ApplicationDisplayAttributes attributes, T args);
    }
}
