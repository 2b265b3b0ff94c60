/*
 * Declares the shared 2020 activity category, numbered 601.
 */
using Falcon.Core.Entities.Activity;

namespace Falcon.Core.ORD
{
    public class a2020Activities
    {
        public class Common
        {
            public static ActivityCategory a2020 = new ActivityCategory("2020", 601);
        }
    }
}
