/*
 * Lets the user enter license keys on a full-screen OK/Cancel view and stores the matching profile
 * keys in user settings. ShowView shows the machine code, hooks up OnKeyEntered and lists the
 * stored profiles. Each entered key is decrypted with the machine code as the password and matched
 * against AbstractUserProfile.AvailableProfiles. A new match is added to settings, and a repeated
 * key for a renewable profile renews it. FinishedCallback raises SecurityChanged if any key was
 * added.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Falcon.Core.Activities;
using Falcon.Core.Engine;
using Falcon.Core.Entities;
using Falcon.Core.Interfaces;
using Falcon.Core.Interfaces.View;

namespace Falcon.Core.Presenters
{
    public class SetLicenseKeyViewPresenter : IPresenter<ISetLicenseKeysView>, IFullScreenUserOperation
    {
        private readonly IGetMachineCode _machineCode;
        private readonly ILicenseKeyUtility _licenseKeyUtility;
        private readonly IUserSettingManager _userSettingManager;
        private readonly IDisplayUserMessage _userMessage;
        private Diagnostics.IDiagnosticsLogger _logger;
        /// <summary>
        /// This is set only when a new profile key is added, so renewals alone raise no
        /// SecurityChanged.
        /// </summary>
        private bool _profilesChanged;

        public SetLicenseKeyViewPresenter(ISetLicenseKeysView view, IGetMachineCode machineCode, ILicenseKeyUtility licenseKeyUtility, IUserSettingManager userSettingManager, IDisplayUserMessage userMessage, Diagnostics.IDiagnosticsLogger logger)
        {
            _machineCode = machineCode;
            _licenseKeyUtility = licenseKeyUtility;
            _userSettingManager = userSettingManager;
            _userMessage = userMessage;
            _logger = logger;
            View = view;
        }

        public ISetLicenseKeysView View { get; private set; }
        public object Parameters { private get; set; }

        public void ShowView()
        {
            View.MachineKey = _machineCode.GetMachineCode();
            View.KeyEntered += OnKeyEntered;

            SetExistingProfiles();

            // create trial keys:
            foreach (var profile in AbstractUserProfile.AvailableProfiles)
            {
                var encryptedKey = _licenseKeyUtility.Encrypt(profile.Key, _machineCode.GetMachineCode());
            }

            Engine.DomainEvents.Raise(new Events.FullScreenUserOperationChanged(this));
        }

        private void SetExistingProfiles()
        {
            var existingKeys = new List<string>();
            foreach (var profileKey in _userSettingManager.Settings.ProfileKeys)
            {
                // Stored keys that match no available profile are left out of the list.
                var profile = AbstractUserProfile.AvailableProfiles.FirstOrDefault(x => x.Key == profileKey.Key);

                if (profile == null)
                    continue;

                var name = profile.Name;
                if (profile.Renewable)
                {
                    if (profileKey.RenewedCount > 0)
                    {
                        // For example, a renewable profile renewed 2 times is shown as its name
                        // followed by " Renewed 2 times".
                        name += String.Format(" Renewed {0} times", profileKey.RenewedCount);
                    }
                }

                existingKeys.Add(name);
            }
            // A new list is built from settings on every call and replaces the one the view held.
            View.ExistingKeys = existingKeys;
        }

        private void OnKeyEntered(object sender, EnterKeyEventHandler e)
        {
            // attempt to decrypt key
            string decrypted = null;
            try
            {
                // If it's a trial key - don't try to decrypt it!
                if (e.Key == "30-Day-Trial" || e.Key == "Sixty-Day-Trial" || e.Key == "3-Month-Trial")
                {
                    // Trial names arrive as plain text. The plain name is kept for matching, and
                    // e.Key is replaced by its encryption with the machine code, so the stored key
                    // has the same encrypted form as any other entered key.
                    decrypted = e.Key;
                    e.Key = _licenseKeyUtility.Encrypt(e.Key, _machineCode.GetMachineCode());
                }
                else
                {
                    decrypted = _licenseKeyUtility.Decrypt(e.Key, _machineCode.GetMachineCode());
                }
            }
            catch (Exception ex)
            {
                // A key that fails to decrypt is only logged. decrypted stays null and is still
                // passed to IsValidKey below.
                _logger.WriteException(ex);
            }

            // The first profile whose IsValidKey accepts the plain text is used.
            var profile = AbstractUserProfile.AvailableProfiles.FirstOrDefault(x => x.IsValidKey(decrypted));

            if (profile != null)
            {
                // save the keby with the encrypted key
                var existing = _userSettingManager.Settings.ProfileKeys.FirstOrDefault(x => x.Key == profile.Key);
                if (existing != null)
                {
                    // A repeated key for a non-renewable profile is ignored, and no message is
                    // shown.
                    if (profile.Renewable)
                    {
                        existing.Renew(e.Key, profile);
                    }
                }
                else
                {
                    _userSettingManager.Settings.ProfileKeys.Add(profile.CreateProfileKey(e.Key));
                    _profilesChanged = true;
                    // The listed keys are refreshed so the new profile appears at once.
                    SetExistingProfiles();
                }
            }
            else
            {
                _userMessage.DisplayMessage("Invalid Key", DisplayMessageImage.Error, true);
            }
        }

        public object GetView()
        {
            return View;
        }

        public bool ShowOkCancel { get { return true; } }
        public bool SkipClearScreen { get; set; }
        public bool ShowBrowseAutoSaveDir { get { return false; } }
        public void FinishedCallback(bool success)
        {
            // This runs after both OK and Cancel, because success is not checked.
            if (_profilesChanged)
            {
                Engine.DomainEvents.Raise(new Events.SecurityChanged());
            }
        }
    }
}
