namespace Seldavik.Evidas.Utils
{
    using Newtonsoft.Json;

    public static class ComparisonHelper
    {
        /// <summary>
        /// Compare 2 instances of same type by writing their public members as json and compare
        /// the json strings.
        /// </summary>
        /// <typeparam name="T">Type of the objects.</typeparam>
        /// <param name="obj1">First value.</param>
        /// <param name="obj2">Second Value.</param>
        /// <returns>True, when the public members differ.</returns>
        /// <remarks>
        /// <para>
        /// This method works by serializing the public members to a json text and compare the text.
        /// Members that are marked with via <see cref="System.NonSerializedAttribute"/> will not
        /// be serialized by the Newtonsoft JsonSerializer.
        /// </para>
        /// </remarks>
        public static bool HasChangesOnPublicMembers<T>(T obj1, T obj2)
        {
            // TypeNameHandling.Auto writes "$type" where the runtime type differs from the
            // declared one, so objects of different derived types yield different text even with
            // equal members.
            string json1 = JsonConvert.SerializeObject(obj1, Formatting.Indented, new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.Auto });
            string json2 = JsonConvert.SerializeObject(obj2, Formatting.Indented, new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.Auto });
            // The comparison is ordinal and also depends on member order; two nulls give equal
            // text and report no changes.
            return json1.Equals(json2) == false;
        }
    }
}
