namespace Teigha.DatabaseServices
{
  using IntPtr = System.IntPtr ;

  using Teigha.Runtime;

	/// <summary>
	///  Moves locations of the mleader points as specified.
	/// </summary>
  [Wrapper("OdDbMLeader::MoveType")]
  public enum MoveType
  {
		/// <summary>
		/// The values are implicit, 0 to 2.
		/// </summary>
		MoveAllPoints, MoveAllExceptArrowHeaderPoints, MoveContentAndDoglegPoints,
  }

	/// <summary>
	///  The arrowhead direction. 
	/// </summary>
  [Wrapper("OdDbMLeaderStyle::LeaderDirectionType")]
  public enum LeaderDirectionType
  {
	  /// <summary>  An error occurred.  </summary>
	  UnknownLeader,

	  /// <summary>  The leader shoulder is to the left side of the text.  </summary>
	  LeftLeader,

	  /// <summary>  The leader shoulder is to the right side of the text.  </summary>
	  RightLeader
  }

	/// <summary>
	///  The leader line type. 
	/// </summary>
  [Wrapper("OdDbMLeaderStyle::LeaderType")]
  public enum LeaderType
  {
	  /// <summary>  No leader points  </summary>
	  InVisibleLeader,

	  /// <summary>  Linear leader points  </summary>
	  StraightLeader,

	  /// <summary>  Spline (curved) leader points  </summary>
	  SplineLeader
  }

  /// <summary>
  /// The aspects are the single bits 1, 2, 4 and 8. There is no zero member.
  /// </summary>
  [Wrapper("OdDb::SubentType")]
  public enum OleDvAspect
	{
	  /// <summary>  Contents (default value)  </summary>
	  Content = 1,

	  /// <summary>  Thumbnail drawing  </summary>
	  Thumbnail = 2,

	  /// <summary>  Icon representation  </summary>
	  Icon = 4,

	  /// <summary>  Printed output  </summary>
	  DocPrint = 8
	}
    /// <summary>
    /// The values are consecutive integers rather than single bits, so combining two members with |
    /// can equal a third. For example, ModeEnd | ModeMid is 3, the same value as ModeCenter.
    /// </summary>
    [ System.Flags ]
    [ Wrapper("OdDb::OsnapMode") ]
    public enum ObjectSnapModes : int
    {
        ModeEnd               = 1,
        ModeMid               = 2,
        ModeCenter            = 3,
        ModeNode              = 4,
        ModeQuad              = 5,
        ModeIntersection      = 6,
        ModeIns               = 7,
        ModePerpendicular     = 8,
        ModeTangent           = 9,
        ModeNear              = 10,
        ModeApparentIntersection = 11,
        ModeParallel          = 12,
        ModeStartpoint        = 13,
    }

	/// <summary>
	///  Sweep options
	/// </summary>
  [Wrapper("OdDbSweepOptions::AlignOption")]
  public enum SweepOptionsAlignOption
  {
	  /// <summary>  Don't align the sweep entity to the path.  </summary>
	  NoAlignment,

	  /// <summary>  Align the swept entity normal along the taangent vector of the path.  </summary>
	  AlignSweepEntityToPath,

	  /// <summary>  Translate the path to the swept entity's base point.  </summary>
	  TranslatePathToSweepEntity = 3,

	  /// <summary>  Translate the swept entity's base point to the path.  </summary>
	  TranslateSweepEntityToPath = 2,
  }
	/// <summary>
	///  Options for creating a plotstyle table
	/// </summary>
  [Wrapper("Oda::PlotStyleNameType")]
  public enum PlotStyleNameType
  {
	  /// <summary>  By Layer.  </summary>
	  PlotStyleNameByLayer,

	  /// <summary>  By Block.  </summary>
	  PlotStyleNameByBlock,

	  /// <summary>  Dictionary.  </summary>
	  PlotStyleNameIsDictionaryDefault,

