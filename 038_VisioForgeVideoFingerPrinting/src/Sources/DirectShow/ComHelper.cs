/*
 * Creates COM objects from a native DLL loaded by file path. LoadModule loads the library and
 * returns its handle, or IntPtr.Zero after logging a failure. CreateInstance and GetClassFactory
 * take that handle, find the DllGetClassObject export, call it to get a class factory, and ask the
 * factory for the object. A missing export or a failed factory call throws Win32Exception.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace VisioForge.VideoFingerPrinting.Sources.DirectShow
{
    public static class ComHelper
    {
        #region Static

        /// <summary>
        /// Matches the signature of the DLL's exported DllGetClassObject function, so the class
        /// factory pointer comes back marshalled as IClassFactory.
        /// </summary>
        private delegate int DllGetClassObject(ref Guid clsid, ref Guid iid, [Out, MarshalAs(UnmanagedType.Interface)] out IClassFactory classFactory);

        #endregion
        private static readonly NLog.Logger Logger = NLog.LogManager.GetCurrentClassLogger();

        #region Interface

        public static object CreateInstance(IntPtr libraryHandle, string filename, Guid clsid)
        {
            IClassFactory cf = GetClassFactory(libraryHandle, filename, clsid);
            var iid = new Guid("00000000-0000-0000-C000-000000000046");
            object comObject;
            cf.CreateInstance(null, ref iid, out comObject);
            return comObject;
        }

        public static IClassFactory GetClassFactory(IntPtr libraryHandle, string filename, Guid clsid)
        {
            // The filename is used only to build the error message if the export is missing.
            var p = GetProcAddress(libraryHandle, filename, "DllGetClassObject");

            var dllGetClassObject = (DllGetClassObject)Marshal.GetDelegateForFunctionPointer(
                                                           p,
                                                           typeof(DllGetClassObject));
            var g = new Guid("00000001-0000-0000-c000-000000000046"); // IID_IClassFactory
            IClassFactory cf;
            int hr = dllGetClassObject(ref clsid, ref g, out cf);
            // Any nonzero HRESULT from the export is treated as failure and passed on as the
            // exception's error code.
            if (hr != 0)
            {
                throw new Win32Exception(hr, "Cannot create class factory");
            }
            return cf;
        }

        public static IntPtr LoadModule(string filePath)
        {
            var _handle = Win32API.LoadLibrary(filePath);
            if (_handle == IntPtr.Zero)
            {
                Logger?.Error("Unable to load filter module: " + filePath);
                // Callers must check for IntPtr.Zero here, because loading failures are logged
                // rather than thrown.
                return IntPtr.Zero;
            }

            return _handle;
        }
        #endregion

        public static IntPtr GetProcAddress(IntPtr handle, string filename, string name)
        {
            IntPtr fnptr = Win32API.GetProcAddress(handle, name);
            // A null pointer means the name is not exported by the module, so the call throws.
            if (fnptr == IntPtr.Zero)
            {
                int hr = Marshal.GetLastWin32Error();
                string message = string.Format("Cannot find proc {0} in {1}", name, filename);
                throw new Win32Exception(hr, message);
            }

            return fnptr;
        }
    }
}
