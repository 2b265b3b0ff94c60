/*
 * Supplies the dates category's job details, the template date and the install date, each bound to
 * this instance through a pair of selector lambdas.
 */
using System;
using System.Collections.Generic;
using Falcon.Core.Attributes;

namespace Falcon.Core.Entities.Settings
{
    public class DatesJobDetails : IContainJobDetails
    {
        public JobDetailsCategory Category
        {
            get { return JobDetailsCategory.Common.Dates; }
        }

        public List<IJobDetailsItem> GetSettings()
        {
            var details = new List<IJobDetailsItem>();
           
            // The numbers 10 and 20 are passed first to each item, as in the other job detail
            // lists.
            var settings1 = new JobDetailsItem<DatesJobDetails>(10, this, datails => datails.TemplateDate, settings => settings.TemplateDate);
            details.Add(settings1);

            var settings2 = new JobDetailsItem<DatesJobDetails>(20, this, datails => datails.InstallDate, settings => settings.InstallDate);
            details.Add(settings2);

            return details;
        }
        
        /// <summary>
        /// Both dates are nullable, so a job can leave either one unset.
        /// </summary>
        [Date(Label = "Template Date:")]
        public DateTime? TemplateDate { get; set; }

        [Date(Label = "Install Date:")]
        public DateTime? InstallDate { get; set; }
    }
}
