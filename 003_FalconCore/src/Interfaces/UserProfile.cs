/*
 * Defines the license profiles that decide what a user may see or use. Each profile has a key, a
 * name and optional expiry and renewal limits. A profile checks an entered key string with
 * IsValidKey, turns it into a plain or expiring ProfileKey with CreateProfileKey, and rates each
 * security resource as Enabled or Hidden. Standard access is the base for full and trial access,
 * and the trial profiles add ORD, a2020 and Pool on top of it. The license-key-creation and pool
 * profiles stand alone and enable a single resource.
 */
using System;
using System.Collections.Generic;

using Falcon.Core.Entities;
using Falcon.Core.Entities.Security;

namespace Falcon.Core.Interfaces
{
    public abstract class AbstractUserProfile
    {
        /// <summary>
        /// Shared list of every profile, filled once by the static constructor in a fixed order of
        /// ten. The field is public and the list is mutable, so any caller can change it for all
        /// users of the type.
        /// </summary>
        public static List<AbstractUserProfile> AvailableProfiles;

        /// <summary>
        /// The runtime runs this once, before the type is first used, so AvailableProfiles is never
        /// null when read through the class.
        /// </summary>
        static AbstractUserProfile()
        {
            AvailableProfiles = new List<AbstractUserProfile>();
            AvailableProfiles.Add(new FullSecurityAccess());
            AvailableProfiles.Add(new StandardUserSecurityAccess());
            AvailableProfiles.Add(new StandardUserSecurityAccess30Day());
            AvailableProfiles.Add(new StandardUserSecurityAccess30DayNonRenewable());
            AvailableProfiles.Add(new StandardUserSecurityAccess60DayNonRenewable());
            AvailableProfiles.Add(new StandardUserSecurityAccess90DayNonRenewable());
            AvailableProfiles.Add(new LicenseKeyCreationSecurityAccess());
            AvailableProfiles.Add(new StandardUserSecurityAccess6Month());
            AvailableProfiles.Add(new StandardUserSecurityAccess1Year());
            AvailableProfiles.Add(new PoolSecurityAccess());
        }

        public string Key { get; protected set; }
        public string Name { get; protected set; }
        /// <summary>
        /// Null means the profile never expires, and CreateProfileKey then returns a plain
        /// ProfileKey.
        /// </summary>
        public int? ExpireDays { get; protected set; }
        public bool Renewable { get; protected set; }
        /// <summary>
        /// Read only by the renewable IsValidKey overrides as the highest renewal number they
        /// accept.
        /// </summary>
        public int MaxRenewals { get; protected set; }

        /// <summary>
        /// Gets the specific profile key instance based on the type of profile
        /// </summary>
        public ProfileKey CreateProfileKey(string enteredKey)
        {
            // Not Expiring, so just return the key information object
            if(!ExpireDays.HasValue)
                return new ProfileKey{Key=Key, EnteredKey=enteredKey};

            // Expiring profile, create an expiring profile key
            var apiKey = new ExpiringProfileKey
            {
                ActualStartDate = DateTime.Now,
                Key = Key,
                ValidFromDate = DateTime.Now,
                ValidToDate = DateTime.Now.AddDays(ExpireDays.Value)
            };

            // With ExpireDays 30, all three dates come from DateTime.Now in local time and the
            // window ends 30 days after creation.
            return apiKey;
        }

        /// <summary>
        /// Each profile answers per resource by comparing against the
        /// AbstractSecurityResource.Common instances with ==.
        /// </summary>
        public abstract AccessLevel GetAccessLevel(AbstractSecurityResource resource);
        /// <summary>
        /// The base check is an exact, case-sensitive match against Key. Overrides either extend it
        /// or replace it.
        /// </summary>
        public virtual bool IsValidKey(string result)
        {
            return result == Key;
        }
    }

    public class LicenseKeyCreationSecurityAccess : AbstractUserProfile
    {
        public LicenseKeyCreationSecurityAccess()
        {
            Key = "LICENSE-KEY-CREATION";
            Name = "License Key Creation";
        }
        public override AccessLevel GetAccessLevel(AbstractSecurityResource resource)
        {
            // Only key creation is enabled; every other resource, including ones standard users
            // get, is hidden.
            if (resource == AbstractSecurityResource.Common.CreateLicenseKey)
                return AccessLevel.Enabled;

            return AccessLevel.Hidden;
        }
    }

