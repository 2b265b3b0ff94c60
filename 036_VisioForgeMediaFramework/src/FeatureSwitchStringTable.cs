namespace FeatureSwitch
{
    /// <summary>
    /// The SDK's hidden string table. Its encrypted resource is not part of the sources and is not decoded here:
    /// each getter gives a reference to the entry ("#id"), not its text.
    /// </summary>
    public static class StringTable
    {
        public static string GetString(int id)
        {
            return "#" + id;
        }

        public static string esV8IEu2E(int id)
        {
            return GetString(id);
        }
    }
}
