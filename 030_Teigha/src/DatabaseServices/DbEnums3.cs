namespace Teigha.DatabaseServices
{
  using IntPtr = System.IntPtr ;

  using Teigha.Runtime;

	/// <summary>
	///  Flags for security actions.
	/// </summary>
  [System.Flags()]
  public enum SecurityActions
	{
		/// <summary>
		/// The bits used are 0x1, 0x2, 0x10 and 0x20. 0x4 and 0x8 are unused. There is no zero
		/// member, so "no action" is the unnamed value 0.
		/// </summary>
		EncryptData = 0x1, EncryptProperties = 0x2, SignData = 0x10, AddTimeStamp = 0x20
	}

	/// <summary>
	///  Flags for SubentTypes.
	/// </summary>
  [Wrapper("OdDb::SubentType")]
  public enum SubentityType
	{
		/// <summary>
		/// The values are implicit, from Null = 0 to Class = 5. The order of declaration must be
		/// kept.
		/// </summary>
		Null, Face, Edge, Vertex,
		MlineCache,
		Class
	}

	/// <summary>
	///  View standard values.
	/// </summary>
  [Wrapper("OdGsView::RenderMode")]
  public enum RenderMode
	{
		/// <summary>
		/// The values are implicit, from 0 (Optimized2D) to 6 (GouraudShadedWithWireframe).
		/// </summary>
		Optimized2D, Wireframe,HiddenLine,FlatShaded,GouraudShaded,FlatShadedWithWireframe, GouraudShadedWithWireframe
	}

	/// <summary>
	///  PlotSettings plot rotation values.
	/// </summary>
  public enum PlotRotation
	{
	  /// <summary>  No rotation  </summary>
	  Degrees000 = 0,
	  /// <summary>  Rotate 90 degrees counter clockwise)  </summary>
	  Degrees090 = 1,
	  /// <summary>  Rotate 180 degrees counter clockwise)  </summary>
	  Degrees180 = 2,
	  /// <summary>  Rotate 270 degrees counter clockwise)  </summary>
	  Degrees270 = 3
	}

	/// <summary>
	///  PlotSettings ShadePlot resolution setting.
	/// </summary>
  [Wrapper("OdDbPlotSettings::ShadePlotResLevel")]
  public enum ShadePlotResLevel
  {
	  /// <summary>
	  /// The values are implicit: Draft = 0, Preview = 1, Normal = 2, Presentation = 3, Maximum =
	  /// 4, Custom = 5.
	  /// </summary>
	  Draft,

	  Preview,

	  Normal,

	  Presentation,

	  Maximum,

	  Custom
  }

	/// <summary>
	///  PlotSettings plot type values.
	/// </summary>
  public enum PlotType
	{
	  /// <summary>  Plot what the display displays  </summary>
	  Display,
	  /// <summary>  Plot the drawing extents  </summary>
	  Extents,
	 
	  /// <summary>  Plot the limits of the layout  </summary>
	  Limits,
	 
	  /// <summary>  Plot a single viewport view  </summary>
	  View,
	 
	  /// <summary>  Plot a window area  </summary>
	  Window,
	 
	  /// <summary>
	  /// Layout takes the implicit value 5, one past Window (4).
	  /// </summary>
	  Layout
	}

	/// <summary>
	///  Values for whether paper is landscape or portrait.
	/// </summary>
	public enum PaperOrientationStates
	{
	  /// <summary>  Paper is landscape rotation  </summary>
	  True,

	  /// <summary>  Paper is portrait rotation  </summary>
	  False,

	  /// <summary>  Paper is neither landscape or portrait  </summary>
	  NotApplicable
	}
}
