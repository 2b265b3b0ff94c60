/*
 * COM interface for querying decoder status: supported sample formats, decode and output details,
 * and per-channel volume statistics. The string details arrive as ANSI char pointers marshaled
 * into StringBuilder objects.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Text;

namespace VisioForge.MediaFramework.Interfaces.LAV
{
	[ComImport]
	[Guid("A668B8F2-BA87-4F63-9D41-768F7DE9C50E")]
	[SuppressUnmanagedCodeSecurity]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface ILAVAudioStatus
	{
		[MethodImpl(MethodImplOptions.PreserveSig)]
		bool IsSampleFormatSupported(LAVAudioSampleFormat sfCheck);

		[MethodImpl(MethodImplOptions.PreserveSig)]
		int GetDecodeDetails([MarshalAs(UnmanagedType.LPStr)] out StringBuilder pCodec, [MarshalAs(UnmanagedType.LPStr)] out StringBuilder pDecodeFormat, out int pnChannels, out int pSampleRate, out uint pChannelMask);

		/// <summary>
		/// These four methods lack PreserveSig, so a failing HRESULT throws an exception instead of
		/// being returned to the caller.
		/// </summary>
		int GetOutputDetails([MarshalAs(UnmanagedType.LPStr)] out StringBuilder pOutputFormat, out int pnChannels, out int pSampleRate, out uint pChannelMask);
		int EnableVolumeStats();
		int DisableVolumeStats();
		int GetChannelVolumeAverage(int channel, out float pfDb);
	}
}
