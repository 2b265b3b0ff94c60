/*
 * Declares the shared ORD activity category, shown under the name Cabinet Vision, with number 600.
 */
using Falcon.Core.Entities;
using Falcon.Core.Entities.Activity;

namespace Falcon.Core.ORD
{
    public class ORDActivities
    {
        public class Common
        {
            public static ActivityCategory ORD = new ActivityCategory("Cabinet Vision", 600);
        }
    }
}
