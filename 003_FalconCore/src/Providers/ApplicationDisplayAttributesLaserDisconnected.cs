/*
 * Reacts to a LaserDisconnected event by setting the laser-connection label on the display
 * attributes to the same fixed text that ApplicationDisplayAttributesProvider uses when it first
 * creates them.
 */
using Falcon.Core.Entities;
using Falcon.Core.Events;
using Falcon.Core.Interfaces;

namespace Falcon.Core.Providers
{
    public class ApplicationDisplayAttributesLaserDisconnected : AbstractionApplicationDisplayHandler<LaserDisconnected>
    {
        #region  Constructors and Destructors

        public ApplicationDisplayAttributesLaserDisconnected(IProvideApplicationDisplayAttributes displayAttributes)
            : base(displayAttributes)
        {
        }

        #endregion

        #region  Public Methods and Operators

        /// <summary>
        /// The event arguments are ignored, so every disconnect writes the same label.
        /// </summary>
        public override void SetValue(ApplicationDisplayAttributes attributes, LaserDisconnected args)
        {
            attributes.LaserConnection = "Laser Disconnected";
        }

        #endregion
    }
}
