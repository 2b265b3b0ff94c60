/*
 * Handles the LaserConnected event by copying its LaserDescription into the display attributes'
 * LaserConnection. The base handler fetches the attributes before SetValue runs, so this class
 * only maps the one value.
 */
using Falcon.Core.Interfaces;

namespace Falcon.Core.Providers
{
    public class ApplicationDisplayAttributesLaserConnected : AbstractionApplicationDisplayHandler<Events.LaserConnected>
    {
        public ApplicationDisplayAttributesLaserConnected(IProvideApplicationDisplayAttributes displayAttributes)
            : base(displayAttributes)
        {
        }

        public override void SetValue(Entities.ApplicationDisplayAttributes attributes, Events.LaserConnected args)
        {
            attributes.LaserConnection = args.LaserDescription;
        }
    }
}
