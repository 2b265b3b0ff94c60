/*
 * Option bits from 0x20000 to 0x2000000 that combine with OR; AllowSourceUpdate 0x100000 sits
 * below ForceFullSourceUpdate 0x200000 even though it is declared after it.
 */
namespace Teigha.DatabaseServices
{
	public enum UpdateOption
	{
		None = 0x00000000,
		SkipFormat = 0x00020000,
		UpdateRowHeight = 0x00040000,
		UpdateColumnWidth = 0x00080000,
		ForceFullSourceUpdate = 0x00200000,
		AllowSourceUpdate = 0x00100000,
		OverwriteContentModifiedAfterUpdate = 0x00400000,
		OverwriteFormatModifiedAfterUpdate = 0x00800000,
		ForPreview = 0x01000000,
		IncludeXrefs = 0x02000000
	}
}
