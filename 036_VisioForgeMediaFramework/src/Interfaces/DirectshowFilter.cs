/*
 * Plain enums and structs exchanged with native DirectShow filters: encoder tuning values,
 * picture-in-picture input and output settings, and RTSP server options. The three structs use
 * sequential layout, so field order is the native layout; bools marshal as 4-byte BOOL and strings
 * as UTF-16 pointers.
 */
using System.Runtime.InteropServices;

namespace VisioForge.MediaFramework.Interfaces
{
	public enum IntelVideoEncoderTargetUsage
	{
		TARGETUSAGE_UNKNOWN = 0,
		TARGETUSAGE_1,
		TARGETUSAGE_2,
		TARGETUSAGE_3,
		TARGETUSAGE_4,
		TARGETUSAGE_5,
		TARGETUSAGE_6,
		TARGETUSAGE_7,
		/// <summary>
		/// Aliases share numeric values with the numbered members: BEST_QUALITY is 1, BALANCED 4
		/// and BEST_SPEED 7.
		/// </summary>
		TARGETUSAGE_BEST_QUALITY = TARGETUSAGE_1,
		TARGETUSAGE_BALANCED = TARGETUSAGE_4,
		TARGETUSAGE_BEST_SPEED = TARGETUSAGE_7
	}

	public enum IntelVideoEncoderThrottlePolicy
	{
		TT_NA = 0,
		TT_AUTO = 1,
	}

	public struct IntelVideoEncoderThrottleControl
	{
		public IntelVideoEncoderThrottlePolicy throttle_policy;
		public uint bitrate_up;
		public uint bitrate_down;
		public uint qp_up;
		public uint qp_down;
	}

	public enum VFCUDAH264RateControlLegacy
	{
		VBR = 1,
		CBR
	}

	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
	public struct VFPIPVideoInputParam
	{
		public int X;

		public int Y;

		public int Width;

		public int Height;

		public int Alpha;

		[MarshalAs(UnmanagedType.Bool)]
		public bool FlipX;

		[MarshalAs(UnmanagedType.Bool)]
		public bool FlipY;

		[MarshalAs(UnmanagedType.Bool)]
		public bool Disabled;

		public int OrderID;
	}

	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
	public struct VFPIPVideoOutputParam
	{
		public int Width;

		public int Height;

		public int FrameRateTime;

		public int Backcolor;

		[MarshalAs(UnmanagedType.LPWStr)]
		public string Backimage;
	}

	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
	public struct VFRTSPServerParam
	{
		[MarshalAs(UnmanagedType.Bool)]
		public bool LogToFile;

		[MarshalAs(UnmanagedType.LPWStr)]
		public string LogFilename;

		/// <summary>
		/// The delegate is marshaled as a native function pointer, so it must stay referenced for
		/// as long as native code may call it.
		/// </summary>
		[MarshalAs(UnmanagedType.FunctionPtr)]
		public VFFilterLogProc LogCallback;

		public int Port;
	}
}
