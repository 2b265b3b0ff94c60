/*
 * Gives each entity a new GUID string Id on construction and, for persistable ones, a LastSaveTime
 * that UpdateLastSaveTime sets to local time.
 */
using System;

namespace Falcon.Core.Entities
{
    [Serializable]
    public class PersistableEntity : Entity
    {
        public DateTime LastSaveTime { get; set; }

        public void UpdateLastSaveTime()
        {
            LastSaveTime = DateTime.Now;
        }
    }

    [Serializable]
    public class Entity
    {
        public Entity()
        {
            Id = Guid.NewGuid().ToString();
        }

        public string Id { get; set; }
    }
}
