using System;

namespace CyleNor.Api.SystemInterface
{
    /// <summary>
    /// Internal callback that reports an exception raised for a CUdpSender.
    /// </summary>
    internal delegate void ErrorHandler(CUdpSender p_Sender, Exception p_Exception);
}
