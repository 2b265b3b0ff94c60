namespace VisioForge.MediaFramework
{
    using System.Collections;
    using System.Xml.Serialization;

    /// <summary>
    /// Serializer cache.
    /// </summary>
    internal static class SerializerCache
    {
        /// <summary>
        /// Gets the serializer.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns>Returns result</returns>
        public static XmlSerializer GetSerializer(System.Type type)
        {
            XmlSerializer value;
            // The lock lets concurrent callers share one Hashtable, and each type's serializer is
            // built once and reused.
            lock (Hash)
            {
                // The key is the type's full name, so types with the same full name share one
                // serializer.
                value = Hash[type.FullName] as XmlSerializer;
                if (value == null)
                {
                    value = new XmlSerializer(type);
                    Hash[type.FullName] = value;
                }
            }

            return value;
        }

        /// <summary>
        /// The hash.
        /// </summary>
        private static readonly Hashtable Hash = new Hashtable();
    }
}
