// Stand-in for the embedded document database client: a document store that keeps each document as
// a JSON file under DataDirectory/<collection>/ (or in memory), with sessions that store, load,
// query and delete documents and write them on SaveChanges.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Newtonsoft.Json;
using Raven.Client.Document;

namespace Raven.Client
{
    public interface IDocumentStore : IDisposable
    {
        IDocumentStore Initialize();
        IDocumentSession OpenSession();
    }

    public interface IDocumentSession : IDisposable
    {
        void Store(object entity);
        void Store(object entity, string id);
        T Load<T>(string id);
        T[] Load<T>(IEnumerable<string> ids);
        IQueryable<T> Query<T>();
        void Delete<T>(T entity);
        void Delete(string id);
        void SaveChanges();
    }
}

namespace Raven.Client.Document
{
    public class DocumentStore : IDocumentStore
    {
        private readonly ConcurrentDictionary<string, string> _memory = new ConcurrentDictionary<string, string>();
        private readonly object _lock = new object();
        private bool _initialized;

        public string Url { get; set; }
        public bool EnlistInDistributedTransactions { get; set; }

        /// <summary>Folder the documents are written to; each collection is a sub-folder.</summary>
        public string DataDirectory { get; set; }

        /// <summary>Keeps documents in memory only.</summary>
        public bool RunInMemory { get; set; }

        public bool WasDisposed { get; private set; }

        public virtual IDocumentStore Initialize()
        {
            if (!RunInMemory)
            {
                if (string.IsNullOrEmpty(DataDirectory))
                    throw new InvalidOperationException("DataDirectory must be set before Initialize");
                Directory.CreateDirectory(DataDirectory);
            }
            _initialized = true;
            return this;
        }

        public IDocumentSession OpenSession()
        {
            if (!_initialized)
                throw new InvalidOperationException("The document store is not initialized");
            if (WasDisposed)
                throw new ObjectDisposedException(nameof(DocumentStore));
            return new DocumentSession(this);
        }

        public void Dispose()
        {
            WasDisposed = true;
        }

        internal static JsonSerializerSettings Settings => new JsonSerializerSettings
        {
            TypeNameHandling = TypeNameHandling.Auto,
            Formatting = Formatting.Indented
        };

        internal static string CollectionOf(Type type) => type.Name;

        private string FileOf(string id)
        {
            var parts = id.Split(new[] { '/' }, 2);
            var collection = parts.Length == 2 ? parts[0] : "Documents";
            var name = Uri.EscapeDataString(id);
            return Path.Combine(DataDirectory, collection, name + ".json");
        }

        internal void Write(string id, string json)
        {
            lock (_lock)
            {
                if (RunInMemory)
                {
                    _memory[id] = json;
                    return;
                }
                var file = FileOf(id);
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                File.WriteAllText(file, json);
            }
        }

        internal string Read(string id)
        {
            lock (_lock)
            {
                if (RunInMemory)
                    return _memory.TryGetValue(id, out var json) ? json : null;
                var file = FileOf(id);
                return File.Exists(file) ? File.ReadAllText(file) : null;
            }
        }

        internal void Remove(string id)
        {
            lock (_lock)
            {
                if (RunInMemory)
                {
                    _memory.TryRemove(id, out _);
                    return;
                }
                var file = FileOf(id);
                if (File.Exists(file)) File.Delete(file);
            }
        }

        internal IEnumerable<string> IdsOf(string collection)
        {
            lock (_lock)
            {
                if (RunInMemory)
                    return _memory.Keys.Where(k => k.StartsWith(collection + "/", StringComparison.OrdinalIgnoreCase)).ToList();
                var folder = Path.Combine(DataDirectory, collection);
                if (!Directory.Exists(folder)) return new List<string>();
                return Directory.GetFiles(folder, "*.json")
                    .Select(f => Uri.UnescapeDataString(Path.GetFileNameWithoutExtension(f)))
                    .ToList();
            }
        }

        private long _lastId;

