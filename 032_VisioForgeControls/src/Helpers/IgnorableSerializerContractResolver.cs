using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

using Newtonsoft.Json.Serialization;

namespace Newtonsoft.Json
{
    /// <summary>
    /// Contract resolver that leaves chosen members out when the capture settings are saved as JSON.
    /// </summary>
    public class IgnorableSerializerContractResolver : DefaultContractResolver
    {
        private readonly Dictionary<Type, HashSet<string>> ignores = new Dictionary<Type, HashSet<string>>();

        /// <summary>
        /// With names, leaves out those members of the type (and of types derived from it); without, leaves
        /// out every member whose value is of the type, so an object pointing back at it isn't written again.
        /// </summary>
        public void Ignore(Type type, params string[] propertyName)
        {
            if (!this.ignores.TryGetValue(type, out var names))
            {
                names = new HashSet<string>();
                this.ignores[type] = names;
            }

            names.UnionWith(propertyName);
        }

        protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
        {
            var property = base.CreateProperty(member, memberSerialization);
            var ignored = this.ignores.Any(i =>
                (i.Value.Count == 0 && i.Key.IsAssignableFrom(property.PropertyType))
                || (i.Key.IsAssignableFrom(property.DeclaringType) && i.Value.Contains(property.PropertyName)));
            if (ignored)
            {
                property.ShouldSerialize = instance => false;
            }

            return property;
        }
    }
}
