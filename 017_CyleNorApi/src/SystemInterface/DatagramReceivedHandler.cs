namespace CyleNor.Api.SystemInterface
{
    /// <summary>
    /// Internal callback that receives a datagram buffer from a CUdpSender together with a separate
    /// size.
    /// </summary>
    internal delegate void DatagramReceivedHandler(CUdpSender p_Sender, byte[] p_Buffer, int p_Size);
}
