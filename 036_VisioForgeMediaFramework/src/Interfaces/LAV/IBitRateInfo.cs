/*
 * COM interface, bound by its GUID, that reads a filter's current and average bit rate; with
 * PreserveSig each call returns the native uint directly rather than an HRESULT.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace VisioForge.MediaFramework.Interfaces.LAV
{
	[ComImport]
	[Guid("EB2CD9E6-BA08-4acb-AA0F-3D8D0DD521CA")]
	[SuppressUnmanagedCodeSecurity]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IBitRateInfo
	{
		[MethodImpl(MethodImplOptions.PreserveSig)]
		uint GetCurrentBitRate();

		[MethodImpl(MethodImplOptions.PreserveSig)]
		uint GetAverageBitRate();
	}
}
