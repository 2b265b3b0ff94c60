/*
 * Carries the flipped state, true or false, set when the flip was clicked.
 */
using Falcon.Core.Device;

namespace Falcon.Core.Interfaces.View
{
    public class LaserCameraFlipClicked
    {
        public bool Flipped { get; set; }

        public LaserCameraFlipClicked(bool flipped)
        {
            Flipped = flipped;
        }
    }
}
