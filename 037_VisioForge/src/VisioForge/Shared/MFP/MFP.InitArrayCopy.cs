namespace VisioForge.Shared.MFP
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// What the capture core calls besides: the helpers' start-up and the RGB24 to RGB32 copy of a
    /// managed frame.
    /// </summary>
    public static partial class MFP
    {
        /// <summary>
        /// Start-up of the frame helpers, called once by an engine's constructor; these managed
        /// helpers hold no state to set up.
        /// </summary>
        public static void Init()
        {
        }

        /// <summary>
        /// Copies a packed RGB24 frame into an RGB32 array (as <see cref="RGB24ToRGB32"/> does
        /// between native buffers).
        /// </summary>
        public static void RGB24ToRGB32AsArray(byte[] source, byte[] destination, int width, int height)
        {
            var src = GCHandle.Alloc(source, GCHandleType.Pinned);
            var dst = GCHandle.Alloc(destination, GCHandleType.Pinned);
            try
            {
                RGB24ToRGB32(src.AddrOfPinnedObject(), dst.AddrOfPinnedObject(), width, height);
            }
            finally
            {
                src.Free();
                dst.Free();
            }
        }
    }
}
