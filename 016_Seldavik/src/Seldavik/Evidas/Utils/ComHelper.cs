namespace Seldavik.Evidas.Utils
{
    using System;
    using System.Runtime.InteropServices;

    public static class ComHelper
    {
        /// <summary>
        /// Releases COM-Objects, especially those from the AutoCAD COM-Api.
        /// </summary>
        /// <param name="obj">COM-Object that should be released.</param>
        /// <returns>True, when successfully released.</returns>
        public static bool ReleaseComObject(object obj)
        {
            if (obj != null)
            {
                if (Marshal.IsComObject(obj))
                {
                    // Marshal.ReleaseComObject returns the remaining count of the runtime callable
                    // wrapper; other managed references to the same wrapper keep it alive.
                    int refCount = Marshal.ReleaseComObject(obj);
                    // Only a count of zero means the wrapper let go of the COM object.
                    return refCount == 0;
                }

                // A plain managed object is never released and reports false.
                return false;
            }

            return false;
        }
    }
}
