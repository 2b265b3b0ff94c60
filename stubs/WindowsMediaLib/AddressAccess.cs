// Stands in for WindowsMediaLib's access list and client list of the writer network sink, which the editor's
// WMV network streaming reads and sets. The Windows Media Format runtime is absent here: plain declarations,
// with only the members the editor calls.
using System.Runtime.InteropServices;
using System.Text;

namespace WindowsMediaLib
{
    public enum AEType
    {
        Exclude = 0,
        Include = 1,
    }

    [Guid("65a83fc2-3e98-4d4d-81b5-2a742886b33d")]
    public interface IWMAddressAccess2
    {
        [PreserveSig]
        int GetAccessEntryCount(AEType aeType, out int pcEntries);

        [PreserveSig]
        int RemoveAccessEntry(AEType aeType, int dwEntryNum);

        [PreserveSig]
        int AddAccessEntryEx(AEType aeType, [MarshalAs(UnmanagedType.BStr)] string bstrAddress, [MarshalAs(UnmanagedType.BStr)] string bstrMask);
    }

    [Guid("4091571e-4701-4593-bb3d-d5f5f0c74246")]
    public interface IWMClientConnections2
    {
        [PreserveSig]
        int GetClientCount(out int pcClients);

        [PreserveSig]
        int GetClientInfo(int dwClientNum, StringBuilder pwszNetworkAddress, ref int pcchNetworkAddress, StringBuilder pwszPort, ref int pcchPort, StringBuilder pwszDNSName, ref int pcchDNSName);
    }
}
