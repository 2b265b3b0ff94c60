/*
 * Holds the user settings, which may be set only once, and checks whether a plain access key is
 * among the stored encrypted keys.
 */
using Falcon.Core.Entities;
using Falcon.Core.Interfaces;

namespace Falcon.Core.Presenters
{
    public class UserSettingManager : IUserSettingManager
    {
        private ILicenseKeyUtility _licenseKeyUtility;
        public UserSettings Settings { get; private set; }

        public UserSettingManager(ILicenseKeyUtility licenseKeyUtility)
        {
            _licenseKeyUtility = licenseKeyUtility;
        }

        public void Initialize(UserSettings settings)
        {
            // A second Initialize throws; before the first call, Settings is null and
            // ContainsAccessKeyFor would throw.
            if (Settings != null)
                throw new System.Exception("User Settings already initialized");

            Settings = settings;
        }

        public AccessKeyResult ContainsAccessKeyFor(string key)
        {
            var encryptedKeys = Settings.GetAccessKeys();

            // The plain key is encrypted with a fixed passphrase and compared, string for string,
            // with the stored encrypted keys.
            string encryptedKey = _licenseKeyUtility.Encrypt(key, "ENCRYPTION_PASSWORD_PLACEHOLDER");

            return new AccessKeyResult() { HasAccess = encryptedKeys.Contains(encryptedKey) };
        }
    }
}