    /// <summary>
    /// Full Access to Falcon Security Resources
    /// </summary>
    public class FullSecurityAccess : StandardUserSecurityAccess
    {
        public FullSecurityAccess()
        {
            Key = "FULL-ACCSESS";
            Name = "Full Access";
        }
        /// <summary>
        /// Adds Internal on top of the standard rules. Every other resource falls through to
        /// StandardUserSecurityAccess.
        /// </summary>
        public override AccessLevel GetAccessLevel(AbstractSecurityResource resource)
        {
            if (resource == AbstractSecurityResource.Common.Internal)
                return AccessLevel.Enabled;

            return base.GetAccessLevel(resource);
        }
    }

    public class StandardUserSecurityAccess30Day : TrialSecurityAccess
    {
        public StandardUserSecurityAccess30Day()
        {
            Key = "FULL-ACCESS-30-1";
            Name = "30 Day Trail - Standard User Access";

            // The expiry feeds CreateProfileKey, and the renewal fields feed IsValidKey below.
            ExpireDays = 30;
            Renewable = true;
            MaxRenewals = 10;
        }

        /// <summary>
        /// Accepts the exact Key, or Key followed by "|" and a renewal number no greater than
        /// MaxRenewals. For example, "FULL-ACCESS-30-1|3" splits into two parts and 3 ≤ 10 gives
        /// true, while "FULL-ACCESS-30-1|11" gives false.
        /// </summary>
        public override bool IsValidKey(string result)
        {
            if (base.IsValidKey(result))
                return true;

            if(result == null)
                return false;

            if (result.StartsWith(Key))
            {
                var parts = result.Split(new[] { '|' });
                if (parts.Length == 2)
                {
                    // int.Parse throws a FormatException or OverflowException on a suffix that is
                    // not an integer, so such a key raises an exception instead of returning
                    // false.
                    var number = int.Parse(parts[1]);
                    if (number <= MaxRenewals)
                        return true;
                }
            }

            return false;
        }
    }

    public class StandardUserSecurityAccess30DayNonRenewable : TrialSecurityAccess
    {
        public StandardUserSecurityAccess30DayNonRenewable()
        {
            Key = "FULL-ACCESS-30-1-NON-RENEWABLE";
            Name = "30 Day Trail - Standard User Access - Non Renewable";

            ExpireDays = 30;
            Renewable = false;
            MaxRenewals = 0;
        }

        /// <summary>
        /// Replaces the base check entirely, so only this fixed phrase validates and the profile's
        /// own Key string does not.
        /// </summary>
        public override bool IsValidKey(string result)
        {
            if (result == "30-Day-Trial")
                return true;

            return false;
        }
    }

    public class StandardUserSecurityAccess60DayNonRenewable : TrialSecurityAccess
    {
        public StandardUserSecurityAccess60DayNonRenewable()
        {
            Key = "FULL-ACCESS-60-1-NON-RENEWABLE";
            Name = "60 Day Trail - Standard User Access - Non Renewable";

            ExpireDays = 60;
            Renewable = false;
            MaxRenewals = 0;
        }

        public override bool IsValidKey(string result)
        {
            // Like the 30-day non-renewable profile, only a fixed phrase is accepted and the Key
            // is not.
            if (result == "Sixty-Day-Trial")
                return true;

            return false;
        }
    }

    public class StandardUserSecurityAccess90DayNonRenewable : TrialSecurityAccess
    {
        public StandardUserSecurityAccess90DayNonRenewable()
        {
            Key = "FULL-ACCESS-90-1-NON-RENEWABLE";
            Name = "90 Day Trail - Standard User Access - Non Renewable";

            ExpireDays = 90;
            Renewable = false;
            MaxRenewals = 0;
        }

        public override bool IsValidKey(string result)
        {
            // Same scheme again: a single fixed phrase and nothing else.
            if (result == "3-Month-Trial")
                return true;

            return false;
        }
    }

