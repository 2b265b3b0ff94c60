namespace Teigha.DatabaseServices
{
	/// <summary>
	/// Values fall into numbered bands.
	/// </summary>
	public enum TableStyleOverride
	{
		/// <summary>
		/// Row and table settings use 1 to 26.
		/// </summary>
		TitleSuppressed = (int)1,
		HeaderSuppressed = (int)2,
		FlowDirection = (int)3,
		HorizontalCellMargin = (int)4,
		VerticalCellMargin = (int)5,
		TitleRowColor = (int)6,
		HeaderRowColor = (int)7,
		DataRowColor = (int)8,
		TitleRowFillNone = (int)9,
		HeaderRowFillNone = (int)10,
		DataRowFillNone = (int)11,
		TitleRowFillColor = (int)12,
		HeaderRowFillColor = (int)13,
		DataRowFillColor = (int)14,
		TitleRowAlignment = (int)15,
		HeaderRowAlignment = (int)16,
		DataRowAlignment = (int)17,
		TitleRowTextStyle = (int)18,
		HeaderRowTextStyle = (int)19,
		DataRowTextStyle = (int)20,
		TitleRowTextHeight = (int)21,
		HeaderRowTextHeight = (int)22,
		DataRowTextHeight = (int)23,
		TitleRowDataType = (int)24,
		HeaderRowDataType = (int)25,
		DataRowDataType = (int)26,
		/// <summary>
		/// Grid colors use 40 to 57, in groups of six per row type: Title, then Header, then Data.
		/// </summary>
		TitleHorizontalTopColor = (int)40,
		TitleHorizontalInsideColor = (int)41,
		TitleHorizontalBottomColor = (int)42,
		TitleVerticalLeftColor = (int)43,
		TitleVerticalInsideColor = (int)44,
		TitleVerticalRightColor = (int)45,
		HeaderHorizontalTopColor = (int)46,
		HeaderHorizontalInsideColor = (int)47,
		HeaderHorizontalBottomColor = (int)48,
		HeaderVerticalLeftColor = (int)49,
		HeaderVerticalInsideColor = (int)50,
		HeaderVerticalRightColor = (int)51,
		DataHorizontalTopColor = (int)52,
		DataHorizontalInsideColor = (int)53,
		DataHorizontalBottomColor = (int)54,
		DataVerticalLeftColor = (int)55,
		DataVerticalInsideColor = (int)56,
		DataVerticalRightColor = (int)57,
		/// <summary>
		/// Line weights use 70 to 87 in the same order as the grid colors, so each one is its color
		/// value plus 30.
		/// </summary>
		TitleHorizontalTopLineWeight = (int)70,
		TitleHorizontalInsideLineWeight = (int)71,
		TitleHorizontalBottomLineWeight = (int)72,
		TitleVerticalLeftLineWeight = (int)73,
		TitleVerticalInsideLineWeight = (int)74,
		TitleVerticalRightLineWeight = (int)75,
		HeaderHorizontalTopLineWeight = (int)76,
		HeaderHorizontalInsideLineWeight = (int)77,
		HeaderHorizontalBottomLineWeight = (int)78,
		HeaderVerticalLeftLineWeight = (int)79,
		HeaderVerticalInsideLineWeight = (int)80,
		HeaderVerticalRightLineWeight = (int)81,
		DataHorizontalTopLineWeight = (int)82,
		DataHorizontalInsideLineWeight = (int)83,
		DataHorizontalBottomLineWeight = (int)84,
		DataVerticalLeftLineWeight = (int)85,
		DataVerticalInsideLineWeight = (int)86,
		DataVerticalRightLineWeight = (int)87,
		/// <summary>
		/// Visibility uses 100 to 117, so each one is its color value plus 60.
		/// </summary>
		TitleHorizontalTopVisibility = (int)100,
		TitleHorizontalInsideVisibility = (int)101,
		TitleHorizontalBottomVisibility = (int)102,
		TitleVerticalLeftVisibility = (int)103,
		TitleVerticalInsideVisibility = (int)104,
		TitleVerticalRightVisibility = (int)105,
		HeaderHorizontalTopVisibility = (int)106,
		HeaderHorizontalInsideVisibility = (int)107,
		HeaderHorizontalBottomVisibility = (int)108,
		HeaderVerticalLeftVisibility = (int)109,
		HeaderVerticalInsideVisibility = (int)110,
		HeaderVerticalRightVisibility = (int)111,
		DataHorizontalTopVisibility = (int)112,
		DataHorizontalInsideVisibility = (int)113,
		DataHorizontalBottomVisibility = (int)114,
		DataVerticalLeftVisibility = (int)115,
		DataVerticalInsideVisibility = (int)116,
		DataVerticalRightVisibility = (int)117,
		/// <summary>
		/// Cell-level overrides use 131 to 148.
		/// </summary>
		CellBackgroundFillNone = (int)131,
		CellBackgroundColor = (int)132,
		CellContentColor = (int)133,
		CellTextStyle = (int)134,
		CellTextHeight = (int)135,
		CellTopGridColor = (int)136,
		CellRightGridColor = (int)137,
		CellBottomGridColor = (int)138,
		CellLeftGridColor = (int)139,
		CellTopGridLineWeight = (int)140,
		CellRightGridLineWeight = (int)141,
		CellBottomGridLineWeight = (int)142,
		CellLeftGridLineWeight = (int)143,
		CellTopVisibility = (int)144,
		CellRightVisibility = (int)145,
		CellBottomVisibility = (int)146,
		CellLeftVisibility = (int)147,
		CellDataType = (int)148,
		/// <summary>
		/// CellAlignment is 130 even though it is listed last, so it sits just before
		/// CellBackgroundFillNone; 127 to 129 are unused.
		/// </summary>
		CellAlignment = (int)130,
	};
}