	  /// <summary>  PlotStyle.  </summary>
	  PlotStyleNameById
  }
    [ Wrapper("OdPs::LineType") ]
    public enum LineType : int
    {
        /// <summary>
        /// The values run from 0 to 31 without gaps.
        /// </summary>
        LtpSolid                         = 0,
        LtpDashed                        = 1,
        LtpDotted                        = 2,
        LtpDashDot                       = 3,
        LtpShortDash                     = 4,
        LtpMediumDash                    = 5,
        LtpLongDash                      = 6,
        LtpShortDashX2                   = 7,
        LtpMediumDashX2                  = 8,
        LtpLongDashX2                    = 9,
        LtpMediumLongDash                = 10,
        LtpMediumDashShortDashShortDash  = 11,
        LtpLongDashShortDash             = 12,
        LtpLongDashDotDot                = 13,
        LtpLongDashDot                   = 14,
        LtpMediumDashDotShortDashDot     = 15,
        LtpSparseDot                     = 16,
        LtpISODash                       = 17,
        LtpISODashSpace                  = 18,
        LtpISOLongDashDot                = 19,
        LtpISOLongDashDoubleDot          = 20,
        LtpISOLongDashTripleDot          = 21,
        LtpISODot                        = 22,
        LtpISOLongDashShortDash          = 23,
        LtpISOLongDashDoubleShortDash    = 24,
        LtpISODashDot                    = 25,
        LtpISODoubleDashDot              = 26,
        LtpISODashDoubleDot              = 27,
        LtpISODoubleDashDoubleDot        = 28,
        LtpISODashTripleDot              = 29,
        LtpISODoubleDashTripleDot        = 30,
        LtpUseObject                     = 31,

        /// <summary>
        /// LtpLast is an alias of LtpUseObject (31) and marks the upper end of the range. A new
        /// line type added after 31 needs LtpLast moved to it.
        /// </summary>
        LtpLast = LtpUseObject
    }
    [ Wrapper("OdPs::LineEndStyle") ]
    public enum LineEndStyle : int
    {
        /// <summary>
        /// The values run from 0 to 4 without gaps. LesUseObject is the last one.
        /// </summary>
        LesButt          = 0,
        LesSquare        = 1,
        LesRound         = 2,
        LesDiamond       = 3,
        LesUseObject     = 4
    }
    [ Wrapper("OdPs::LineJoinStyle") ]
    public enum LineJoinStyle : int
    {
        /// <summary>
        /// LjsUseObject is 5, so the value 4 is not assigned in this enumeration.
        /// </summary>
        LjsMiter         = 0,
        LjsBevel         = 1,
        LjsRound         = 2,
        LjsDiamond       = 3,
        LjsUseObject     = 5
    }
    /// <summary>
    /// The type converter attribute lets property grids and other TypeDescriptor users turn these
    /// values into text and back.
    /// </summary>
    [System.ComponentModel.TypeConverterAttribute(typeof(LineWeightConverter))]
    public enum LineWeight : int
	{
		LineWeight000 = 0, LineWeight005 = 5, LineWeight009 = 9,
		LineWeight013 = 13, LineWeight015 = 15, LineWeight018 = 18,
		LineWeight020 = 20, LineWeight025 = 25, LineWeight030 = 30,
		LineWeight035 = 35, LineWeight040 = 40, LineWeight050 = 50,
		LineWeight053 = 53, LineWeight060 = 60, LineWeight070 = 70,
		LineWeight080 = 80, LineWeight090 = 90, LineWeight100 = 100,
		LineWeight106 = 106, LineWeight120 = 120, LineWeight140 = 140,
		LineWeight158 = 158, LineWeight200 = 200, LineWeight211 = 211,
		/// <summary>
		/// The negative values are sentinels (ByLayer -1, ByBlock -2, ByLineWeightDefault -3), not
		/// weights. Any numeric comparison or ordering of weights has to handle them separately.
		/// </summary>
		ByLineWeightDefault = -3, ByLayer = -1, ByBlock = -2,
	}

