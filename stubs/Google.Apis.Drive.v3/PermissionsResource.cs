// Stand-in for the Google Drive v3 client: permissions.create, recorded with the drive.
namespace Google.Apis.Drive.v3
{
    public class PermissionsResource
    {
        private readonly DriveService service;

        public PermissionsResource(DriveService service)
        {
            this.service = service;
        }

        public virtual CreateRequest Create(Data.Permission body, string fileId) => new CreateRequest(service, body, fileId);

        public class CreateRequest : DriveBaseServiceRequest<Data.Permission>
        {
            private readonly Data.Permission body;

            public CreateRequest(DriveService service, Data.Permission body, string fileId) : base(service)
            {
                this.body = body;
                FileId = fileId;
            }

            public virtual string FileId { get; }

            public override Data.Permission Execute() => Drive.AddPermission(FileId, body);
        }
    }
}
