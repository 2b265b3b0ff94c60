/*
 * Holds the attributes, enabled flag and numeric language value of one DVD subpicture stream as a
 * plain settable data holder built on the DirectShowLib DVD attribute type.
 */
#region Using Directives

using System.Runtime.CompilerServices;
using DirectShowLib;
using DirectShowLib.Dvd;


#endregion

namespace VisioForge.Controls.MediaInfo
{
    /// <summary>
    /// Video DVD subpicture stream class
    /// </summary>
    public class VFDVDSubpictureStream
    {
        public DvdSubpictureAttributes Attributes { [MethodImpl(MethodImplOptions.NoInlining)]
        get; [MethodImpl(MethodImplOptions.NoInlining)]
        set; }
        /// <summary>
        /// Starts as false until set.
        /// </summary>
        public bool IsSubpictureStreamEnabled { [MethodImpl(MethodImplOptions.NoInlining)]
        get; [MethodImpl(MethodImplOptions.NoInlining)]
        set; }
        /// <summary>
        /// Kept as a raw int and starts at 0 until set.
        /// </summary>
        public int Language { [MethodImpl(MethodImplOptions.NoInlining)]
        get; [MethodImpl(MethodImplOptions.NoInlining)]
        set; }

        /// <summary>
        /// Sets nothing, so callers must assign every property themselves.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public VFDVDSubpictureStream()
        {
        }
    }
}