    [System.Flags()]
    [Wrapper("OdDbGripOperations::MoveGripPointsFlags")]
    public enum MoveGripPointsFlags
    {
        /// <summary>
        /// The flags are the single bits 0x1 to 0x10, so they combine with |. There is no zero
        /// member.
        /// </summary>
        Osnapped = 0x1,
        Polar = 0x2,
        ObjectTrack = 0x4,
        ZDir = 0x8,
        Keyboard = 0x10
    }
	/// <summary>
	///  NewLayerNotification options
	/// </summary>
  [System.Flags()]
	public enum NewLayerNotification
	{
      /// <summary>
      /// NoNewLayerNotification (0) means no notification. The other members are the bits 0x1 to
      /// 0x20 and combine with |.
      /// </summary>
      NoNewLayerNotification = 0,
	  NotifyOnPlot = 0x00000001,
	  NotifyOnOpen = 0x00000002,
	  NotifyOnXrefAttachAndReload = 0x00000004,
	  NotifyOnLayerStateRestore = 0x00000008,
	  NotifyOnSave = 0x00000010,
	  NotifyOnInsert = 0x00000020
	}

	/// <summary>
	///  Paper units used for Plot Settings
	/// </summary>
  public enum PlotPaperUnit
	{
	  /// <summary>  Inches  </summary>
		Inches,
	  /// <summary>  Millimeters  </summary>
		Millimeters,
	  /// <summary>  Pixels  </summary>
		Pixels
	}

	/// <summary>
	///  Indicates whether an object can be read or written.
	/// </summary>
  public enum OpenMode
	{
	  /// <summary>  Read  </summary>
	  ForRead=0,

	  /// <summary>  Write  </summary>
	  ForWrite=1,

	  /// <summary>  Read/Write  </summary>
	  ForNotify=2
	}
    [System.Flags()]
    [Wrapper("OdDbHostAppServices::PasswordOptions")]
    public enum PasswordOptions
    {
        /// <summary>
        /// Default (0) means no option. UpperCase and IsExternalReference are the bits 1 and 2.
        /// </summary>
        Default = 0,
        UpperCase = 1,
        IsExternalReference = 2
    }
  /// <summary>
  /// The values are not in the order of declaration: NoPath = 1, RelativePath = 2, AbsolutePath =
  /// 3, PathAndFile = 4. The value 0 is unnamed.
  /// </summary>
  public enum PathOption
	{
	  /// <summary>  None  </summary>
	  NoPath = 1,
	  /// <summary>  Absolute only  </summary>
	  AbsolutePath = 3,
	  /// <summary>  Relative only  </summary>
	  RelativePath = 2,
	  /// <summary>  Absolute/file name  </summary>
	  PathAndFile = 4
	}

	/// <summary>
	///  Available security encryption algorithms
	/// </summary>
	public enum SecurityAlgorithm
	{
	  /// <summary>  RC4 encryption algorithm  </summary>
		RC4 = 0x6801
	}

	/// <summary>
	///  Section 3D settings files geometry generation options.
	/// </summary>
  [System.Flags()]
  [Wrapper("OdDbSectionSettings::Generation")]
  public enum SectionGeneration
	{
	  /// <summary>  Section geometry applies to All Objects in the current space of the current Model or Paper space.  </summary>
		SourceAllObjects = 0x1,

	  /// <summary>  Section geometry applies only to the Selected Objects of the current Model or Paper space.  </summary>
		SourceSelectedObjects = 0x2,

		/// <summary>
		/// The source options use the low bits (0x1, 0x2) and the destination options start at
		/// 0x10. 0x4 and 0x8 are unused.
		/// </summary>
		DestinationNewBlock = 0x10,
		DestinationReplaceBlock = 0x20,
		DestinationFile = 0x40
	}

