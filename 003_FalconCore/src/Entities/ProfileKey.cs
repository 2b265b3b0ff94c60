/*
 * Base license key: IsActive decrypts the entered key with the machine code and compares the
 * result with the stored key, suffixed with the renewal count once renewed; AdjustForDate and
 * Renew are virtual no-ops that ExpiringProfileKey overrides.
 */
using System;
using Falcon.Core.Interfaces;

namespace Falcon.Core.Entities
{
    public class ProfileKey
    {
        public string Key { get; set; }

        public string EnteredKey { get; set; }

        public int RenewedCount { get; set; }


        public int? DaysRemaining { get; set; }

        public virtual void AdjustForDate(DateTime current)
        {
            
        }

        public virtual bool IsActive(DateTime current, ILicenseKeyUtility utility, IGetMachineCode machineCode)
        {
            try
            {
                // A null EnteredKey skips the check and counts as active; any exception from
                // decryption or the machine code counts as inactive.
                if (EnteredKey != null)
                {
                    if (utility.Decrypt(EnteredKey, machineCode.GetMachineCode()) != GetKey())
                    {
                        return false;
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;

        }

        private string GetKey()
        {
            // For example, Key "ABC" renewed twice is compared as "ABC|2".
            if (RenewedCount > 0)
                return Key + "|" + RenewedCount;
            return Key;
        }


        public virtual void Renew(string key, AbstractUserProfile current)
        {
            
        }
    }
}
