namespace Teigha.DatabaseServices
{
  using IntPtr = System.IntPtr ;

  using Teigha.Runtime;

	/// <summary>
	///  MentalRay render settings shadow sampling multiplier values.
	/// </summary>
  [Wrapper("AcDbMentalRayRenderSettings::ShadowSamplingMultiplier")]
  public enum ShadowSamplingMultiplier
	{
		/// <summary>
		/// The values are implicit, from Zero = 0 to Two = 5. From OneEighth upward, each step
		/// doubles the multiplier: 0.125, 0.25, 0.5, 1.0, 2.0.
		/// </summary>
		SamplingMultiplierZero = 0,

	  /// <summary>  0.125  </summary>
		SamplingMultiplierOneEighth,

	  /// <summary>  0.25  </summary>
		SamplingMultiplierOneFourth,

	  /// <summary>  0.5  </summary>
		SamplingMultiplierOneHalf,

	  /// <summary>  1.0  </summary>
		SamplingMultiplierOne,

	  /// <summary>  2.0  </summary>
		SamplingMultiplierTwo
	}

	/// <summary>
	///  Viewport ShadePlot types.
	/// </summary>
  [Wrapper("OdDbViewport::ShadePlotType")]
  public enum ShadePlotType
	{
	  /// <summary>
	  /// The values are implicit, 0 to 5. They are the same numbers as in
	  /// PlotSettingsShadePlotType.
	  /// </summary>
	  AsDisplayed,

	  Wireframe,

	  Hidden,

	  Rendered,

	  VisualStyle,

	  RenderPreset,
	}

	/// <summary>
	///  Orthogonal plot type.
	/// </summary>
  public enum OrthographicView
	{
	  /// <summary>  Not an orthogonal view  </summary>
	  NonOrthoView,

	  /// <summary>  Top parallel view  </summary>
	  TopView,

	  /// <summary>  Bottom parallel view  </summary>
	  BottomView,

	  /// <summary>  Front parallel view  </summary>
	  FrontView,

	  /// <summary>  Back parallel view  </summary>
	  BackView,

	  /// <summary>  Left parallel view  </summary>
	  LeftView,

	  /// <summary>  Right parallel view  </summary>
	  RightView
	}

	/// <summary>
	///  Results for standard scale values (including real scales)
	/// </summary>
	public enum StdScaleType
	{
		/// <summary>
		/// The values run from 0 to 33, but 19 is not assigned. The numbering differs from
		/// StandardScaleType: 1:1 is 2 there and 16 here. Convert between the two types by name,
		/// not by casting.
		/// </summary>
		ScaleToFit = 0,

		StdScale1To128InchIs1ft = 1,

		StdScale1To64InchIs1ft = 2,

		StdScale1To32InchIs1ft = 3,

		StdScale1To16InchIs1ft = 4,

		StdScale3To32InchIs1ft = 5,

		StdScale1To8InchIs1ft = 6,

		StdScale3To16InchIs1ft = 7,

		StdScale1To4InchIs1ft = 8,

		StdScale3To8InchIs1ft = 9,

		StdScale1To2InchIs1ft = 10,

		StdScale3To4InchIs1ft = 11,

		StdScale1InchIs1ft = 12,

		StdScale3InchIs1ft = 13,

		StdScale6InchIs1ft = 14,

		StdScale1ftIs1ft = 15,

		/// <summary>  1 to 1  </summary>
		StdScale1To1 = 16,

		/// <summary>  1 to 2  </summary>
		StdScale1To2 = 17,

		/// <summary>  1 to 4  </summary>
		StdScale1To4 = 18,

		/// <summary>  1 to 8  </summary>
		StdScale1To8 = 20,

		/// <summary>  1 to 10  </summary>
		StdScale1To10 = 21,

		/// <summary>  1 to 16  </summary>
		StdScale1To16 = 22,

		/// <summary>  1 to 20  </summary>
		StdScale1To20 = 23,

		/// <summary>  1 to 30  </summary>
		StdScale1To30 = 24,

		/// <summary>  1 to 40  </summary>
		StdScale1To40 = 25,

		/// <summary>  1 to 50  </summary>
		StdScale1To50 = 26,

		/// <summary>  1 to 100  </summary>
		StdScale1To100 = 27,

		/// <summary>  2 to 1  </summary>
		StdScale2To1 = 28,

		/// <summary>  4 to 1  </summary>
		StdScale4To1 = 29,

		/// <summary>  8 to 1  </summary>
		StdScale8To1 = 30,

		/// <summary>  10 to 1  </summary>
		StdScale10To1 = 31,

		/// <summary>  100 to 1  </summary>
		StdScale100To1 = 32,

		/// <summary>  1000 to 1  </summary>
		StdScale1000To1 = 33
}
}
