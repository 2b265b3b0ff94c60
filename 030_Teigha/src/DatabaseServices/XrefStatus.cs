/*
 * Six xref states numbered 0 to 5; NotAnXref is 0 and the default.
 */
using Teigha.Runtime;

namespace Teigha.DatabaseServices
{
	public enum XrefStatus
	{
		NotAnXref,
		Resolved,
		Unloaded,
		Unreferenced,
		FileNotFound,
		Unresolved
	}
}
