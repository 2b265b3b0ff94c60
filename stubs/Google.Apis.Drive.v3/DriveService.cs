// Stand-in for the Google Drive v3 client: the drive is a local folder (setting "DriveFolder"), each folder a
// directory and each file a file, and an item's id is its path under that folder ("root" is the folder itself).
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using Google.Apis.Services;

namespace Google.Apis.Drive.v3
{
    public class DriveService : BaseClientService
    {
        public static class Scope
        {
            public const string DriveFile = "https://www.googleapis.com/auth/drive.file";
        }

        // The folder that holds the drive; setting "DriveFolder" (empty or missing: LocalDrive in the user's local application data).
        public static string LocalFolder { get; set; } =
            string.IsNullOrEmpty(ConfigurationManager.AppSettings["DriveFolder"])
                ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "LocalDrive")
                : ConfigurationManager.AppSettings["DriveFolder"];

        // The storage limit in bytes; setting "DriveQuotaLimit" (empty: no limit), else 15 GB.
        public static long? QuotaLimit { get; set; } = ReadLimit(ConfigurationManager.AppSettings["DriveQuotaLimit"]);

        private static long? ReadLimit(string text)
        {
            if (text == null)
                return 15L * 1024 * 1024 * 1024;
            return text.Trim().Length == 0 ? (long?)null : long.Parse(text);
        }

        internal readonly LocalDrive Drive;

        public DriveService(Initializer initializer) : base(initializer)
        {
            Drive = new LocalDrive(LocalFolder, QuotaLimit);
            Files = new FilesResource(this);
            Permissions = new PermissionsResource(this);
            About = new AboutResource(this);
        }

        public virtual FilesResource Files { get; }

        public virtual PermissionsResource Permissions { get; }

        public virtual AboutResource About { get; }

        public override string Name => "drive";

        public override string BaseUri => new Uri(Drive.Root + Path.DirectorySeparatorChar).AbsoluteUri;

        public override string BasePath => "";

        public override IList<string> Features => new string[0];
    }
}
