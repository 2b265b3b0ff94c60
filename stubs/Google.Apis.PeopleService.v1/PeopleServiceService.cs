// Stand-in for the Google People v1 client: a person is read from "<resource name>.json" in a local folder
// (setting "PeopleFolder"), e.g. people/me.json for "people/me".
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using Google.Apis.Services;

namespace Google.Apis.PeopleService.v1
{
    public class PeopleServiceService : BaseClientService
    {
        public static class Scope
        {
            public const string UserinfoEmail = "https://www.googleapis.com/auth/userinfo.email";
            public const string UserinfoProfile = "https://www.googleapis.com/auth/userinfo.profile";
        }

        // The folder that holds the people; setting "PeopleFolder" (empty or missing: LocalPeople in the user's local application data).
        public static string LocalFolder { get; set; } =
            string.IsNullOrEmpty(ConfigurationManager.AppSettings["PeopleFolder"])
                ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "LocalPeople")
                : ConfigurationManager.AppSettings["PeopleFolder"];

        internal readonly string Folder;

        public PeopleServiceService(Initializer initializer) : base(initializer)
        {
            Folder = Path.GetFullPath(LocalFolder);
            People = new PeopleResource(this);
        }

        public virtual PeopleResource People { get; }

        public override string Name => "people";

        public override string BaseUri => new Uri(Folder + Path.DirectorySeparatorChar).AbsoluteUri;

        public override string BasePath => "";

        public override IList<string> Features => new string[0];
    }
}
