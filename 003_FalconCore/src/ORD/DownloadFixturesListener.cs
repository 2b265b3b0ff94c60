/*
 * Downloads the fixtures archive from the update server and unpacks it into the user data
 * directory on a separate thread. At application startup this happens only when the fixture folder
 * is missing. An UpdateFixturesEvent starts a new download every time.
 */
using Falcon.Core.Diagnostics;
using Falcon.Core.Engine;
using Falcon.Core.Events;
using Falcon.Core.Interfaces;
using System;
using System.IO;
using System.Threading;

namespace Falcon.Core.ORD
{
    public class DownloadFixturesListener : Handles<ApplicationStartup>, Handles<UpdateFixturesEvent>
    {
        private readonly IDiagnosticsLogger _logger;
        private readonly IProvideVersionInformation _versionInformation;
        private readonly IZipUtility _zipUtility;
        private readonly IWebUtility _webUtility;
        private readonly IProvideFixtureDXFFiles _fixtureDxfFiles;

        public DownloadFixturesListener(IDiagnosticsLogger logger, IProvideVersionInformation versionInformation,
                                        IZipUtility zipUtility, IWebUtility webUtility, IProvideFixtureDXFFiles fixtureDxfFiles)
        {
            _logger = logger;
            _versionInformation = versionInformation;
            _zipUtility = zipUtility;
            _webUtility = webUtility;
            _fixtureDxfFiles = fixtureDxfFiles;
        }

        public void Handle(ApplicationStartup args)
        {
            string fixtureFolder = _fixtureDxfFiles.GetFixtureFolder();
            if (Directory.Exists(fixtureFolder))
            {
                return;
            }

            // A new Thread is a foreground thread by default, so the download can keep the process
            // running until it finishes.
            Thread thread = new Thread(BackgroundThread);
            thread.Start();
        }

        public void Handle(UpdateFixturesEvent args)
        {
            Thread thread = new Thread(BackgroundThread);
            thread.Start();
        }

        private void BackgroundThread()
        {
            try
            {
                // Must match the directory and file name passed to DownloadFile so the unzip step
                // opens the archive just downloaded.
                string destFile = Path.Combine(_versionInformation.UserDataDirectory, "fixtures.zip");
                // The host comes from the UpdateServer app setting, with a fixed fallback host
                // when the setting is unset.
                bool downloaded = _webUtility.DownloadFile(string.Format("http://{0}/lp/fixtures.zip", System.Configuration.ConfigurationManager.AppSettings["UpdateServer"] ?? "127.0.0.1"), _versionInformation.UserDataDirectory, "fixtures.zip");
                // When DownloadFile reports failure, nothing is unzipped.
                if (downloaded)
                {
                    _zipUtility.UnzipFiles(destFile, _versionInformation.UserDataDirectory);
                }
            }
            catch (Exception e)
            {
                _logger.WriteLog("Problem downloading fixtures");
                _logger.WriteException(e);
            }
        }
    }
}
