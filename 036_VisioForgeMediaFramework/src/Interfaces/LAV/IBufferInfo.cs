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
		/// With PreserveSig, the native return value is passed through directly as the uint.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig)]
		uint GetPriority();
	}
}
