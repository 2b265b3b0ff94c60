/*
 * SourceToData is 1 and DataToSource 2; the value 0 has no name but is the default.
 */
namespace Teigha.DatabaseServices
{
	public enum UpdateDirection
	{
		SourceToData = 1,
		DataToSource
	}
}
