using System;

namespace VisioForge.VideoFingerPrinting
{
    /// <summary>
    /// Native search state (VFPSearch), the counterpart of <see cref="VFPCompareData"/>.
    /// </summary>
    public struct VFPSearchData
    {
        /// <summary>
        /// Gets or sets data.
        /// </summary>
        public IntPtr Data { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="VFPSearchData"/> struct, sized in whole seconds.
        /// </summary>
        /// <param name="duration">The duration.</param>
        public VFPSearchData(TimeSpan duration)
        {
            this.Data = VFPAPI.VFPSearch_Init2((int)duration.TotalSeconds);
        }

        /// <summary>
        /// Frees resources.
        /// </summary>
        public void Free()
        {
            VFPAPI.VFPSearch_Clear(this.Data);
        }
    }
}
