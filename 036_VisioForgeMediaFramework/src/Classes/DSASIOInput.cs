/*
 * Wraps a DirectShow ASIO audio source filter. Init adds the filter to the graph by class id,
 * casts it to the ASIO source interface and passes that interface a source name derived from Name.
 * Clear and Dispose release the held objects before the base cleanup. GetDevices lists ASIO driver
 * names through NAudio without needing an instance.
 */
namespace VisioForge.MediaFramework.Classes
{
    #region References

    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    using DirectShowLib;

    using global::NAudio.Wave;

    using VisioForge.MediaFramework.Interfaces;
    using VisioForge.Shared.ASIO;
    
    #endregion
    /// <summary>
    /// Provides ASIO audio source.
    /// </summary>
    public partial class DSASIOInput : DSBaseFilter
    {
        /// <summary>
        /// Set after the first Dispose so Clear runs only once, while base.Dispose is still called
        /// on every Dispose.
        /// </summary>
        bool disposed;
        AsioOut asioOut;
        IVFASIOSourceFilter asioSource;

        #region IDisposable Implementation

        /// <summary>
        /// Do dispose.
        /// </summary>
        /// <param name="disposing">Is disposing.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            if (!disposed)
            {
                this.Clear();
                this.disposed = true;
            }

            base.Dispose(disposing);
        }
        #endregion

        /// <summary>
        /// Releases resources.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Clear()
        {
            // Exceptions from releasing either object are swallowed so that base.Clear still runs.
            try
            {
                if (this.asioOut != null)
                {
                    this.asioOut.Dispose();
                    this.asioOut = null;
                }

                if (this.asioSource != null)
                {
                    // The field is nulled right after release so a later Clear does not release
                    // the same COM reference twice.
                    Marshal.ReleaseComObject(this.asioSource);
                    this.asioSource = null;
                }
            }
            catch
            {
            }

            base.Clear();
        }

        /// <summary>
        /// Init filter.
        /// </summary>
        /// <param name="filterGraph">Filter graph.</param>
        /// <returns>Operation result.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Init(IFilterGraph2 filterGraph)
        {
            if (!this.InitCLSID(filterGraph, DSFilterInitInfoConsts.VFASIOAudioSource))
            {
                return false;
            }

            if (!this.InitASIOSource())
            {
                return false;
            }

            // Remove(0, 6) drops the first six characters, so "abcdefDevice" becomes "Device"; a
            // Name shorter than six characters throws.
            this.asioSource.SetSourceName(this.Name.Remove(0, 6));
            return true;
        }

        #region Implementation

        /// <summary>
        /// Initialize VFASIOSource filter.
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool InitASIOSource()
        {
            if (base.Filter == null)
            {
                return false;
            }
            // The "as" cast yields null when the filter lacks the interface, so Init returns false
            // instead of throwing.
            this.asioSource = base.Filter as IVFASIOSourceFilter;
            return (this.asioSource != null);
        }

        /// <summary>
        /// Get devices list.
        /// </summary>
        /// <returns>devices list.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<string> GetDevices()
        {
            List<string> ret = new List<string>();
            string[] driverNames = AsioOut.GetDriverNames();
            int i = 0;
            // Copies each driver name in order; with no drivers installed the returned list is
            // empty.
            for (i = 0; i < driverNames.Length; i++)
            {
                string driverName = driverNames[i];
                ret.Add(driverName);
            }
            return ret;
        }
        #endregion
    }
}
