namespace VisioForge.MediaFramework.Helpers
{
    using DirectShowLib;

    using VisioForge.MediaFramework.Classes;

    /// <summary>
    /// Filter helpers the capture source uses while building its graph.
    /// </summary>
    public static class Win32
    {
        /// <summary>
        /// Names the filter wrapper; the name is the one the filter is looked up and added under.
        /// </summary>
        public static void SetFilterName(DSMostSimpleBaseFilter filter, string name)
        {
            filter.Name = name;
        }
    }
}

namespace VisioForge.MediaFramework
{
    using DirectShowLib;

    /// <summary>
    /// Pin lookups on a filter.
    /// </summary>
    public static class FilterPinExtensions
    {
        /// <summary>
        /// First pin of the direction that offers the major type, or null.
        /// </summary>
        public static IPin FindPin(this IBaseFilter filter, PinDirection direction, System.Guid majorType)
        {
            return filter == null ? null : VisioForge.Shared.Helpers.FilterHelper.GetFreePinByMediaType(filter, direction, majorType);
        }
    }
}
