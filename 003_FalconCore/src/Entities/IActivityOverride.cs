/*
 * Contract whose PerformOverride is handed one IActivity and returns nothing.
 */
using Falcon.Core.Interfaces;

namespace Falcon.Core.Entities
{
    public interface IActivityOverride
    {
        void PerformOverride(IActivity activity);
    }
}