	/// <summary>
	///  Section 3D settings files geometry options.
	/// </summary>
  [System.Flags()]
  [Wrapper("OdDbSectionSettings::Geometry")]
  public enum SectionGeometry
	{
	  /// <summary>  Generate the intersection boundary polylines.  </summary>
		IntersectionBoundary = 1,

	  /// <summary>  Generate the intersection fill geometry.  </summary>
		IntersectionFill = 2,

	  /// <summary>  Generate the background polylines.  </summary>
		BackgroundGeometry = 4,

	  /// <summary>  Generate the foreground polylines.  </summary>
		ForegroundGeometry = 8,

	  /// <summary>  Generate the tangency lines between connected curved edges.  </summary>
		CurveTangencyLines = 16
	}

	/// <summary>
	///  The height of the live geometry slice in a live section, set with the SectionHeight property.
	/// </summary>
  [Wrapper("OdDbSection::Height")]
	public enum SectionHeight
	{
	  /// <summary>  Live geometry displays above the section line.  </summary>
		HeightAboveSectionLine = 1,

	  /// <summary>  Live geometry displays below the section line.  </summary>
		HeightBelowSectionLine
	}
    [System.Flags()]
    [Wrapper("OdDbSectionSettings::SectionType")]
    public enum SectionType
    {
        /// <summary>
        /// The section types are the single bits 1, 2 and 4, so types combine with |.
        /// </summary>
        LiveSection = 1,
        Section2d = 2,
        Section3d = 4
    }

	/// <summary>
	///  Combinations of the item bits in the verification array returned for a live section grip.
	/// </summary>
  [Wrapper("OdDbSection::SubItem")]
  public enum SectionSubItem
	{
		/// <summary>
		/// Each item is one bit from 0x1 to 0x80, so several hot items can be reported at once.
		/// SectionSubItemNone (0) means none is hot.
		/// </summary>
		SectionSubItemNone = 0x0,

	  /// <summary>  Section line is hot.  </summary>
		SectionLine = 0x1,

	  /// <summary>  Section line Top grip is hot.  </summary>
		SectionLineTop = 0x2,

	  /// <summary>  Section line Bottom grip is hot.  </summary>
		SectionLineBottom = 0x4,

	  /// <summary>  Back line is hot.  </summary>
		BackLine = 0x8,

	  /// <summary>  Back line Top grip is hot.  </summary>
		BackLineTop = 0x10,

	  /// <summary>  Back line Bottom grip is hot.  </summary>
		BackLineBottom = 0x20,

	  /// <summary>  Vertical Top line is hot.  </summary>
		VerticalLineTop = 0x40,

	  /// <summary>  Vertical Bottom line is hot.  </summary>
		VerticalLineBottom = 0x80
	}

	/// <summary>
	///  The state of a section.
	/// </summary>
  [Wrapper("OdDbSection::State")]
  public enum SectionState
	{
	  /// <summary>  Plane section display flag.  </summary>
		Plane = 0x1,

	  /// <summary>  Section boundary overlay display on state flag.  </summary>
		Boundary = 0x2,

	  /// <summary>  Section volume planes display on state flag.  </summary>
		Volume = 0x4
	}

	/// <summary>
	///  Content modification actions for Select mode.
	/// </summary>
  public enum SelectType
	{
   /// <summary>  Selection window  </summary>
	 Window=1,

	 /// <summary>  Self crossing window  </summary>
	 Crossing=2
	}

	/// <summary>
	///  File save format options.
	/// </summary>
  [Wrapper("OdDb::SaveType")]
  public enum SaveType
	{
	  /// <summary>  Files will NOT be saved.  </summary>
		NoSave = -1,

		/// <summary>
		/// NoSave is -1, so the implicit numbering gives Save12 = 0, Save13 = 1 and Save14 = 2.
		/// </summary>
		Save12,

		Save13,

		Save14
	}
}