        internal string NextId(Type type)
        {
            var collection = CollectionOf(type);
            lock (_lock)
            {
                if (_lastId == 0)
                {
                    foreach (var id in IdsOf(collection))
                    {
                        var tail = id.Substring(id.IndexOf('/') + 1);
                        if (long.TryParse(tail, out var n) && n > _lastId) _lastId = n;
                    }
                }
                return collection + "/" + Interlocked.Increment(ref _lastId);
            }
        }
    }

    internal class DocumentSession : IDocumentSession
    {
        private readonly DocumentStore _store;
        private readonly Dictionary<object, string> _tracked = new Dictionary<object, string>(ReferenceComparer.Instance);
        private readonly HashSet<string> _deleted = new HashSet<string>();

        public DocumentSession(DocumentStore store)
        {
            _store = store;
        }

        private static PropertyInfo IdProperty(Type type)
        {
            var p = type.GetProperty("Id", BindingFlags.Public | BindingFlags.Instance);
            return p != null && p.PropertyType == typeof(string) && p.CanRead ? p : null;
        }

        public void Store(object entity)
        {
            if (entity == null) throw new ArgumentNullException(nameof(entity));
            if (_tracked.ContainsKey(entity)) return;
            var idProp = IdProperty(entity.GetType());
            var id = idProp?.GetValue(entity) as string;
            if (string.IsNullOrEmpty(id))
            {
                id = _store.NextId(entity.GetType());
                if (idProp != null && idProp.CanWrite) idProp.SetValue(entity, id);
            }
            Store(entity, id);
        }

        public void Store(object entity, string id)
        {
            _deleted.Remove(id);
            _tracked[entity] = id;
        }

        public T Load<T>(string id)
        {
            if (id == null || _deleted.Contains(id)) return default(T);
            var existing = _tracked.FirstOrDefault(kv => kv.Value == id && kv.Key is T);
            if (existing.Key != null) return (T)existing.Key;
            var json = _store.Read(id);
            if (json == null) return default(T);
            var entity = JsonConvert.DeserializeObject<T>(json, DocumentStore.Settings);
            if (entity != null) _tracked[entity] = id;
            return entity;
        }

        public T[] Load<T>(IEnumerable<string> ids) => ids.Select(Load<T>).ToArray();

        public IQueryable<T> Query<T>()
        {
            var collection = DocumentStore.CollectionOf(typeof(T));
            return _store.IdsOf(collection)
                .Select(Load<T>)
                .Where(x => x != null)
                .ToList()
                .AsQueryable();
        }

        public void Delete<T>(T entity)
        {
            if (entity == null) return;
            if (_tracked.TryGetValue(entity, out var id))
            {
                _tracked.Remove(entity);
                _deleted.Add(id);
            }
            else
            {
                var idProp = IdProperty(entity.GetType());
                var propId = idProp?.GetValue(entity) as string;
                if (!string.IsNullOrEmpty(propId)) _deleted.Add(propId);
            }
        }

        public void Delete(string id)
        {
            foreach (var kv in _tracked.Where(kv => kv.Value == id).ToList())
                _tracked.Remove(kv.Key);
            _deleted.Add(id);
        }

        public void SaveChanges()
        {
            foreach (var id in _deleted)
                _store.Remove(id);
            _deleted.Clear();
            foreach (var kv in _tracked)
                _store.Write(kv.Value, JsonConvert.SerializeObject(kv.Key, typeof(object), DocumentStore.Settings));
        }

        public void Dispose()
        {
        }

        private class ReferenceComparer : IEqualityComparer<object>
        {
            public static readonly ReferenceComparer Instance = new ReferenceComparer();
            public new bool Equals(object x, object y) => ReferenceEquals(x, y);
            public int GetHashCode(object obj) => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(obj);
        }
    }
}

namespace Raven.Client.Embedded
{
    /// <summary>Document store that runs inside the process, on files under DataDirectory.</summary>
    public class EmbeddableDocumentStore : DocumentStore
    {
    }
}
