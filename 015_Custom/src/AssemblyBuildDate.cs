using System;
using System.Globalization;
using System.IO;
using System.Reflection;

/// <summary>
/// Build date (UTC, date part) of the licensing assembly. Read from the "BuildDate" assembly
/// metadata that the project file stamps at build time; the assembly file's last write time
/// stands in when the metadata is missing.
/// </summary>
internal static class AssemblyBuildDate
{
	internal static DateTime Get()
	{
		var assembly = typeof(AssemblyBuildDate).Assembly;
		foreach (var attribute in assembly.GetCustomAttributes<AssemblyMetadataAttribute>())
		{
			if (attribute.Key == "BuildDate" &&
				DateTime.TryParse(attribute.Value, CultureInfo.InvariantCulture,
					DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out var stamped))
			{
				return stamped.Date;
			}
		}

		var location = assembly.Location;
		if (!string.IsNullOrEmpty(location) && File.Exists(location))
		{
			return File.GetLastWriteTimeUtc(location).Date;
		}

		return DateTime.UtcNow.Date;
	}
}
