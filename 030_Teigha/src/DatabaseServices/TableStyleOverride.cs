/*
 * Names every table-style property that can be overridden, as integer codes grouped into numbered
 * bands. Row-level settings run from 1 to 26, grid colors start at 40, grid lineweights at 70,
 * grid visibility at 100, and per-cell settings span 130 to 148. No member has the value 0, so
 * default(TableStyleOverride) matches no name.
 */
namespace Teigha.DatabaseServices
{
	public enum TableStyleOverride
	{
		/// <summary>
		/// From here to 26, the three members of each property run in the order title, header,
		/// data, e.g. TitleRowColor 6, HeaderRowColor 7, DataRowColor 8.
		/// </summary>
		TitleSuppressed = 1,
		HeaderSuppressed = 2,
		FlowDirection = 3,
		HorizontalCellMargin = 4,
		VerticalCellMargin = 5,
		TitleRowColor = 6,
		HeaderRowColor = 7,
		DataRowColor = 8,
		TitleRowFillNone = 9,
		HeaderRowFillNone = 10,
		DataRowFillNone = 11,
		TitleRowFillColor = 12,
		HeaderRowFillColor = 13,
		DataRowFillColor = 14,
		TitleRowAlignment = 15,
		HeaderRowAlignment = 16,
		DataRowAlignment = 17,
		TitleRowTextStyle = 18,
		HeaderRowTextStyle = 19,
		DataRowTextStyle = 20,
		TitleRowTextHeight = 21,
		HeaderRowTextHeight = 22,
		DataRowTextHeight = 23,
		TitleRowDataType = 24,
		HeaderRowDataType = 25,
		DataRowDataType = 26,
		/// <summary>
		/// Each grid band holds six edges per row type in the order horizontal top, inside, bottom,
		/// then vertical left, inside, right; title starts the band, header follows at +6 and data
		/// at +12, e.g. HeaderVerticalLeftColor is 40 + 6 + 3 = 49.
		/// </summary>
		TitleHorizontalTopColor = 40,
		TitleHorizontalInsideColor = 41,
		TitleHorizontalBottomColor = 42,
		TitleVerticalLeftColor = 43,
		TitleVerticalInsideColor = 44,
		TitleVerticalRightColor = 45,
		HeaderHorizontalTopColor = 46,
		HeaderHorizontalInsideColor = 47,
		HeaderHorizontalBottomColor = 48,
		HeaderVerticalLeftColor = 49,
		HeaderVerticalInsideColor = 50,
		HeaderVerticalRightColor = 51,
		DataHorizontalTopColor = 52,
		DataHorizontalInsideColor = 53,
		DataHorizontalBottomColor = 54,
		DataVerticalLeftColor = 55,
		DataVerticalInsideColor = 56,
		DataVerticalRightColor = 57,
		/// <summary>
		/// Each lineweight code sits exactly 30 above its matching color code and each visibility
		/// code 60 above it, e.g. DataVerticalRightColor 57, DataVerticalRightLineWeight 87,
		/// DataVerticalRightVisibility 117.
		/// </summary>
		TitleHorizontalTopLineWeight = 70,
		TitleHorizontalInsideLineWeight = 71,
		TitleHorizontalBottomLineWeight = 72,
		TitleVerticalLeftLineWeight = 73,
		TitleVerticalInsideLineWeight = 74,
		TitleVerticalRightLineWeight = 75,
		HeaderHorizontalTopLineWeight = 76,
		HeaderHorizontalInsideLineWeight = 77,
		HeaderHorizontalBottomLineWeight = 78,
		HeaderVerticalLeftLineWeight = 79,
		HeaderVerticalInsideLineWeight = 80,
		HeaderVerticalRightLineWeight = 81,
		DataHorizontalTopLineWeight = 82,
		DataHorizontalInsideLineWeight = 83,
		DataHorizontalBottomLineWeight = 84,
		DataVerticalLeftLineWeight = 85,
		DataVerticalInsideLineWeight = 86,
		DataVerticalRightLineWeight = 87,
		TitleHorizontalTopVisibility = 100,
		TitleHorizontalInsideVisibility = 101,
		TitleHorizontalBottomVisibility = 102,
		TitleVerticalLeftVisibility = 103,
		TitleVerticalInsideVisibility = 104,
		TitleVerticalRightVisibility = 105,
		HeaderHorizontalTopVisibility = 106,
		HeaderHorizontalInsideVisibility = 107,
		HeaderHorizontalBottomVisibility = 108,
		HeaderVerticalLeftVisibility = 109,
		HeaderVerticalInsideVisibility = 110,
		HeaderVerticalRightVisibility = 111,
		DataHorizontalTopVisibility = 112,
		DataHorizontalInsideVisibility = 113,
		DataHorizontalBottomVisibility = 114,
		DataVerticalLeftVisibility = 115,
		DataVerticalInsideVisibility = 116,
		DataVerticalRightVisibility = 117,
		CellBackgroundFillNone = 131,
		CellBackgroundColor = 132,
		CellContentColor = 133,
		CellTextStyle = 134,
		CellTextHeight = 135,
		CellTopGridColor = 136,
		CellRightGridColor = 137,
		CellBottomGridColor = 138,
		CellLeftGridColor = 139,
		CellTopGridLineWeight = 140,
		CellRightGridLineWeight = 141,
		CellBottomGridLineWeight = 142,
		CellLeftGridLineWeight = 143,
		CellTopVisibility = 144,
		CellRightVisibility = 145,
		CellBottomVisibility = 146,
		CellLeftVisibility = 147,
		CellDataType = 148,
		/// <summary>
		/// Declared last but holds 130, the lowest code of the per-cell band.
		/// </summary>
		CellAlignment = 130,
	};
}
