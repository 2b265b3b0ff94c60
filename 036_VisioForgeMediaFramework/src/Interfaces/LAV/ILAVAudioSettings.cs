/*
 * COM interface for reading and changing audio decoder settings, bound by GUID and called through
 * an IUnknown vtable, so member order here must match the native interface exactly; inserting or
 * reordering members shifts every later slot. Setters marked PreserveSig return the native HRESULT
 * as int. Getters either fill out parameters alongside an HRESULT or return the native value
 * itself. Paired Get and Set methods take the same codec, format or flag type.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace VisioForge.MediaFramework.Interfaces.LAV
{
	[ComImport]
	[Guid("4158A22B-6553-45D0-8069-24716F8FF171")]
	[SuppressUnmanagedCodeSecurity]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface ILAVAudioSettings
	{
		[MethodImpl(MethodImplOptions.PreserveSig)]
		int SetRuntimeConfig([MarshalAs(UnmanagedType.Bool)] bool bRuntimeConfig);

		/// <summary>
		/// Returns an HRESULT; the enabled flag arrives as a 4-byte BOOL and the level as an int.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig)]
		int GetDRC([MarshalAs(UnmanagedType.Bool)] out bool pbDRCEnabled, out int piDRCLevel);

		[MethodImpl(MethodImplOptions.PreserveSig)]
		int SetDRC([MarshalAs(UnmanagedType.Bool)] bool bDRCEnabled, int iDRCLevel);

		/// <summary>
		/// The bool return is the native 4-byte BOOL itself, so no HRESULT is reported; the same
		/// holds for every bool getter in this interface.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig)]
		bool GetFormatConfiguration(LAVAudioCodec aCodec);

		[MethodImpl(MethodImplOptions.PreserveSig)]
		int SetFormatConfiguration(LAVAudioCodec aCodec, [MarshalAs(UnmanagedType.Bool)] bool bEnabled);

		[MethodImpl(MethodImplOptions.PreserveSig)]
		bool GetBitstreamConfig(LAVBitstreamCodec bsCodec);

		[MethodImpl(MethodImplOptions.PreserveSig)]
		int SetBitstreamConfig(LAVBitstreamCodec bsCodec, [MarshalAs(UnmanagedType.Bool)] bool bEnabled);

		[MethodImpl(MethodImplOptions.PreserveSig)]
		bool GetDTSHDFraming();

		[MethodImpl(MethodImplOptions.PreserveSig)]
		int SetDTSHDFraming([MarshalAs(UnmanagedType.Bool)] bool bHDFraming);

		[MethodImpl(MethodImplOptions.PreserveSig)]
		bool GetAutoAVSync();

		[MethodImpl(MethodImplOptions.PreserveSig)]
		int SetAutoAVSync([MarshalAs(UnmanagedType.Bool)] bool bAutoSync);

		[MethodImpl(MethodImplOptions.PreserveSig)]
		bool GetOutputStandardLayout();

		[MethodImpl(MethodImplOptions.PreserveSig)]
		int SetOutputStandardLayout([MarshalAs(UnmanagedType.Bool)] bool bStdLayout);

		[MethodImpl(MethodImplOptions.PreserveSig)]
		bool GetExpandMono();

		[MethodImpl(MethodImplOptions.PreserveSig)]
		int SetExpandMono([MarshalAs(UnmanagedType.Bool)] bool bExpandMono);

		[MethodImpl(MethodImplOptions.PreserveSig)]
		bool GetExpand61();

		[MethodImpl(MethodImplOptions.PreserveSig)]
		int SetExpand61([MarshalAs(UnmanagedType.Bool)] bool bExpand61);

		[MethodImpl(MethodImplOptions.PreserveSig)]
		bool GetAllowRawSPDIFInput();

		[MethodImpl(MethodImplOptions.PreserveSig)]
		int SetAllowRawSPDIFInput([MarshalAs(UnmanagedType.Bool)] bool bAllow);

		/// <summary>
		/// The blank line does not detach the attribute, so PreserveSig still applies to
		/// GetSampleFormat.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig)]

		bool GetSampleFormat(LAVAudioSampleFormat format);

		[MethodImpl(MethodImplOptions.PreserveSig)]
		int SetSampleFormat(LAVAudioSampleFormat format, [MarshalAs(UnmanagedType.Bool)] bool bEnabled);

		/// <summary>
		/// Delay and its enabled flag are read together here and written together by SetAudioDelay.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig)]
		int GetAudioDelay([MarshalAs(UnmanagedType.Bool)] out bool pbEnabled, out int pDelay);

		[MethodImpl(MethodImplOptions.PreserveSig)]
		int SetAudioDelay([MarshalAs(UnmanagedType.Bool)] bool bEnabled, int delay);

		[MethodImpl(MethodImplOptions.PreserveSig)]
		int SetMixingEnabled([MarshalAs(UnmanagedType.Bool)] bool bEnabled);

		[MethodImpl(MethodImplOptions.PreserveSig)]
		bool GetMixingEnabled();

		/// <summary>
		/// The layout is passed as a raw uint with no enum, so the native value goes through
		/// unchanged; GetMixingLayout returns it the same way.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig)]
		int SetMixingLayout(uint dwLayout);

		[MethodImpl(MethodImplOptions.PreserveSig)]
		uint GetMixingLayout();

		/// <summary>
		/// [In] marks the flags as input only; the enum value is passed directly.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig)]
		int SetMixingFlags([In] LAVMixingFlags dwFlags);

		[MethodImpl(MethodImplOptions.PreserveSig)]
		LAVMixingFlags GetMixingFlags();

		[MethodImpl(MethodImplOptions.PreserveSig)]
		int SetMixingMode(LAVAudioMixingMode mixingMode);

		[MethodImpl(MethodImplOptions.PreserveSig)]
		LAVAudioMixingMode GetMixingMode();

		/// <summary>
		/// The three levels travel as uint in centre, surround, LFE order, and GetMixingLevels
		/// fills its out parameters in that same order.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig)]
		int SetMixingLevels(uint dwCenterLevel, uint dwSurroundLevel, uint dwLFELevel);

		[MethodImpl(MethodImplOptions.PreserveSig)]
		int GetMixingLevels(out uint dwCenterLevel, out uint dwSurroundLevel, out uint dwLFELevel);

		[MethodImpl(MethodImplOptions.PreserveSig)]
		int SetTrayIcon([MarshalAs(UnmanagedType.Bool)] bool bEnabled);

		[MethodImpl(MethodImplOptions.PreserveSig)]
		bool GetTrayIcon();

		[MethodImpl(MethodImplOptions.PreserveSig)]
		int SetSampleConvertDithering([MarshalAs(UnmanagedType.Bool)] bool bEnabled);

		[MethodImpl(MethodImplOptions.PreserveSig)]
		bool GetSampleConvertDithering();

		[MethodImpl(MethodImplOptions.PreserveSig)]
		int SetSuppressFormatChanges([MarshalAs(UnmanagedType.Bool)] bool bEnabled);

		[MethodImpl(MethodImplOptions.PreserveSig)]
		bool GetSuppressFormatChanges();

		/// <summary>
		/// The setter lacks PreserveSig, so a failing HRESULT throws and the declared return is read
		/// from an added out parameter.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig)]
		bool GetOutput51LegacyLayout();
		/// <summary>
		/// As the last declared slot, new members can be appended after it without shifting the
		/// vtable offsets of earlier methods.
		/// </summary>
		int SetOutput51LegacyLayout([MarshalAs(UnmanagedType.Bool)] bool b51Legacy);
	}
}
