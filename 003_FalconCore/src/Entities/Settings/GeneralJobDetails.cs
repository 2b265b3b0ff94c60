/*
 * Collects the contact and address fields of the current job for the Job details category. Each
 * JobDetailsItem maps a property of the job's details object to the property of the same name on
 * this instance. These items use the default target, GetJobData().JobDetails, so no
 * GetSettingsObject override is needed here. Weights run from 100 to 160.
 */
using Falcon.Core.Attributes;
using Falcon.Core.Interfaces;
using System.Collections.Generic;

namespace Falcon.Core.Entities.Settings
{
	public class GeneralJobDetails : IContainJobDetails
	{
		public JobDetailsCategory Category { get { return JobDetailsCategory.Common.Job; } }

		public List<IJobDetailsItem> GetSettings()
		{
			var list = new List<IJobDetailsItem>();
			var companyName = new JobDetailsItem<GeneralJobDetails>(100, this, details => details.CompanyName, settings => settings.CompanyName);
			list.Add(companyName);

			// Contact name is bound to ContactName on both sides, even though the variable is
			// named _Name.
			var _Name = new JobDetailsItem<GeneralJobDetails>(110, this, details => details.ContactName, settings => settings.ContactName);
			list.Add(_Name);

			var _PhoneNumber = new JobDetailsItem<GeneralJobDetails>(120, this, details => details.PhoneNumber, settings => settings.PhoneNumber);
			list.Add(_PhoneNumber);

			// Weight 120 is shared with the phone number item, so weight alone does not fix the
			// order of these two fields.
			var _addressLine1 = new JobDetailsItem<GeneralJobDetails>(120, this, details => details.AddressLine1, settings => settings.AddressLine1);
			list.Add(_addressLine1);
			var _addressLine2 = new JobDetailsItem<GeneralJobDetails>(130, this, details => details.AddressLine2, settings => settings.AddressLine2);
			list.Add(_addressLine2);
			var _city = new JobDetailsItem<GeneralJobDetails>(140, this, details => details.City, settings => settings.City);
			list.Add(_city);
			var _state = new JobDetailsItem<GeneralJobDetails>(150, this, details => details.State, settings => settings.State);
			list.Add(_state);
			var _postalCode = new JobDetailsItem<GeneralJobDetails>(160, this, details => details.PostalCode, settings => settings.PostalCode);
			list.Add(_postalCode);

			return list;
		}


		[Value(Label = "Company Name:")]
		public string CompanyName { get; set; }

		[Value(Label = "Contact Name:")]
		public string ContactName { get; set; }

		[Value(Label = "Phone Number:")]
		public string PhoneNumber { get; set; }

		[Value(Label = "Address Line 1:")]
		public string AddressLine1 { get; set; }

		[Value(Label = "Address Line 2:")]
		public string AddressLine2 { get; set; }

		[Value(Label = "City:")]
		public string City { get; set; }

		[Value(Label = "State:")]
		public string State { get; set; }

		[Value(Label = "Postal Code:")]
		public string PostalCode { get; set; }
	}
}
