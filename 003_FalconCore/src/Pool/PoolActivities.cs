/*
 * Defines the shared "Pool" activity category that the pool activities assign as their Category.
 */
using Falcon.Core.Entities.Activity;

namespace Falcon.Core.Pool
{
    public class PoolActivities
    {
        public class Common
        {
            public static ActivityCategory Pool = new ActivityCategory("Pool", 600);
        }
    }
}
