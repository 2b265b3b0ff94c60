/*
 * Contract whose PerformOverride is handed one ActivityCategory and returns nothing.
 */
using Falcon.Core.Entities.Activity;

namespace Falcon.Core.Entities
{
    public interface ICategoryOverride
    {
        void PerformOverride(ActivityCategory activityCategory);
    }
}
