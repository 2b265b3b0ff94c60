/*
 * Visible is 0 and so the default; Invisible is 1.
 */
namespace Teigha.DatabaseServices
{
	public enum Visibility
	{
		Visible,
		Invisible
	}
}
