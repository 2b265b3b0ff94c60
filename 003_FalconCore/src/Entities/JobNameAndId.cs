using System;

namespace Falcon.Core.Entities
{
    public class JobNameAndId
    {
        public string JobName { get; set; }
        public string Path { get; set; }
        public string Id { get; set; }
        public string JobId { get; set; }
        public DateTime LastSaveTime { get; set; }

        public int ImageCount { get; set; }
        public int PageCount { get; set; }
        public int EntityCount { get; set; }


    }
}
