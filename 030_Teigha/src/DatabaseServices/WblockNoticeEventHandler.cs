/*
 * Handler signature for wblock notice events, taking the sender and a WblockNoticeEventArgs.
 */
namespace Teigha.DatabaseServices
{
	public delegate void WblockNoticeEventHandler(object sender, WblockNoticeEventArgs e);
}
