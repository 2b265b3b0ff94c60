using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Serilog;
using VisioForge.Shared.WIN32;

namespace VisioForge.Shared
{
    /// <summary>
    /// Matches the COM class factory that a filter module's DllGetClassObject hands out.
    /// </summary>
    [ComImport]
    [Guid("00000001-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IClassFactory
    {
        void CreateInstance([MarshalAs(UnmanagedType.IUnknown)] object pUnkOuter, ref Guid riid, [MarshalAs(UnmanagedType.IUnknown)] out object ppvObject);

        void LockServer([MarshalAs(UnmanagedType.Bool)] bool fLock);
    }

    /// <summary>
    /// Creates COM objects from a loaded module's exported factory, without registry lookup.
    /// </summary>
    public static class ComHelper
    {
        private delegate int DllGetClassObject(ref Guid clsid, ref Guid iid, [Out, MarshalAs(UnmanagedType.Interface)] out IClassFactory classFactory);

        public static object CreateInstance(IntPtr libraryHandle, string filename, Guid clsid)
        {
            IClassFactory cf = GetClassFactory(libraryHandle, filename, clsid);
            var iid = new Guid("00000000-0000-0000-C000-000000000046");
            cf.CreateInstance(null, ref iid, out object comObject);
            return comObject;
        }

        public static IClassFactory GetClassFactory(IntPtr libraryHandle, string filename, Guid clsid)
        {
            var p = GetProcAddress(libraryHandle, filename, "DllGetClassObject");
            var dllGetClassObject = (DllGetClassObject)Marshal.GetDelegateForFunctionPointer(p, typeof(DllGetClassObject));
            var g = new Guid("00000001-0000-0000-c000-000000000046");
            int hr = dllGetClassObject(ref clsid, ref g, out IClassFactory cf);
            if (hr != 0)
            {
                throw new Win32Exception(hr, "Cannot create class factory");
            }

            return cf;
        }

        /// <summary>
        /// Loads a module; a failure is logged and gives IntPtr.Zero.
        /// </summary>
        public static IntPtr LoadModule(string filePath, ILogger logger)
        {
            IntPtr handle;
            try
            {
                handle = Win32API.LoadLibrary(filePath);
            }
            catch (Exception)
            {
                // No Windows loader on this host.
                handle = IntPtr.Zero;
            }

            if (handle == IntPtr.Zero)
            {
                logger?.Error("Unable to load filter module: " + filePath);
            }

            return handle;
        }

        public static IntPtr LoadModule(string filePath)
        {
            return LoadModule(filePath, null);
        }

        public static IntPtr GetProcAddress(IntPtr handle, string filename, string name)
        {
            IntPtr fnptr = Win32API.GetProcAddress(handle, name);
            if (fnptr == IntPtr.Zero)
            {
                int hr = Marshal.GetLastWin32Error();
                throw new Win32Exception(hr, string.Format("Cannot find proc {0} in {1}", name, filename));
            }

            return fnptr;
        }

        /// <summary>
        /// Releases a COM object; null and objects that are not COM objects are left alone.
        /// </summary>
        public static void ReleaseComObject(object obj)
        {
            if (obj != null && Marshal.IsComObject(obj))
            {
                Marshal.ReleaseComObject(obj);
            }
        }
    }
}
