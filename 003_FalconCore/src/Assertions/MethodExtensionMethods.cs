using System;
using System.Linq;

namespace Falcon.Core.Assertions
{
    /// <summary>
    /// Argument checks that throw when a value the method needs is missing.
    /// </summary>
    public static class MethodExtensionMethods
    {
        /// <summary>
        /// Throws ArgumentNullException with the message when the value is null.
        /// </summary>
        public static void AssertNotNull(this object value, string message, string parameterName = null)
        {
            if (value == null)
                throw new ArgumentNullException(parameterName ?? "value", message);
        }

        /// <summary>
        /// Throws ArgumentException with the message when every value is null.
        /// </summary>
        public static void AssertAreNotAllNull(string message, params object[] values)
        {
            if (values == null || values.All(x => x == null))
                throw new ArgumentException(message);
        }
    }
}
