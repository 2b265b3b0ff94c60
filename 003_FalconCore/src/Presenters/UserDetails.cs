/*
 * Builds the user's profiles from the profile keys in settings that are active now. It may also
 * set a trial message showing the highest days remaining among those keys.
 */
using Falcon.Core.Entities;
using Falcon.Core.Interfaces;
using System;
using System.Collections.Generic;

namespace Falcon.Core.Presenters
{
    public class UserDetails : IUserDetails
    {
        readonly IUserSettingManager _settingManager;
        readonly IProvideApplicationDisplayAttributes _displayAttributes;

        public UserDetails(IUserSettingManager settingManager, ILicenseKeyUtility utility, IGetMachineCode machineCode, IProvideApplicationDisplayAttributes displayAttributes)
        {
            this._settingManager = settingManager;
            this._displayAttributes = displayAttributes;

            Profiles = new List<AbstractUserProfile>();
            int? maxDaysActive = null;
            bool isDateLimitedKey = false;

            foreach (ProfileKey profileKey in _settingManager.Settings.ProfileKeys)
            {
                if (profileKey.IsActive(DateTime.Now, utility, machineCode) == false)
                    continue;

                // A key with no matching available profile adds nothing, but its days remaining
                // still count below; two keys naming one profile add that profile twice.
                AbstractUserProfile profile = AbstractUserProfile.AvailableProfiles.Find(x => x.Key == profileKey.Key);
                if (profile != null)
                {
                    Profiles.Add(profile);

                }

                // Keeps the largest DaysRemaining; for example, active keys with 5 and 12 days
                // give 12.
                if (profileKey.DaysRemaining.HasValue)
                {
                    //get higest remaining
                    if (maxDaysActive.HasValue == false)
                        maxDaysActive = profileKey.DaysRemaining;

                    if (maxDaysActive.Value < profileKey.DaysRemaining.Value)
                        maxDaysActive = profileKey.DaysRemaining.Value;
                }
                else if (!isDateLimitedKey && (profile is FullSecurityAccess || profile is StandardUserSecurityAccess))
                {
                    // An active full or standard profile key without days remaining sets this
                    // flag, which suppresses the trial message below.
                    isDateLimitedKey = true;
                }
            }

            if(!isDateLimitedKey)
            {
                // The message is written only when no such key exists and at least one active key
                // had days remaining.
                if (maxDaysActive.HasValue)
                {
                    _displayAttributes.GetDisplayAttributes().TrialInformation = string.Format("There are {0} days remaining on your liscense.", maxDaysActive.Value);
                }
            }
        }

        public List<AbstractUserProfile> Profiles { get; set; }
    }
}
