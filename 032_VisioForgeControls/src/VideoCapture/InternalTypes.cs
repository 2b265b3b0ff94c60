namespace VisioForge.Controls.VideoCapture
{
    /// <summary>
    /// Types the call-proxy pieces name and nothing else reads: <see cref="EntryInfo"/> is only the element type
    /// of a list whose entries VideoCaptureCore.EffectAndGraphProxies counts, so it has no members.
    /// </summary>
    internal static class InternalTypes
    {
        internal sealed class EntryInfo
        {
        }
    }
}
