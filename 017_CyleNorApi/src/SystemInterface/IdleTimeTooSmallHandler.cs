/*
 * Internal callback raised with the CUdpSender when its idle time is too small.
 */
namespace CyleNor.Api.SystemInterface
{
    internal delegate void IdleTimeTooSmallHandler(CUdpSender p_Sender);
}
