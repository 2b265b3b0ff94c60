/*
 * Holds two process-wide object fields, each starting as an empty string.
 */
using Microsoft.VisualBasic.CompilerServices;

namespace nifty
{
    [StandardModule]
    internal sealed class globals
    {
        public static object connectstr = "";
        public static object db = "";
    }
}
