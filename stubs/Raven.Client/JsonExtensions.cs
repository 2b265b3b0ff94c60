// Stand-in for the document database's JSON helpers (Raven.Abstractions.Extensions): the default
// serializer the database uses for documents, and ForEach over any sequence.
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Raven.Abstractions.Extensions
{
    public static class JsonExtensions
    {
        public static JsonSerializer CreateDefaultJsonSerializer()
        {
            return new JsonSerializer
            {
                TypeNameHandling = TypeNameHandling.Auto,
                ObjectCreationHandling = ObjectCreationHandling.Replace,
                NullValueHandling = NullValueHandling.Include,
                ReferenceLoopHandling = ReferenceLoopHandling.Ignore
            };
        }
    }

    public static class EnumerableExtension
    {
        public static void ForEach<T>(this IEnumerable<T> self, Action<T> action)
        {
            foreach (var item in self)
                action(item);
        }
    }
}
