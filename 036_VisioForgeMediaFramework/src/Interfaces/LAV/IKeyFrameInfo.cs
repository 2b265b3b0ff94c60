/*
 * COM interface listing key frames: call GetKeyFrameCount first, allocate a long array of that
 * size, then pass it with the count to GetKeyFrames.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace VisioForge.MediaFramework.Interfaces.LAV
{
	[ComImport]
	[Guid("01A5BBD3-FE71-487C-A2EC-F585918A8724")]
	[SuppressUnmanagedCodeSecurity]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IKeyFrameInfo
	{
		[MethodImpl(MethodImplOptions.PreserveSig)]
		int GetKeyFrameCount(out uint nKFs);

		/// <summary>
		/// pFormat is passed as a pointer to the GUID, and In/Out copies native writes back into
		/// pKFs.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig)]
		int GetKeyFrames([In][MarshalAs(UnmanagedType.LPStruct)] Guid pFormat, [In][Out][MarshalAs(UnmanagedType.LPArray)] long[] pKFs, [In][Out] ref uint nKFs);
	}
}
