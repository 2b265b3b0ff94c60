namespace VisioForge.Shared.MFP
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The player slave's reset of the processor between two graphs.
    /// </summary>
    public partial class MFPVideoEffectsProcessor
    {
        /// <summary>
        /// Frees the merged logo layer; the next frame with a logo builds it anew.
        /// </summary>
        public void Clear()
        {
            if (this.logoLayer != IntPtr.Zero)
            {
                MFP.LayerFreed(this.logoLayer);
                Marshal.FreeCoTaskMem(this.logoLayer);
                this.logoLayer = IntPtr.Zero;
            }

            this.logoLayerSize = 0;
        }
    }
}
