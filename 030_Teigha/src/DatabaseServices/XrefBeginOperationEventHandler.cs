/*
 * Handler signature taking the sender and an XrefBeginOperationEventArgs.
 */
namespace Teigha.DatabaseServices
{
	public delegate void XrefBeginOperationEventHandler(object sender, XrefBeginOperationEventArgs e);
}
