using System.IO;
using Falcon.Core.Engine;
using Falcon.Core.Entities;
using Falcon.Core.Events;
using Falcon.Core.Interfaces;

namespace Falcon.EvneVan.Windows.Presenters
{
    public class EvneVanInstall30DayTrial : Handles<UserSettingsLoaded>
    {
        private readonly IUserSettingManager _userSettings;
        private readonly IGetMachineCode _machineCode;
        private readonly ILicenseKeyUtility _licenseKeyUtility;
        public EvneVanInstall30DayTrial(IUserSettingManager userSettings, IGetMachineCode machineCode, ILicenseKeyUtility licenseKeyUtility)
        {
            _userSettings = userSettings;
            _machineCode = machineCode;
            _licenseKeyUtility = licenseKeyUtility;
        }
        public void Handle(UserSettingsLoaded args)
        {
            if (_userSettings.Settings.ProfileKeys.Count == 0)
            {
                var allDrives = DriveInfo.GetDrives();
                foreach (var d in allDrives)
                {
                    var location = Path.Combine(d.RootDirectory.FullName, "AutoTrial.txt");
                    if (File.Exists(location))
                    {
                        var template = new StandardUserSecurityAccess30Day();
                        var mc = _machineCode.GetMachineCode();
                        var key = _licenseKeyUtility.Encrypt(template.Key,mc);
                        var pk = template.CreateProfileKey(key);
                        _userSettings.Settings.ProfileKeys.Add(pk);
                    }
                }
            }
        }
    }
}
