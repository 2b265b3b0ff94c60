// Stands in for a MongoDB server's command side, collections kept in memory: the commands that the .NET driver
// sends for GridFS store, load and delete (the hello/isMaster handshake, insert, find, delete, createIndexes,
// listIndexes). Filters know field equality and $eq/$gt/$gte/$lt/$lte on top-level fields; find knows sort, limit
// and _id-only projections, and answers every match in its first batch. Any other command answers "no such command".
using System;
using System.Collections.Generic;
using System.Linq;
using MongoDB.Bson;

namespace MongoServer
{
    public sealed class Database
    {
        private readonly object sync = new object();
        private readonly Dictionary<string, List<BsonDocument>> collections = new Dictionary<string, List<BsonDocument>>();
        private readonly Dictionary<string, List<BsonDocument>> indexes = new Dictionary<string, List<BsonDocument>>();
        private int lastConnection;

        public BsonDocument Run(BsonDocument command)
        {
            string name = command.GetElement(0).Name;
            string ns = command["$db"].AsString + "." + command[0];
            lock (sync)
            {
                switch (name.ToLowerInvariant())
                {
                    case "hello":
                    case "ismaster":
                        return Ok(new BsonDocument
                        {
                            { "helloOk", true }, { "ismaster", true }, { "isWritablePrimary", true },
                            { "maxBsonObjectSize", 16 * 1024 * 1024 }, { "maxMessageSizeBytes", 48000000 }, { "maxWriteBatchSize", 100000 },
                            { "localTime", DateTime.UtcNow }, { "logicalSessionTimeoutMinutes", 30 }, { "connectionId", ++lastConnection },
                            { "minWireVersion", 0 }, { "maxWireVersion", 17 }, { "readOnly", false },
                        });
                    case "insert":
                        var added = command["documents"].AsBsonArray.Select(d => d.AsBsonDocument).ToList();
                        Collection(ns, true).AddRange(added);
                        return Ok(new BsonDocument("n", added.Count));
                    case "find":
                        return Find(ns, command);
                    case "delete":
                        return Ok(new BsonDocument("n", command["deletes"].AsBsonArray.Sum(d => Delete(ns, d.AsBsonDocument))));
                    case "createindexes":
                        var list = Indexes(ns);
                        int before = list.Count;
                        Collection(ns, true);
                        list.AddRange(command["indexes"].AsBsonArray.Select(i => i.AsBsonDocument).Where(i => list.All(x => x["name"] != i["name"])));
                        return Ok(new BsonDocument { { "numIndexesBefore", before }, { "numIndexesAfter", list.Count } });
                    case "listindexes":
                        if (Collection(ns, false) == null)
                        {
                            return Error(26, "NamespaceNotFound", "ns does not exist: " + ns);
                        }

                        return Cursor(ns, Indexes(ns));
                    default:
                        return Error(59, "CommandNotFound", "no such command: '" + name + "'");
                }
            }
        }

        private BsonDocument Find(string ns, BsonDocument command)
        {
            IEnumerable<BsonDocument> found = (Collection(ns, false) ?? new List<BsonDocument>()).Where(d => Matches(d, command.GetValue("filter", new BsonDocument()).AsBsonDocument));
            if (command.Contains("sort"))
            {
                var keys = command["sort"].AsBsonDocument.Elements.ToList();
                found = found.OrderBy(d => d, Comparer<BsonDocument>.Create((a, b) =>
                    keys.Select(k => a.GetValue(k.Name, BsonNull.Value).CompareTo(b.GetValue(k.Name, BsonNull.Value)) * Math.Sign(k.Value.ToInt32())).FirstOrDefault(c => c != 0)));
            }

            int limit = command.GetValue("limit", 0).ToInt32();
            if (limit > 0)
            {
                found = found.Take(limit);
            }

            if (command.Contains("projection"))
            {
                found = found.Select(d => new BsonDocument("_id", d["_id"]));
            }

            return Cursor(ns, found.ToList());
        }

        /// <summary>A cursor answered whole in its first batch (id 0: nothing left for getMore).</summary>
        private static BsonDocument Cursor(string ns, List<BsonDocument> documents)
        {
            return Ok(new BsonDocument("cursor", new BsonDocument { { "firstBatch", new BsonArray(documents) }, { "id", 0L }, { "ns", ns } }));
        }

        /// <summary>One delete statement: q, and limit 1 (the first match) or 0 (all).</summary>
        private int Delete(string ns, BsonDocument statement)
        {
            var list = Collection(ns, false);
            if (list == null)
            {
                return 0;
            }

            var matching = list.Where(d => Matches(d, statement["q"].AsBsonDocument)).ToList();
            if (statement.GetValue("limit", 0).ToInt32() == 1)
            {
                matching = matching.Take(1).ToList();
            }

            matching.ForEach(d => list.Remove(d));
            return matching.Count;
        }

        private List<BsonDocument> Collection(string ns, bool create)
        {
            if (!collections.TryGetValue(ns, out var list) && create)
            {
                collections[ns] = list = new List<BsonDocument>();
            }

            return list;
        }

        private List<BsonDocument> Indexes(string ns)
        {
            if (!indexes.TryGetValue(ns, out var list))
            {
                indexes[ns] = list = new List<BsonDocument> { new BsonDocument { { "v", 2 }, { "key", new BsonDocument("_id", 1) }, { "name", "_id_" } } };
            }

            return list;
        }

        private static bool Matches(BsonDocument document, BsonDocument filter)
        {
            foreach (var condition in filter)
            {
                var value = document.GetValue(condition.Name, null);
                var operators = condition.Value as BsonDocument;
                if (operators == null || operators.ElementCount == 0 || !operators.GetElement(0).Name.StartsWith("$"))
                {
                    operators = new BsonDocument("$eq", condition.Value);
                }

                if (!operators.All(o => Test(value, o.Name, o.Value)))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>Comparisons hold within one BSON type (numbers count as one); a missing field matches nothing.</summary>
        private static bool Test(BsonValue value, string op, BsonValue operand)
        {
            if (value == null || (value.BsonType != operand.BsonType && !(value.IsNumeric && operand.IsNumeric)))
            {
                return false;
            }

            int c = value.CompareTo(operand);
            switch (op)
            {
                case "$eq": return c == 0;
                case "$gt": return c > 0;
                case "$gte": return c >= 0;
                case "$lt": return c < 0;
                case "$lte": return c <= 0;
                default: throw new NotSupportedException(op);
            }
        }

        private static BsonDocument Ok(BsonDocument answer)
        {
            answer["ok"] = 1.0;
            return answer;
        }

        private static BsonDocument Error(int code, string codeName, string message)
        {
            return new BsonDocument { { "ok", 0.0 }, { "errmsg", message }, { "code", code }, { "codeName", codeName } };
        }
    }
}
