/*
 * Five xref notification states numbered 0 to 4, with None as 0.
 */
namespace Teigha.DatabaseServices
{
	public enum XrefNotificationStatus
	{
		None,
		ResolvedMatch,
		ResolvedElsewhere,
		ResolvedWithUpdate,
		ResolvedUpdateAvailable
	}
}
