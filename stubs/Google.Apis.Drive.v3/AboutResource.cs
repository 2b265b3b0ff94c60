// Stand-in for the Google Drive v3 client: about.get, whose storage quota is counted from the folder's files.
using System.Net;

namespace Google.Apis.Drive.v3
{
    public class AboutResource
    {
        private readonly DriveService service;

        public AboutResource(DriveService service)
        {
            this.service = service;
        }

        public virtual GetRequest Get() => new GetRequest(service);

        public class GetRequest : DriveBaseServiceRequest<Data.About>
        {
            public GetRequest(DriveService service) : base(service)
            {
            }

            public override Data.About Execute()
            {
                if (string.IsNullOrWhiteSpace(Fields))
                    throw LocalDrive.Error(HttpStatusCode.BadRequest, "The 'fields' parameter is required for this operation.");
                FieldMask mask = FieldMask.Parse(Fields, "");
                var about = new Data.About();
                if (mask.Has("storageQuota"))
                {
                    FieldMask quota = mask.Inside("storageQuota");
                    about.StorageQuota = new Data.About.StorageQuotaData
                    {
                        Usage = quota.Has("usage") ? Drive.Usage() : (long?)null,
                        Limit = quota.Has("limit") ? Drive.Limit : null
                    };
                }
                return about;
            }
        }
    }
}
