/*
 * Table identifiers as bytes; NITOther and SDTActual follow NITActual implicitly as 65 and 66.
 */
namespace VisioForge.MediaFramework.BDA
{
    public enum TableType : byte
	{
		CAT = 1,
		PAT = 0,
		TSD = 3,
		PMT = 2,
		NITActual = 64,
		NITOther,
		SDTActual,
		EITNowNextActual = 78,
		SDTOther = 70
	}
}
