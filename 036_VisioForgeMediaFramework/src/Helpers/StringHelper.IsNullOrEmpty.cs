namespace VisioForge.MediaFramework
{
    /// <summary>
    /// The string test the capture core's IP camera code calls.
    /// </summary>
    public static partial class StringHelper
    {
        public static bool IsNullOrEmpty(string text) => string.IsNullOrEmpty(text);
    }
}
