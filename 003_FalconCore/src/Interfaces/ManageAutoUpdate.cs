/*
 * Checks a web server for a newer application version, downloads it as a zip, and installs it by
 * unzipping over the running program's folder and restarting. The update file name is fetched once
 * from a version address and cached. GetAvailableVersion, AutoUpdateExists and AutoUpdate all go
 * through that cache. AutoUpdate saves update.zip in the user data directory and raises
 * UpdateAvailable, and InstallAndRestart later unpacks that same file, so the download must
 * succeed first.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Falcon.Core.Diagnostics;
using Falcon.Core.Engine;

namespace Falcon.Core.Interfaces
{
    public class ManageAutoUpdate : IManageAutoUpdate
    {
        private readonly IAutoUpdateDetails _details;
             
        private readonly IUserSettingManager _userSettingManager;
        private readonly IWebUtility _webUtility;
        private readonly IZipUtility _zipUtility;
        private readonly IProvideVersionInformation _versionInformation;
        private readonly IProvideStatus _statusProvider;
        private readonly IDiagnosticsLogger _logger;
        

        public ManageAutoUpdate(IAutoUpdateDetails details,IUserSettingManager userSettingManager, 
                                IWebUtility webUtility, IZipUtility zipUtility, 
                                IProvideVersionInformation versionInformation,
                                IProvideStatus statusProvider,
                                IDiagnosticsLogger logger)
        {
            _details = details;
            _userSettingManager = userSettingManager;
            _webUtility = webUtility;
            _zipUtility = zipUtility;
            _versionInformation = versionInformation;
            _statusProvider = statusProvider;
            _logger = logger;
        }

        /// <summary>
        /// Returns false before any network call when the user removed updates, and returns false
        /// when the ping to the update domain fails. Otherwise the version read from the server
        /// must not be on the skip list and must count as newer per IsNewerVersion.
        /// </summary>
        public bool AutoUpdateExists()
        {
            if (_userSettingManager.Settings.RemoveUpdates)
            {
                _logger.WriteLog("No Auto Updates - User settings Remove Updates = true");
                return false;
            }

            if (!_webUtility.SendPing(_details.PingDomain))
                return false;

            var fileName = GetAvailableVersion();
            if(_userSettingManager.Settings.ShouldSkipUpdate(fileName))
                return false;


            return _versionInformation.IsNewerVersion(fileName);
        }

        public string GetAvailableVersion()
        {
            var fileName = GetUpdateFileName();
            var version = _details.GetVersionNumberFromFileName(fileName);
            return version;
        }

        public void InstallAndRestart()
        {
            var filePath = Path.Combine(_versionInformation.UserDataDirectory, "update.zip");
            _zipUtility.UnzipFiles(filePath, _versionInformation.CurrentDirectory);
            _statusProvider.UpdateStatus("Update completed successfully!  Restarting application.", 10000);
            Application.Restart();
        }

        /// <summary>
        /// Cached result of GetUpdateFileName. A null or empty response is not kept, so the next
        /// call asks the server again.
        /// </summary>
        private string _updateFileName;

        private string GetUpdateFileName()
        {
            if(!string.IsNullOrEmpty(_updateFileName))
                return _updateFileName;

            // InternalUpdates survives only if all three Removed flags were already set. Once the
            // flags are set below, later calls leave InternalUpdates as the user has it.
            if (_userSettingManager.Settings.InternalUpdates && !_userSettingManager.Settings.InternalUpdatesRemoved)
            {
                _userSettingManager.Settings.InternalUpdates = false;
            }

            if (_userSettingManager.Settings.InternalUpdates && !_userSettingManager.Settings.InternalUpdatesRemoved2)
            {
                _userSettingManager.Settings.InternalUpdates = false;
            }

            if (_userSettingManager.Settings.InternalUpdates && !_userSettingManager.Settings.InternalUpdatesRemoved3)
            {
                _userSettingManager.Settings.InternalUpdates = false;
            }

            _userSettingManager.Settings.InternalUpdatesRemoved = true;
            _userSettingManager.Settings.InternalUpdatesRemoved2 = true;
            _userSettingManager.Settings.InternalUpdatesRemoved3 = true;

            string addressVersion = string.Format("{0}/{1}", _details.BaseUrL, _details.ClientVersionAddress);
            // The internal address is chosen only when InternalUpdates is still on and the program
            // does not run from a folder ending in "_cust".
            if (_userSettingManager.Settings.InternalUpdates &&
                !_versionInformation.CurrentDirectory.EndsWith("_cust"))
            {
                addressVersion = string.Format("{0}/{1}", _details.BaseUrL, _details.InternalVersionAddress);
            }
            var updateFileName = _webUtility.GetText(addressVersion);
            _updateFileName = updateFileName;
            return updateFileName;
        }

        public void AutoUpdate()
        {
            var updateFileName = GetUpdateFileName();
            // The server's text is treated as a file name relative to BaseUrL, so the download
            // address is the base plus that name.
            var addressFile = string.Format("{0}/{1}", _details.BaseUrL, updateFileName);
            var result = _webUtility.DownloadFile(addressFile, _versionInformation.UserDataDirectory, "update.zip");
            if (result)
            {
                var version = GetAvailableVersion();
                DomainEvents.Raise(new UpdateAvailable {UpdateVersionNumber = version, Install = true});
                // These counters are reset only after a successful download. A failed download
                // just shows a status message.
                _userSettingManager.Settings.CurrentInstallDialogRuns = 3;
                _userSettingManager.Settings.CurrentUpdateDialogRuns = 0;
            }
            else
            {
                _statusProvider.UpdateStatus("Problem downloading update.", 10000);
            }
        }
    }
}
