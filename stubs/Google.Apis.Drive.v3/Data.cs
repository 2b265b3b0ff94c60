// Stand-in for the Google Drive v3 client: the data the requests send and return (only the fields 028_ShareTool uses).
using System;
using System.Collections.Generic;

namespace Google.Apis.Drive.v3.Data
{
    public class File
    {
        public virtual string Id { get; set; }

        public virtual string Name { get; set; }

        public virtual string MimeType { get; set; }

        public virtual IList<string> Parents { get; set; }

        public virtual DateTimeOffset? ModifiedTimeDateTimeOffset { get; set; }

        public virtual long? Size { get; set; }

        public virtual string Md5Checksum { get; set; }

        public virtual bool? Trashed { get; set; }

        public virtual string WebViewLink { get; set; }
    }

    public class FileList
    {
        public virtual IList<File> Files { get; set; }
    }

    public class Permission
    {
        public virtual string Id { get; set; }

        public virtual string Type { get; set; }

        public virtual string Role { get; set; }
    }

    public class About
    {
        public virtual StorageQuotaData StorageQuota { get; set; }

        public class StorageQuotaData
        {
            public virtual long? Limit { get; set; }

            public virtual long? Usage { get; set; }
        }
    }
}
