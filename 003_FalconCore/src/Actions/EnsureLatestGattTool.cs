/*
 * At startup, keeps a copy of the laser connectivity tool executable in the tooling directory and
 * replaces an outdated copy in the application directory. The current copy is first backed up to
 * the tooling directory. If its last write time is before a fixed cutoff, a new copy is downloaded
 * from the configured update server and written over the current copy. Any failure restores the
 * backup and writes the exception to the console. A final copy then makes the tooling directory
 * match whatever the application directory now holds.
 */
using Falcon.Core.Events;
using Falcon.Core.Interfaces;
using System.IO;
using System.Net;

namespace Falcon.Core.Actions
{
    public class EnsureLatestGattTool : AbstractApplicationStartupActivity
    {
        private readonly IProvideVersionInformation _version;
        public EnsureLatestGattTool(IUpdateSplashScreenStatus splashScreenStatus, IProvideVersionInformation version) : base(splashScreenStatus)
        {
            _version = version;
            
        }
        public override void HandleStartup(ApplicationStartup args)
        {
            try
            {
                FileInfo info = new FileInfo(Path.Combine(_version.CurrentDirectory, "DistoGATT2.exe"));

                System.IO.File.Copy(Path.Combine(_version.CurrentDirectory, "DistoGATT2.exe"), Path.Combine(_version.ToolingDirectory, "DistoGATT2.exe"), true);
                if (info.LastWriteTime < new System.DateTime(2017,1,1))
                {
                    
                    using (WebClient Client = new WebClient())
                    {
                        // The server host comes from the UpdateServer app setting, with a local
                        // fallback when that setting is missing.
                        Client.DownloadFile(string.Format("http://{0}/updates/DistoGATT2.exe", System.Configuration.ConfigurationManager.AppSettings["UpdateServer"] ?? "127.0.0.1"), info.FullName);
                    }
                    
                }
            }
            catch (System.Exception e)
            {
                System.IO.File.Copy(Path.Combine(_version.ToolingDirectory, "DistoGATT2.exe"), Path.Combine(_version.CurrentDirectory, "DistoGATT2.exe"), true);
                System.Console.WriteLine(e);
            }
            try
            {

           System.IO.File.Copy(Path.Combine(_version.CurrentDirectory, "DistoGATT2.exe"), Path.Combine(_version.ToolingDirectory, "DistoGATT2.exe"), true);
            }
            catch (System.Exception e)
            {
                System.Console.WriteLine(e);
            }
        }

        public override string GetDescription()
        {
            return "Updating Laser Connectivity Tools";
        }
    }
}
