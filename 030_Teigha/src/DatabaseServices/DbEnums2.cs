namespace Teigha.DatabaseServices
{
  using IntPtr = System.IntPtr ;

  using Teigha.Runtime;

  /// <summary>
  /// These delegates fix the signatures of the events that use them. Changing a parameter type
  /// breaks every handler compiled against them.
  /// </summary>
  public delegate void LayerStateRenameEventHandler(object sender, LayerStateRenameEventArgs e);
  public delegate void LayoutCopiedEventHandler(object sender, LayoutCopiedEventArgs e);
  public delegate void LayoutEventHandler(object sender, LayoutEventArgs e);
  public delegate void LayoutRenamedEventHandler(object sender, LayoutRenamedEventArgs e);
  /// <summary>
  /// Unlike the handlers around it, this callback returns a value. The caller reads it as a
  /// MTextFragmentCallbackStatus.
  /// </summary>
  public delegate MTextFragmentCallbackStatus MTextFragmentCallback(MTextFragment fragment, object userdata);
  public delegate void ObjectClosedEventHandler(object sender, ObjectClosedEventArgs e);
  public delegate void ObjectErasedEventHandler(object sender, ObjectErasedEventArgs e);
  public delegate void ObjectEventHandler(object sender, ObjectEventArgs e);
  public delegate void PlotStyleTableChangedEventHandler(object sender, PlotStyleTableChangedEventArgs e);
  public delegate void ProxyResurrectionCompletedEventHandler(object sender, ProxyResurrectionCompletedEventArgs e);
  public delegate void SystemVariableChangedEventHandler(object sender, SystemVariableChangedEventArgs e);
  public delegate void SystemVariableChangingEventHandler(object sender, SystemVariableChangingEventArgs e);

	/// <summary>
	///  Maintenance Release Version values for DWG and DXF files.
	/// </summary>
  public enum MaintenanceReleaseVersion
  {
		/// <summary>
		/// Release0 is pinned to 0, so Release1 through Release49 take the implicit values 1 to 49.
		/// Inserting a member in the middle shifts every later value.
		/// </summary>
		Release0 = 0, 
		Release1, Release2, Release3, Release4, Release5, Release6, Release7, Release8, Release9, Release10, Release11, Release12, Release13, Release14, Release15, Release16 ,Release17, Release18, Release19, Release20, Release21, Release22, Release23, Release24, Release25, Release26, Release27, Release28, Release29, Release30, Release31, Release32, Release33, Release34, Release35, Release36, Release37, Release38, Release39, Release40, Release41, Release42, Release43, Release44, Release45, Release46, Release47, Release48, Release49,
			/// <summary>
			/// ReleaseCurrent works out to 50, one past Release49. A new Release50 would get the
			/// same value 50 unless ReleaseCurrent is moved too. ReleaseKnown (126) and ReleaseMax
			/// (127) are fixed and do not follow the list.
			/// </summary>
			ReleaseCurrent = 49 + 1, ReleaseKnown = 126,
			ReleaseMax = 127
	}

	/// <summary>
	///  Layer state mask flags.
	/// </summary>
  [System.Flags()]
  [Wrapper("OdDbLayerState::Mask")]
  public enum LayerStateMasks
  {
		/// <summary>
		/// Each member is one bit, so members combine with |. None (0) means no property is
		/// selected. LastRestored is 65536 (0x10000), which leaves the bits from 1024 to 32768
		/// unassigned.
		/// </summary>
		None = 0,
		On = 1,
		Frozen = 2,
		Locked = 4,
		Plot = 8,
		NewViewport = 16,
		Color = 32,
		LineType = 64,
		LineWeight = 128,
		PlotStyle = 256,
		CurrentViewport = 512,
		LastRestored = 65536
  }

	/// <summary>
	///  PlotSettings ShadePlot type values.
	/// </summary>
  [Wrapper("OdDbPlotSettings::ShadePlotType")]  
  public enum PlotSettingsShadePlotType
  {
		/// <summary>
		/// The values are explicit. They are meant to line up with the wrapped native enumeration,
		/// so keep the numbers as they are.
		/// </summary>
		AsDisplayed = 0,
		Wireframe = 1,
		Hidden = 2,
		Rendered = 3,
		VisualStyle = 4,
		RenderPreset = 5
  }

	/// <summary>
	///  PlotSettings scale types.
	/// </summary>
  [Wrapper("OdDbPlotSettings::StdScaleType")]  
  public enum StandardScaleType
  {
		/// <summary>
		/// The values run from 0 to 34, but 31 is not assigned. Casting 31 to this type gives an
		/// unnamed value.
		/// </summary>
		ScaleToFit = 0,
		CustomScale = 1,
		Scale1To1 = 2,
		Scale1To2 = 3,
		Scale1To4 = 4,
		Scale1To5 = 5,
		Scale1To8 = 6,
		Scale1To10 = 7,
		Scale1To16 = 8,
		Scale1To20 = 9,
		Scale1To30 = 10,
		Scale1To40 = 11,
		Scale1To50 = 12,
		Scale1To100 = 13,
		Scale2To1 = 14,
		Scale4To1 = 15,
		Scale8To1 = 16,
		Scale10To1 = 17,
		Scale100To1 = 18,
		Scale1To128inAnd1ft = 19,
		Scale1To64inchAnd1ft = 20,
		Scale1To32inchAnd1ft = 21,
		Scale1To16inchAnd1ft = 22,
		Scale3To32inchAnd1ft = 23,
		Scale1To8inchAnd1ft = 24,
		Scale3To16inchAnd1ft = 25,
		Scale1To4inchAnd1ft = 26,
		Scale3To8inchAnd1ft = 27,
		Scale1To2inchAnd1ft = 28,
		Scale3To4inchAnd1ft = 29,
		Scale1inAnd1ft = 30,
		Scale3inAnd1ft = 32,
		Scale6inAnd1ft = 33,
		Scale1ftAnd1ft = 34
  }

	/// <summary>
	///  Unit types for lights.
	/// </summary>
  public enum LightingUnits
  {
	  /// <summary>
	  ///  Unitless lighting values.
	  /// </summary>
	  LightingUnitsGeneric,

	  /// <summary>
	  ///  US lighting values.
	  /// </summary>
	  LightingUnitsAmerican,

	  /// <summary>
	  ///  International lighting values.
	  /// </summary>
	  LightingUnitsInternational
  }

	/// <summary>
	///  Line spacing styles.
	/// </summary>
  public enum LineSpacingStyle
  {
		/// <summary>
		/// There is no zero member. default(LineSpacingStyle) is 0, which matches neither name.
		/// </summary>
		AtLeast = 1,
		Exactly = 2
  }

	/// <summary>
	///  Loft normal options.
	/// </summary>
  public enum LoftOptionsNormalOption
  {
		NoNormal = 0,
		FirstNormal = 1,
		LastNormal = 2,
		EndsNormal = 3,
		AllNormal = 4,
		UseDraftAngles = 5
  }

	/// <summary>
	///  Return values of the MText fragment callback.
	/// </summary>
  public enum MTextFragmentCallbackStatus
  {
		/// <summary>
		/// Terminate is 0, so an uninitialised status (the default value) means stop.
		/// </summary>
		Terminate = 0,
		Continue = 1
  }

	/// <summary>
	///  Measurement system values.
	/// </summary>
  [Wrapper("OdDb::MeasurementValue")]
  public enum MeasurementValue
  {
		English = 0,
		Metric = 1
  }

	/// <summary>
	///  Text parse options.
	/// </summary>
  public enum ParseOption
  {
		ParseOptionNone = 0,
		SetDefaultFormat = 1,
		PreserveMtextFormat = 2
  }

  public enum Planarity
  {
		NonPlanar = 0,
		Planar = 1,
		Linear = 2
  }
  
  [Wrapper("OdDb::Poly2dType")]
  public enum Poly2dType
  {
		SimplePoly = 0,
		FitCurvePoly = 1,
		QuadSplinePoly = 2,
		CubicSplinePoly = 3
  }
  
  [Wrapper("OdDb::Poly3dType")]
  public enum Poly3dType
  {
		SimplePoly = 0,
		QuadSplinePoly = 1,
		CubicSplinePoly = 2
  }
  
  [Wrapper("OdDb::PolyMeshType")]
  public enum PolyMeshType
  {
		/// <summary>
		/// The values are not contiguous (0, 5, 6, 8). Keep them explicit, because implicit
		/// numbering would renumber the last three.
		/// </summary>
		SimpleMesh = 0,
		QuadSurfaceMesh = 5,
		CubicSurfaceMesh = 6,
		BezierSurfaceMesh = 8
  }

	/// <summary>
	///  Rotated dimension types.
	/// </summary>
  public enum RotatedDimType
  {
		Unknown = 0,
		Parallel = 1,
		Perpendicular = 2
  }

	/// <summary>
	///  Rotation angle values.
	/// </summary>
  public enum RotationAngle
  {
		/// <summary>
		/// For members other than DegreesUnknown, the value n stands for n × 90 degrees. For
		/// example, Degrees270 is 3, and 3 × 90 = 270. DegreesUnknown (-1) sits below this range.
		/// </summary>
		DegreesUnknown = -1,
		Degrees000 = 0,
		Degrees090 = 1,
		Degrees180 = 2,
		Degrees270 = 3
  }

	/// <summary>
	///  Scale estimation methods.
	/// </summary>
  public enum ScaleEstimationMethod
  {
		/// <summary>
		/// Numbering starts at 1, so the default value 0 is unnamed.
		/// </summary>
		ScaleEstMethodUnity = 1,
		ScaleEstMethodUserDefined = 2,
		ScaleEstMethodReferencePoint = 3,
		ScaleEstMethodPrismoidal = 4
  }

	/// <summary>
	///  Polyline segment types.
	/// </summary>
  [Wrapper("OdDbPolyline::SegType")]
  public enum SegmentType
  {
		Line = 0,
		Arc = 1,
		Coincident = 2,
		Point = 3,
		Empty = 4
  }
  
  /// <summary>
  /// The members are single bits and there is no zero member, so "no flags" has no name.
  /// </summary>
  [System.Flags()]
  [Wrapper("AcDb::TableStyleFlags")]
  public enum TableStyleFlags
  {
		HorizontalInsideLineFirst = 1,
		HorizontalInsideLineSecond = 2,
		HorizontalInsideLineThird = 4,
		TableStyleModified = 8
  }

	/// <summary>
	///  Physical intensity methods for lights.
	/// </summary>
  [Wrapper("AcDbLight::PhysicalIntensityMethod")]
  public enum PhysicalIntensityMethod
	{
		/// <summary>
		/// The values are implicit (0, 1, 2), so the order of declaration defines them.
		/// </summary>
		PeakIntensity, // Peak Intensity
		Flux,
		Illuminance
  }

	/// <summary>
	///  Flags for multiline justification.
	/// </summary>
  [Wrapper("Mline::MlineJustification")]
	public enum MlineJustification
	{
		Top = 0,
		Zero = 1,
		Bottom = 2
	}

	/// <summary>
	///  Modeler flavor options.
	/// </summary>
  public enum ModelerFlavor
	{
	  /// <summary>
	  /// The values are implicit, 0 to 2. Reordering the members changes them.
	  /// </summary>
	  Full,
	  RegionsOnly,
	  ObjectsOnly,
	}

	/// <summary>
	///  Table enumeration options.
	/// </summary>
  public enum TableEnumeratorOption
	{
		/// <summary>
		/// Apart from None, every member is a distinct bit, so members can be combined with |. The
		/// value 8 is not used.
		/// </summary>
		None = 0,
		IterateSelection = 1,
		IterateRows = 2,
		IterateColumns = 4,
		SkipReadOnlyContent = 16,
		SkipReadOnlyFormat = 32,
		SkipMerged = 64
	}

	/// <summary>
	///  Table fill options.
	/// </summary>
  public enum TableFillOptions
	{
		/// <summary>
		/// Each member above None is its own bit, from 1 to 64, so options can be ORed together.
		/// </summary>
		None = 0,
		Row = 1,
		Reverse = 2,
		GenerateSeries = 4,
		CopyContent = 8,
		CopyFormat = 16,
		OverwriteReadOnlyContent = 32,
		OverwriteReadOnlyFormat = 64
	}

	/// <summary>
	///  Success hit test types.
	/// </summary>
	public enum TableHitTestType
	{
	  /// <summary>
	  /// Only None (0) and Cell (1) are defined.
	  /// </summary>
	  None = 0,
	  /// <summary>  Subentity is cell  </summary>
	  Cell = 1,
	}

	/// <summary>
	///  Table cell types.
	/// </summary>
  public enum TableCellType
	{
		UnknownCell = 0,
		TextCell = 1,
		BlockCell = 2,
		MultipleContentCell = 3
	}

	/// <summary>
	///  Copy option flags.
	/// </summary>
  public enum TableCopyOptions
  {
		/// <summary>
		/// Each member is one bit, from 1 up to 33554432 (1 &lt;&lt; 25). All of them fit in the
		/// int underlying type, with room left for the bits up to 1 &lt;&lt; 30.
		/// </summary>
		None = 0,
		ExpandOrContractTable = 1,
		SkipContent = 2,
		SkipValue = 4,
		SkipField = 8,
		SkipFormula = 16,
		SkipBlock = 32,
		SkipDataLink = 64,
		SkipLabelCell = 128,
		SkipDataCell = 256,
		SkipFormat = 512,
		SkipCellStyle = 1024,
		ConvertFormatToOverrides = 2048,
		SkipCellState = 4096,
		SkipContentFormat = 8192,
		SkipDissimilarContentFormat = 16384,
		SkipGeometry = 32768,
		SkipMerges = 65536,
		FillTarget = 131072,
		OverwriteReadOnlyContent = 262144,
		OverwriteReadOnlyFormat = 524288,
		OverwriteContentModifiedAfterUpdate = 1048576,
		OverwriteFormatModifiedAfterUpdate = 2097152,
		OnlyContentModifiedAfterUpdate = 4194304,
		OnlyFormatModifiedAfterUpdate = 8388608,
		TableCopyRowHeight = 16777216,
		TableCopyColumnWidth = 33554432
  }

	/// <summary>
	///  Table break option flags.
	/// </summary>
  public enum TableBreakOptions
	{
		/// <summary>
		/// The values are bits 1 to 16, so breaking options combine with |. None (0) means breaking
		/// is off.
		/// </summary>
		None = 0,
		EnableBreaking = 1,
		RepeatTopLabels = 2,
		RepeatBottomLabels = 4,
		AllowManualPositions = 8,
		AllowManualHeights = 16
	}

	/// <summary>
	///  Table break flow direction values.
	/// </summary>
  public enum TableBreakFlowDirection
	{
		/// <summary>
		/// The directions use the bit values 1, 2 and 4 and there is no zero member, so 0 is
		/// unnamed.
		/// </summary>
		Right = 1,
		DownOrUp = 2,
		Left = 4
	}

	/// <summary>
	///  Merge cell style option flags.
	/// </summary>
  public enum MergeCellStyleOption
	{
		/// <summary>
		/// The options are single bits, 1 to 8, next to None (0).
		/// </summary>
		None = 0,
		CopyDuplicates = 1,
		OverwriteDuplicates = 2,
		ConvertDuplicatesToOverrrides = 4,
		IgnoreNewStyles = 8
	}

	/// <summary>
	///  Label types.
	/// </summary>
  public enum RowType
	{
	  /// <summary>  Unknown type  </summary>
		UnknownRow,
		/// <summary>
		/// UnknownRow takes the implicit value 0. The others are the bits 1, 2 and 4, so row types
		/// can be combined.
		/// </summary>
		DataRow = 1,
		TitleRow = 2,
		HeaderRow = 4
	}
}
