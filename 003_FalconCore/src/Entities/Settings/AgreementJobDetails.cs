/*
 * Supplies the agreement category's job details, a ten-line agreement text and a signature stored
 * as bytes, each bound to this instance through a pair of selector lambdas.
 */
using System.Collections.Generic;
using Falcon.Core.Attributes;

namespace Falcon.Core.Entities.Settings
{
    public class AgreementJobDetails : IContainJobDetails
    {
        public JobDetailsCategory Category
        {
            get { return JobDetailsCategory.Common.Agreement; }
        }

        public List<IJobDetailsItem> GetSettings()
        {
            var details = new List<IJobDetailsItem>();

            // The leading numbers passed are 10 and 30, leaving 20 unused between the two items.
            var settings1 = new JobDetailsItem<AgreementJobDetails>(10, this, datails => datails.Agreement, settings => settings.Agreement);
            details.Add(settings1);

            var settings3 = new JobDetailsItem<AgreementJobDetails>(30, this, datails => datails.Signature, settings => settings.Signature);
            details.Add(settings3);            

            return details;
        }

        [BoundText(MultiLine = true, Lines = 10)]
        public string Agreement { get; set; }

        [Signature]
        public byte[] Signature { get; set; }
    }
}
