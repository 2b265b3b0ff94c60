// Stand-in for the Google Drive v3 client: files.list, create (a folder, or a file sent in chunks), get, update
// and trash or delete, each on the local folder.
using System;
using System.IO;
using System.Linq;
using System.Net;
using Google.Apis.Upload;

namespace Google.Apis.Drive.v3
{
    public class FilesResource
    {
        private const string FileDefaults = "id, name, mimeType";
        private readonly DriveService service;

        public FilesResource(DriveService service)
        {
            this.service = service;
        }

        public virtual ListRequest List() => new ListRequest(service);

        public virtual CreateRequest Create(Data.File body) => new CreateRequest(service, body);

        public virtual CreateMediaUpload Create(Data.File body, Stream stream, string contentType) => new CreateMediaUpload(service, body, stream, contentType);

        public virtual GetRequest Get(string fileId) => new GetRequest(service, fileId);

        public virtual UpdateRequest Update(Data.File body, string fileId) => new UpdateRequest(service, body, fileId);

        public virtual DeleteRequest Delete(string fileId) => new DeleteRequest(service, fileId);

        public class ListRequest : DriveBaseServiceRequest<Data.FileList>
        {
            public ListRequest(DriveService service) : base(service)
            {
            }

            // The search, e.g. "'folderId' in parents".
            public virtual string Q { get; set; }

            public override Data.FileList Execute()
            {
                Func<Data.File, bool> test = Query.Parse(Q);
                FieldMask mask = FieldMask.Parse(Fields, "files(" + FileDefaults + ")");
                var list = new Data.FileList();
                if (mask.Has("files"))
                {
                    FieldMask searched = FieldMask.Parse("name, mimeType, parents, trashed", "");
                    list.Files = Drive.Items().OrderBy(p => p, StringComparer.Ordinal)
                        .Where(p => test(Drive.Describe(p, searched)))
                        .Select(p => Drive.Describe(p, mask.Inside("files"))).ToList();
                }
                return list;
            }
        }

        public class CreateRequest : DriveBaseServiceRequest<Data.File>
        {
            private readonly Data.File body;

            public CreateRequest(DriveService service, Data.File body) : base(service)
            {
                this.body = body;
            }

            public override Data.File Execute()
            {
                string path = Drive.NewPath(body.Parents?.FirstOrDefault(), body.Name ?? "Untitled");
                if (System.IO.File.Exists(path) || Directory.Exists(path))
                    throw LocalDrive.Error(HttpStatusCode.Conflict, "An item named " + body.Name + " is already in this folder.");
                if (body.MimeType == LocalDrive.FolderMimeType)
                    Directory.CreateDirectory(path);
                else
                    System.IO.File.WriteAllBytes(path, new byte[0]);
                return Drive.Describe(path, FieldMask.Parse(Fields, FileDefaults));
            }
        }

        // Sends the stream in chunks of ChunkSize bytes, reporting the bytes sent after each.
        public class CreateMediaUpload
        {
            private readonly DriveService service;
            private readonly Data.File body;
            private readonly Stream stream;
            private int chunkSize = ResumableUpload.DefaultChunkSize;

            public CreateMediaUpload(DriveService service, Data.File body, Stream stream, string contentType)
            {
                this.service = service;
                this.body = body;
                this.stream = stream;
                ContentType = contentType;
            }

            public virtual string Fields { get; set; }

            public string ContentType { get; }

            public int ChunkSize
            {
                get { return chunkSize; }
                set
                {
                    if (value < ResumableUpload.MinimumChunkSize)
                        throw new ArgumentOutOfRangeException(nameof(ChunkSize));
                    chunkSize = value;
                }
            }

            public Data.File ResponseBody { get; private set; }

            public event Action<IUploadProgress> ProgressChanged;

            public IUploadProgress Upload()
            {
                LocalDrive drive = service.Drive;
                long sent = 0;
                Report(UploadStatus.Starting, sent, null);
                try
                {
                    string path = drive.NewPath(body.Parents?.FirstOrDefault(), body.Name ?? "Untitled");
                    if (Directory.Exists(path))
                        throw LocalDrive.Error(HttpStatusCode.Conflict, "A folder named " + body.Name + " is already in this folder.");
                    long replaced = System.IO.File.Exists(path) ? new FileInfo(path).Length : 0;
                    if (drive.Limit.HasValue && drive.Usage() - replaced + (stream.Length - stream.Position) > drive.Limit.Value)
                        throw LocalDrive.Error(HttpStatusCode.Forbidden, "The user's Drive storage quota has been exceeded.");
                    var buffer = new byte[chunkSize];
                    using (var output = new FileStream(path, FileMode.Create, FileAccess.Write))
                    {
                        int read;
                        while ((read = Fill(buffer)) > 0)
                        {
                            output.Write(buffer, 0, read);
                            sent += read;
                            if (read == buffer.Length)
                                Report(UploadStatus.Uploading, sent, null);
                        }
                    }
                    ResponseBody = drive.Describe(path, FieldMask.Parse(Fields, FileDefaults));
                    return Report(UploadStatus.Completed, sent, null);
                }
                catch (Exception ex)
                {
                    return Report(UploadStatus.Failed, sent, ex);
                }
            }

            private int Fill(byte[] buffer)
            {
                int total = 0, read;
                while (total < buffer.Length && (read = stream.Read(buffer, total, buffer.Length - total)) > 0)
                    total += read;
                return total;
            }

            private IUploadProgress Report(UploadStatus status, long sent, Exception exception)
            {
                var progress = new Progress { Status = status, BytesSent = sent, Exception = exception };
                ProgressChanged?.Invoke(progress);
                return progress;
            }

            private sealed class Progress : IUploadProgress
            {
                public UploadStatus Status { get; set; }

                public long BytesSent { get; set; }

                public Exception Exception { get; set; }
            }
        }

        public class GetRequest : DriveBaseServiceRequest<Data.File>
        {
            public GetRequest(DriveService service, string fileId) : base(service)
            {
                FileId = fileId;
            }

            public virtual string FileId { get; }

            public override Data.File Execute() => Drive.Describe(Drive.PathOf(FileId), FieldMask.Parse(Fields, FileDefaults));
        }

        // Moves the item into or out of the trash when the body says so (the only change the stand-in makes).
        public class UpdateRequest : DriveBaseServiceRequest<Data.File>
        {
            private readonly Data.File body;

            public UpdateRequest(DriveService service, Data.File body, string fileId) : base(service)
            {
                this.body = body;
                FileId = fileId;
            }

            public virtual string FileId { get; }

            public override Data.File Execute()
            {
                string path = Drive.PathOf(FileId);
                if (body.Trashed.HasValue)
                    Drive.SetTrashed(FileId, body.Trashed.Value);
                return Drive.Describe(path, FieldMask.Parse(Fields, FileDefaults));
            }
        }

        public class DeleteRequest : DriveBaseServiceRequest<string>
        {
            public DeleteRequest(DriveService service, string fileId) : base(service)
            {
                FileId = fileId;
            }

            public virtual string FileId { get; }

            public override string Execute()
            {
                Drive.Delete(FileId);
                return "";
            }
        }
    }
}