    public class StandardUserSecurityAccess6Month : TrialSecurityAccess
    {
        public StandardUserSecurityAccess6Month()
        {
            Key = "FULL-ACCESS-6-Month-1";
            Name = "6 Month Trail - Standard User Access";

            ExpireDays = 180;
            Renewable = true;
            MaxRenewals = 10;
        }

        public override bool IsValidKey(string result)
        {
            // Same "Key|n" rule as the 30-day profile with up to 10 renewals, so
            // "FULL-ACCESS-6-Month-1|10" is valid and "|11" is not.
            if (base.IsValidKey(result))
                return true;

            if (result == null)
                return false;

            if (result.StartsWith(Key))
            {
                var parts = result.Split(new[] { '|' });
                if (parts.Length == 2)
                {
                    var number = int.Parse(parts[1]);
                    if (number <= MaxRenewals)
                        return true;
                }
            }

            return false;
        }
    }

    public class StandardUserSecurityAccess1Year : TrialSecurityAccess
    {
        public StandardUserSecurityAccess1Year()
        {
            Key = "FULL-ACCESS-1-Year-1";
            Name = "1 Year Trail - Standard User Access";

            ExpireDays = 365;
            Renewable = true;
            MaxRenewals = 5;
        }

        public override bool IsValidKey(string result)
        {
            // Same "Key|n" rule, but MaxRenewals is 5, so "FULL-ACCESS-1-Year-1|5" passes and "|6"
            // fails.
            if (base.IsValidKey(result))
                return true;

            if (result == null)
                return false;

            if (result.StartsWith(Key))
            {
                var parts = result.Split(new[] { '|' });
                if (parts.Length == 2)
                {
                    var number = int.Parse(parts[1]);
                    if (number <= MaxRenewals)
                        return true;
                }
            }

            return false;
        }
    }

    public class PoolSecurityAccess : AbstractUserProfile
    {
        public PoolSecurityAccess()
        {
            Key = "POOL-USER";
            Name = "Pool User Access";
        }

        public override AccessLevel GetAccessLevel(AbstractSecurityResource resource)
        {
            // Pool is the only resource enabled; everything else is hidden.
            if (AbstractSecurityResource.Common.Pool == resource)
                return AccessLevel.Enabled;

            return AccessLevel.Hidden;
        }
    }

    public class StandardUserSecurityAccess : AbstractUserProfile
    {
        public StandardUserSecurityAccess()
        {
            Key = "STANDARD-USER";
            Name = "Standard User Access";
        }

        /// <summary>
        /// Checks run top to bottom and the first match wins. Pool is hidden here and by the final
        /// default as well, so only the trial override turns it on.
        /// </summary>
        public override AccessLevel GetAccessLevel(AbstractSecurityResource resource)
        {
            if (AbstractSecurityResource.Common.UnatainableSecurityResource == resource)
                return AccessLevel.Hidden;

            if (AbstractSecurityResource.Common.Activity == resource)
                return AccessLevel.Enabled;

            if (AbstractSecurityResource.Common.Unrestricted == resource)
                return AccessLevel.Enabled;

            if (AbstractSecurityResource.Common.Laser == resource)
                return AccessLevel.Enabled;

            if (AbstractSecurityResource.Common.ORD == resource)
                return AccessLevel.Enabled;

            if (AbstractSecurityResource.Common.Microvellum == resource)
                return AccessLevel.Enabled;

            if (AbstractSecurityResource.Common.a2020 == resource)
                return AccessLevel.Enabled;

            if (AbstractSecurityResource.Common.Pool == resource)
                return AccessLevel.Hidden;

            return AccessLevel.Hidden;
        }
    }

    /// <summary>
    /// Has no constructor of its own, so a direct instance keeps the standard key and name; the
    /// trial subclasses overwrite them. It enables ORD, a2020 and Pool before deferring to the
    /// standard rules.
    /// </summary>
    public class TrialSecurityAccess : StandardUserSecurityAccess
    {
        public override AccessLevel GetAccessLevel(AbstractSecurityResource resource)
        {
            if (AbstractSecurityResource.Common.ORD == resource
                || AbstractSecurityResource.Common.a2020 == resource
            || AbstractSecurityResource.Common.Pool == resource)
                return AccessLevel.Enabled;

            return base.GetAccessLevel(resource);
        }
    }
}
