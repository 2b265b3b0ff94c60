/*
 * Adapts a managed Gst.StructureForeachFunc so native code can call it. The constructor binds
 * NativeDelegate to NativeCallback, which copies each native value into a GLib.Value before
 * invoking the managed delegate. GetManagedDelegate recovers the managed delegate from a native
 * one through its Target.
 */
using System;
using System.Runtime.InteropServices;
using Gst;

namespace GstSharp {

	internal class StructureForeachFuncWrapper {
		public bool NativeCallback (uint field_id, IntPtr value, IntPtr user_data)
		{
			try {
				bool __result = @managed (field_id, System.Runtime.InteropServices.Marshal.PtrToStructure<GLib.Value>(value));
				if (release_on_call)
					gch.Free ();
				return __result;
			} catch (Exception e) {
				// Exceptions must not unwind into the native caller, so they are reported through
				// GLib.ExceptionManager and the callback returns false.
				GLib.ExceptionManager.RaiseUnhandledException (e, false);
				return false;
			}
		}

		bool release_on_call = false;
		GCHandle gch;

		public void PersistUntilCalled ()
		{
			release_on_call = true;
			// The handle keeps this wrapper, and with it NativeDelegate, reachable until
			// NativeCallback runs with release_on_call set and frees it.
			gch = GCHandle.Alloc (this);
		}

		internal StructureForeachFuncNative NativeDelegate;
		Gst.StructureForeachFunc managed;

		public StructureForeachFuncWrapper (Gst.StructureForeachFunc managed)
		{
			this.managed = managed;
			if (managed != null)
				NativeDelegate = new StructureForeachFuncNative (NativeCallback);
		}

		public static Gst.StructureForeachFunc GetManagedDelegate (StructureForeachFuncNative native)
		{
			if (native == null)
				return null;
			StructureForeachFuncWrapper wrapper = (StructureForeachFuncWrapper) native.Target;
			if (wrapper == null)
				return null;
			return wrapper.managed;
		}
	}
}
