using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace VisioForge.MediaFramework.Interfaces.LAV
{
	[ComImport]
	[Guid("46070104-1318-4A82-8822-E99AB7CD15C1")]
	[SuppressUnmanagedCodeSecurity]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IBufferInfo
	{
		[MethodImpl(MethodImplOptions.PreserveSig)]
		int GetCount();

		[MethodImpl(MethodImplOptions.PreserveSig)]
		int GetStatus(int i, out int samples, out int size);

		/// <summary>
		/// Without PreserveSig, the native return is an HRESULT, a failure throws, and the uint
		/// comes from an added out parameter.
		/// </summary>
		uint GetPriority();
	}
}
