// Stand-in for the Google Drive v3 client: the request classes the resources hand out.
namespace Google.Apis.Drive.v3
{
    public abstract class DriveBaseServiceRequest<TResponse>
    {
        protected DriveBaseServiceRequest(DriveService service)
        {
            Service = service;
        }

        protected DriveService Service { get; }

        internal LocalDrive Drive => Service.Drive;

        // The fields the response carries, e.g. "files(id, name)"; empty gives the defaults.
        public virtual string Fields { get; set; }

        public abstract TResponse Execute();
    }
}
