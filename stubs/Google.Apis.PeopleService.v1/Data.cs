// Stand-in for the Google People v1 client: a person's names and e-mail addresses (the fields 028_ShareTool reads).
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Google.Apis.PeopleService.v1.Data
{
    public class Person
    {
        [JsonProperty("resourceName")]
        public virtual string ResourceName { get; set; }

        [JsonProperty("names")]
        public virtual IList<Name> Names { get; set; }

        [JsonProperty("emailAddresses")]
        public virtual IList<EmailAddress> EmailAddresses { get; set; }
    }

    public class Name
    {
        [JsonProperty("displayName")]
        public virtual string DisplayName { get; set; }

        [JsonProperty("givenName")]
        public virtual string GivenName { get; set; }
    }

    public class EmailAddress
    {
        [JsonProperty("value")]
        public virtual string Value { get; set; }
    }
}
