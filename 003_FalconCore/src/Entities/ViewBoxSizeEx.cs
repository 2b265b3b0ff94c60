/*
 * Maps a ViewBoxSize to a scale factor: Double gives 2, Half gives 0.5, OneAndAHalf gives 1.5, and
 * every other value, including undefined ones, gives 1.
 */
using System.Security.AccessControl;

namespace Falcon.Core.Entities
{
    public static class ViewBoxSizeEx
    {
        public static double Multiplier(this ViewBoxSize boxSize)
        {
            switch (boxSize)
            {
                case ViewBoxSize.Double:
                    return 2.0;
                case ViewBoxSize.Half:
                    return 0.50;
                case ViewBoxSize.OneAndAHalf:
                    return 1.50;
                default:
                    return 1;
            }
        }
    }
}
