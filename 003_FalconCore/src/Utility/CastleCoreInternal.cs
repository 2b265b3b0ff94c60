namespace Castle.Core.Internal
{
    /// <summary>
    /// The IsNullOrEmpty string extension the user operations call through Castle.Core.Internal;
    /// Castle.Core 5 keeps its own copy internal.
    /// </summary>
    public static class StringExtensions
    {
        public static bool IsNullOrEmpty(this string value)
        {
            return string.IsNullOrEmpty(value);
        }
    }
}
