using System;
using System.Runtime.InteropServices;

using DirectShowLib;

using VisioForge.MediaFramework.Interfaces;

namespace VisioForge.MediaFramework.Classes
{
    /// <summary>
    /// SampleGrabberVF filter for video grabbers.
    /// </summary>
    /// <remarks>
    /// <para>This class allows working with VisioForge SampleGrabber filter. You could use it to grab
    /// video and audio frames from media samples (if you have SampleGrabber enabled).</para>
    /// </remarks>
    public class DSSampleGrabberVF : DSBaseFilter
    {
        #region Variables

        /// <summary>
        /// Held in a field so the delegate passed to the native filter stays reachable; if only a
        /// local held it, the garbage collector could reclaim it while the filter still calls it.
        /// </summary>
        private BufferVFCB func_call_back;
        private bool interfaceAvailable;
        private IVFSGCallback iface;
        private bool disposed;

        #endregion

        #region Properties

        /// <summary>
        /// Gets interface of the filter.
        /// </summary>
        public IVFSGCallback Intf { get { return iface; } }

        /// <summary>
        /// Gets a value indicating whether interface available.
        /// </summary>
        public bool IntfAvailable { get { return interfaceAvailable; } }

        /// <summary>
        /// Gets or sets the source name.
        /// </summary>
        public string SourceName { get; set; }

        #endregion

        #region Events

        public event EventHandler<SampleGrabberBufferVFEventArgs> OnBufferCB;

        #endregion

        #region Private methods

        /// <summary>
        /// Clear runs once, guarded by the disposed flag, even when disposing is false; the base
        /// dispose still runs on every call.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!disposed)
            {
                Clear();

                disposed = true;
            }

            base.Dispose(disposing);
        }

        #endregion

        #region Public methods

        public void Clear()
        {
            if (iface != null)
            {
                try
                {
                    // The callback is detached before the filter is released so the filter stops
                    // calling into managed code; failures are ignored so that releasing still
                    // proceeds.
                    iface.set_sg_callback(null);
                }
                catch
                {
                }

                try
                {
                    // The filter is released here only when the callback interface was obtained;
                    // otherwise cleanup is left to base.Clear.
                    if (Filter != null)
                    {
                        Marshal.ReleaseComObject(Filter);
                        Filter = null;
                    }
                }
                catch
                {
                }
            }

            interfaceAvailable = false;
            base.Clear();
        }

        /// <summary>
        /// Init only creates the filter in the graph; InitIntf must be called afterwards to hook up
        /// frame delivery.
        /// </summary>
        public bool Init(IFilterGraph2 filterGraph)
        {
            // sample grabber class id {5A12C7AC-4BF2-4CF0-A08E-E0EE43CDA448};
            var guid = new Guid("5A12C7AC-4BF2-4CF0-A08E-E0EE43CDA448");
            return InitCLSID(filterGraph,
                             new DSFilterInitInfo(guid, "VisioForge Sample Grabber"));
        }

        /// <summary>
        /// Returns false and leaves no callback set when the filter does not expose IVFSGCallback,
        /// for example when Init failed and Filter is null.
        /// </summary>
        public bool InitIntf()
        {
            iface = Filter as IVFSGCallback;

            if (iface != null)
            {
                func_call_back = BufferCB;
                iface.set_sg_callback(func_call_back);

                interfaceAvailable = true;
                return true;
            }

            interfaceAvailable = false;
            return false;
        }

        public void FillMediaType()
        {
        }

        /// <summary>
        /// Called by the filter for each media sample. It always returns 0 and never changes
        /// frameUpdate, so listeners can only read the buffer. The buffer pointer is passed on as
        /// is, without copying, so handlers should read it before returning.
        /// </summary>
        public int BufferCB(IntPtr handle, uint handle_id, IntPtr buffer, int bufferLen, long startTime, long stopTime, ref bool frameUpdate)
        {
            if (OnBufferCB != null)
            {
                OnBufferCB(this, new SampleGrabberBufferVFEventArgs(buffer, bufferLen, startTime, stopTime));
            }
            return 0;
        }

        #endregion
    }
}
