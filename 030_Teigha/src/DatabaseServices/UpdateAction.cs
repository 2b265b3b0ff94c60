/*
 * Three update actions numbered 0 to 2, with None as 0.
 */
namespace Teigha.DatabaseServices
{
	public enum UpdateAction
	{
		None,
		Ignore,
		UpdateRequired
	}
}
