namespace VisioForge.Shared
{
    using System.IO;
    using System.Xml.Serialization;

    /// <summary>
    /// An object as XML text (the capture and edit engines' settings saved as a string).
    /// </summary>
    public static class XmlUtility
    {
        /// <summary>
        /// The object's public read/write members as XML, by the XmlSerializer of its own type.
        /// </summary>
        public static string Obj2XmlStr(object value)
        {
            if (value == null)
            {
                return string.Empty;
            }

            using (var writer = new StringWriter(System.Globalization.CultureInfo.InvariantCulture))
            {
                new XmlSerializer(value.GetType()).Serialize(writer, value);
                return writer.ToString();
            }
        }
    }
}
