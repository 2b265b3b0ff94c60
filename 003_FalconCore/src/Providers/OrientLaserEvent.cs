/*
 * Handles PageAdded by asking the current device to orient the laser. With no device connected,
 * the request goes to the EmptyDevice that the provider returns.
 */
using Falcon.Core.Engine;
using Falcon.Core.Interfaces;

namespace Falcon.Core.Providers
{
    public class OrientLaserEvent : Handles<PageAdded>
    {
        #region  Fields

        private readonly IProvideDevice _deviceProvider;

        #endregion

        #region  Constructors and Destructors

        public OrientLaserEvent(IProvideDevice deviceProvider)
        {
            _deviceProvider = deviceProvider;
        }

        #endregion

        #region  Public Methods and Operators

        public void Handle(PageAdded args)
        {
            _deviceProvider.GetDevice().OrientLaser();
        }

        #endregion
    }
}
