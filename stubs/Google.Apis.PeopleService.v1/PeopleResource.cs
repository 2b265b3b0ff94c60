// Stand-in for the Google People v1 client: people.get, giving only the fields named in PersonFields.
using System.IO;
using System.Linq;
using System.Net;
using Newtonsoft.Json;

namespace Google.Apis.PeopleService.v1
{
    public class PeopleResource
    {
        private readonly PeopleServiceService service;

        public PeopleResource(PeopleServiceService service)
        {
            this.service = service;
        }

        public virtual GetRequest Get(string resourceName) => new GetRequest(service, resourceName);

        public class GetRequest
        {
            private readonly PeopleServiceService service;

            public GetRequest(PeopleServiceService service, string resourceName)
            {
                this.service = service;
                ResourceName = resourceName;
            }

            public virtual string ResourceName { get; }

            // The fields wanted, e.g. "names,emailAddresses"; required.
            public virtual string PersonFields { get; set; }

            public Data.Person Execute()
            {
                if (string.IsNullOrWhiteSpace(PersonFields))
                    throw Error(HttpStatusCode.BadRequest, "personFields mask is required. Please specify one or more valid paths.");
                string path = Path.GetFullPath(Path.Combine(service.Folder, ResourceName + ".json"));
                if (!path.StartsWith(service.Folder + Path.DirectorySeparatorChar) || !File.Exists(path))
                    throw Error(HttpStatusCode.NotFound, "Requested entity was not found.");
                var stored = JsonConvert.DeserializeObject<Data.Person>(File.ReadAllText(path));
                string[] fields = PersonFields.Split(',').Select(f => f.Trim()).ToArray();
                return new Data.Person
                {
                    ResourceName = ResourceName,
                    Names = fields.Contains("names") ? stored.Names : null,
                    EmailAddresses = fields.Contains("emailAddresses") ? stored.EmailAddresses : null
                };
            }

            private static GoogleApiException Error(HttpStatusCode status, string message)
            {
                return new GoogleApiException("people", message) { HttpStatusCode = status };
            }
        }
    }
}
