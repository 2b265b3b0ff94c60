/*
 * Extends a license key with a validity window: it is active only when the base key check passes
 * and the current time lies strictly between the start and end dates. Renewal swaps in a new key,
 * archives the old one and pushes the end date out.
 */
using System;
using System.Collections.Generic;
using Falcon.Core.Interfaces;

namespace Falcon.Core.Entities
{
    public class ExpiringProfileKey : ProfileKey
    {
        public List<string> PreviousKeys { get; set; }

        public DateTime ActualStartDate { get; set; }


        public DateTime ValidFromDate { get; set; }

        public DateTime ValidToDate { get; set; }

        public ExpiringProfileKey()
        {
            PreviousKeys = new List<string>();
        }

        /// <summary>
        /// Only moves the start date forward to the given time, never back.
        /// </summary>
        public override void AdjustForDate(DateTime current)
        {
            if (current > ValidFromDate)
            {
                ValidFromDate = current;
            }
        }

        public override bool IsActive(DateTime current, ILicenseKeyUtility utility, IGetMachineCode machineCode)
        {
            bool baseKeyIsValid = base.IsActive(current, utility, machineCode);
            if (baseKeyIsValid == false)
            {
                return false;
            }

            // Rounded whole days to expiry, negative once past it; set only when the base check
            // passes.
            DaysRemaining = (int) Math.Round((ValidToDate - current).TotalDays);
            return ValidFromDate < current && ValidToDate > current;
        }

        public override void Renew(string key, AbstractUserProfile profile)
        {
            // A null ExpireDays adds nothing; the incremented RenewedCount changes the value the
            // base check expects to "key|count".
            ValidToDate = ValidToDate.AddDays(profile.ExpireDays.GetValueOrDefault(0));
            PreviousKeys.Add(Key);
            Key = key;
            RenewedCount++;
        }
    }
}
