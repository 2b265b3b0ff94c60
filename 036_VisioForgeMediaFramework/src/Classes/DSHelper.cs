/*
 * Counts the pins of a DirectShow filter that face a given direction by walking the filter's pin
 * enumerator one pin at a time and releasing each COM reference once it has been checked.
 */
namespace VisioForge.MediaFramework.Classes
{
    #region Using Directives

    using DirectShowLib;
    using System;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    #endregion

    /// <summary>
    /// The DirectShow-related helper functions.
    /// </summary>
    [Localizable(false)]
    public static class DSHelper
    {
        /// <summary>
        /// Calculate the number of pins on a filter.
        /// </summary>
        /// <param name="vSource">The base filter.</param>
        /// <param name="vDir">The direction of the pin.</param>
        /// <returns>Number of pins</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int GetPinCount(IBaseFilter vSource, PinDirection vDir)
        {
            IEnumPins enumpins = null;
            IPin[] pins = new IPin[1];
            int pinsFound = 0;

            // A null filter counts as having no pins, so the method returns zero rather than
            // throwing.
            if (vSource == null)
            {
                return 0;
            };

            // If EnumPins fails, the exception is thrown before the try block, when there is no
            // enumerator yet to release.
            DsError.ThrowExceptionForHR(vSource.EnumPins(out enumpins));

            try
            {
                // Next returns 0 (S_OK) only while it fetched a pin; S_FALSE at the end of the
                // list ends the loop.
                while (enumpins.Next(1, pins, IntPtr.Zero) == 0)
                {
                    PinDirection pPinDir;
                    DsError.ThrowExceptionForHR(pins[0].QueryDirection(out pPinDir));

                    if (pPinDir == vDir)
                    {
                        ++pinsFound;
                    }
                    Marshal.ReleaseComObject(pins[0]);
                }
            }
            finally
            {
                // The enumerator is released even when a failed HRESULT inside the loop throws.
                Marshal.ReleaseComObject(enumpins);
            }

            return pinsFound;
        }
    }
}
