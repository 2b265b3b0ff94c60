// Stand-in for the Google Drive v3 client: the drive kept in a local folder. Folders are directories, files are
// files, an item's id is its path under the folder with '/' between names. The stand-in's own records (trashed
// ids, permissions) live in the sub-folder ".localdrive", which is no part of the drive.
// Unlike Drive, two items in one folder cannot share a name: an upload under a taken name replaces that file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;

namespace Google.Apis.Drive.v3
{
    internal sealed class LocalDrive
    {
        internal const string FolderMimeType = "application/vnd.google-apps.folder";
        private const string Own = ".localdrive";
        private const string TrashedRecord = "trashed.txt";
        private const string PermissionRecord = "permissions.tsv";

        internal readonly string Root;
        private readonly long? limit;

        internal LocalDrive(string folder, long? limit)
        {
            Root = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar);
            Directory.CreateDirectory(Root);
            this.limit = limit;
        }

        internal static GoogleApiException Error(HttpStatusCode status, string message)
        {
            return new GoogleApiException("drive", message) { HttpStatusCode = status };
        }

        // The full path of an existing item.
        internal string PathOf(string id)
        {
            if (id == "root")
                return Root;
            string path = id == null ? null : Path.GetFullPath(Path.Combine(Root, id.Replace('/', Path.DirectorySeparatorChar)));
            if (path == null || !path.StartsWith(Root + Path.DirectorySeparatorChar) || IsOwn(path) || !(File.Exists(path) || Directory.Exists(path)))
                throw Error(HttpStatusCode.NotFound, "File not found: " + id + ".");
            return path;
        }

        private string IdOf(string path) => path == Root ? "root" : path.Substring(Root.Length + 1).Replace(Path.DirectorySeparatorChar, '/');

        private bool IsOwn(string path) => (path + Path.DirectorySeparatorChar).StartsWith(Path.Combine(Root, Own) + Path.DirectorySeparatorChar);

        internal IEnumerable<string> Items() => Directory.EnumerateFileSystemEntries(Root, "*", SearchOption.AllDirectories).Where(p => !IsOwn(p));

        internal Data.File Describe(string path, FieldMask mask)
        {
            bool folder = Directory.Exists(path);
            string id = IdOf(path);
            var file = new Data.File();
            if (mask.Has("id"))
                file.Id = id;
            if (mask.Has("name"))
                file.Name = path == Root ? "My Drive" : Path.GetFileName(path);
            if (mask.Has("mimeType"))
                file.MimeType = folder ? FolderMimeType : "application/octet-stream";
            if (mask.Has("parents") && path != Root)
                file.Parents = new List<string> { IdOf(Path.GetDirectoryName(path)) };
            if (mask.Has("modifiedTime"))
                file.ModifiedTimeDateTimeOffset = new DateTimeOffset(folder ? Directory.GetLastWriteTimeUtc(path) : File.GetLastWriteTimeUtc(path));
            if (mask.Has("size") && !folder)
                file.Size = new FileInfo(path).Length;
            if (mask.Has("md5Checksum") && !folder)
                using (var md5 = MD5.Create())
                using (var stream = File.OpenRead(path))
                    file.Md5Checksum = BitConverter.ToString(md5.ComputeHash(stream)).Replace("-", "").ToLowerInvariant();
            if (mask.Has("trashed"))
                file.Trashed = Record(TrashedRecord).Contains(id);
            if (mask.Has("webViewLink"))
                file.WebViewLink = new Uri(path).AbsoluteUri;
            return file;
        }

        // The path a new item called name takes in the folder parentId.
        internal string NewPath(string parentId, string name)
        {
            string parent = PathOf(parentId ?? "root");
            if (!Directory.Exists(parent))
                throw Error(HttpStatusCode.Forbidden, "The specified parent is not a folder.");
            if (string.IsNullOrEmpty(name) || name == "." || name == ".." || name.IndexOfAny(new[] { '/', '\\' }) >= 0 || (parent == Root && name == Own))
                throw Error(HttpStatusCode.BadRequest, "Invalid Value: name " + name);
            return Path.Combine(parent, name);
        }

        internal long Usage() => Items().Where(File.Exists).Sum(p => new FileInfo(p).Length);

        internal long? Limit => limit;

        internal void Delete(string id)
        {
            string path = PathOf(id);
            if (path == Root)
                throw Error(HttpStatusCode.Forbidden, "The root folder cannot be deleted.");
            if (Directory.Exists(path))
                Directory.Delete(path, true);
            else
                File.Delete(path);
            id = IdOf(path);
            foreach (string record in new[] { TrashedRecord, PermissionRecord })
                Save(record, Record(record).Where(line => { string item = line.Split('\t')[0]; return item != id && !item.StartsWith(id + "/"); }));
        }

        internal void SetTrashed(string id, bool trashed)
        {
            id = IdOf(PathOf(id));
            List<string> ids = Record(TrashedRecord).Where(line => line != id).ToList();
            if (trashed)
                ids.Add(id);
            Save(TrashedRecord, ids);
        }

        internal Data.Permission AddPermission(string id, Data.Permission permission)
        {
            id = IdOf(PathOf(id));
            if (!new[] { "user", "group", "domain", "anyone" }.Contains(permission.Type))
                throw Error(HttpStatusCode.BadRequest, "Invalid Value: type " + permission.Type);
            if (!new[] { "owner", "organizer", "fileOrganizer", "writer", "commenter", "reader" }.Contains(permission.Role))
                throw Error(HttpStatusCode.BadRequest, "Invalid Value: role " + permission.Role);
            List<string> lines = Record(PermissionRecord).ToList();
            string permissionId = permission.Type == "anyone" ? "anyoneWithLink" : (lines.Count + 1).ToString();
            lines.Add(id + "\t" + permissionId + "\t" + permission.Type + "\t" + permission.Role);
            Save(PermissionRecord, lines);
            return new Data.Permission { Id = permissionId, Type = permission.Type, Role = permission.Role };
        }

        private IEnumerable<string> Record(string name)
        {
            string path = Path.Combine(Root, Own, name);
            return File.Exists(path) ? File.ReadAllLines(path) : new string[0];
        }

        private void Save(string name, IEnumerable<string> lines)
        {
            string[] all = lines.ToArray();
            Directory.CreateDirectory(Path.Combine(Root, Own));
            File.WriteAllLines(Path.Combine(Root, Own, name), all);
        }
    }
}
