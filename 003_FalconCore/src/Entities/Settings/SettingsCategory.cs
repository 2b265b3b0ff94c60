/*
 * Defines the named, weighted groups that settings items and job details items are sorted under.
 * Common holds the shared predefined instances.
 */
namespace Falcon.Core.Entities.Settings
{
	public class SettingsCategory
	{
		public string Name { get; set; }
		public int Weight { get; set; }

		public SettingsCategory(string name, int weight)
		{
			Name = name;
			Weight = weight;
		}

		/// <summary>
		/// These are public static fields on shared instances, so any change to their Name or
		/// Weight is seen by every user of the category. The weights rise in declaration order, and
		/// Advanced is set far above the rest.
		/// </summary>
		public class Common
		{
			public static SettingsCategory General = new SettingsCategory("General", 100);
			public static SettingsCategory Drawing = new SettingsCategory("Drawing", 200);
			public static SettingsCategory Export = new SettingsCategory("Export", 250);
			public static SettingsCategory EMail = new SettingsCategory("EMail", 300);
			public static SettingsCategory Units = new SettingsCategory("Units", 400);
			public static SettingsCategory Device = new SettingsCategory("Device", 500);
			public static SettingsCategory Measurement = new SettingsCategory("Measurement", 600);
			public static SettingsCategory Integrations = new SettingsCategory("Integrations", 700);
			public static SettingsCategory Advanced = new SettingsCategory("Advanced", 999999);
		}
	}

	public class JobDetailsCategory
	{
		public string Name { get; set; }
		public int Weight { get; set; }

		public JobDetailsCategory(string name, int weight)
		{
			Name = name;
			Weight = weight;
		}

		/// <summary>
		/// Job details groups use the same pattern. Job is 100, Dates is 110 and Agreement is 120.
		/// </summary>
		public class Common
		{
			public static JobDetailsCategory Job = new JobDetailsCategory("Job", 100);
			public static JobDetailsCategory Dates = new JobDetailsCategory("Dates", 110);
			public static JobDetailsCategory Agreement = new JobDetailsCategory("Agreement", 120);
		}
	}
}
