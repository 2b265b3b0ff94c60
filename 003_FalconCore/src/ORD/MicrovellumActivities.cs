/*
 * Declares the shared Microvellum activity category, with display name Microvellum and number 602.
 */
using Falcon.Core.Entities.Activity;

namespace Falcon.Core.ORD
{
    public class MicrovellumActivities
    {
        public class Common
        {
            public static ActivityCategory Microvellum = new ActivityCategory("Microvellum", 602);
        }
    }
}
