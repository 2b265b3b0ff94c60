using System.Runtime.InteropServices;

using VisioForge.Shared.MFT;

namespace VisioForge.Shared.MFT
{
    /// <summary>
    /// ERROR_CALLBACK - callback for error messages
    /// </summary>
    /// <param name="handle">Handle instance</param>
    /// <param name="handle_id">Handle ID</param>
    /// <param name="level">Message level</param>
    /// <param name="text">Message text</param>
    public delegate int ERRORCALLBACK(
        [In] nint handle,
        [In] uint handle_id,
        LOG_LEVEL level,
        [MarshalAs(UnmanagedType.LPWStr)] string text);
}
