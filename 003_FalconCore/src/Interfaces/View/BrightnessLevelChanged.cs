/*
 * Carries a new brightness level as a plain integer.
 */
namespace Falcon.Core.Interfaces.View
{
    public class BrightnessLevelChanged
    {
        public int Level { get; set; }

        public BrightnessLevelChanged(int level)
        {
            Level = level;
        }
    }
}
