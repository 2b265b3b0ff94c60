// Stands in for WindowsMediaLib's writer network sink, which the WMV output streams through. The Windows
// Media Format runtime is absent here: a plain declaration.
using System.Runtime.InteropServices;

namespace WindowsMediaLib
{
    [Guid("96406BE7-2B2B-11d3-B36B-00C04F6108FF")]
    public interface IWMWriterNetworkSink
    {
        [PreserveSig]
        int Close();
    }
}
