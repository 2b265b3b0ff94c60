/*
 * Starts external programs or documents through Process.Start, either from a path as given or from
 * a name resolved against the version provider's current directory.
 */
using System.Diagnostics;
using System.IO;
using Falcon.Core.Interfaces;

namespace Falcon.Core.Providers
{
    public class LaunchExternalApplication : ILaunchExternalApplication
    {
        private readonly IProvideVersionInformation _versionInformation;

        public LaunchExternalApplication(IProvideVersionInformation versionInformation)
        {
            _versionInformation = versionInformation;
        }

        public void LaunchFromCurrentDirectory(string application)
        {
            var path = Path.Combine(_versionInformation.CurrentDirectory, application);
            Launch(path);
        }

        public void Launch(string application)
        {
            var process = new Process();
            // A path containing ".pdf" anywhere, matched case-sensitively, is opened through
            // explorer.exe. Its quotes are stripped and the whole path is re-quoted so that spaces
            // survive. Any other path is started directly.
            if (application.Contains(".pdf"))
            {
                process.StartInfo = new ProcessStartInfo("explorer.exe", "\"" + application.Replace("\"", string.Empty) + "\"");
            }
            else
            {
                process.StartInfo = new ProcessStartInfo(application);
            }
            process.Start();
        }
    }
}
