using DirectShowLib;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace VisioForge.MediaFramework.Classes
{
    /// <summary>
    /// Class incapsulates Null Renderer filter for DirectShow graph
    /// </summary>
    public class DSNullRenderer : DSBaseFilter
    {
        private bool disposed = false;

        /// <summary>
        /// Create Null Renderer instance
        /// </summary>
        public DSNullRenderer(global::Serilog.ILogger logger = null)
            : base(logger)
        {
            Name = "Null Renderer";
        }

        // Destroys the object 
        protected override void Dispose(bool disposing)
        {
            // The flag stops a repeated Dispose from clearing twice; the base call still runs each
            // time.
            if (!disposed)
            {
                Clear(null);
                disposed = true;
            }
            base.Dispose(disposing);
        }
        
        /// <summary>
        /// Clear the instance (remove filter and assigned device)
        /// </summary>
        /// <param name="dllCache">DLLs cache</param>
        public new void Clear(List<IntPtr> dllCache)
        {
            // Hides the base method rather than overriding it; since it only forwards, both call
            // paths behave the same.
            base.Clear(dllCache);
        }

        /// <summary>
        /// Create and add Null Renderer into specified graph
        /// </summary>
        /// <param name="filterGraph">Filtes graph to add Null Renderer into</param>
        /// <returns>Returns true on success or false if failed</returns>
        public bool Init(IFilterGraph2 filterGraph)
        {
            Guid clsid = new Guid("C1F400A4-3F08-11d3-9F0B-006008039E37");

            // The filter is created from the class id above and named Null Renderer in the graph.
            return InitCLSID(filterGraph,
                new DSFilterInitInfo(clsid, "Null Renderer"));
        }
    }
}
