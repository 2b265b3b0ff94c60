/*
 * Handler signature taking the sender and an XrefPreXrefLockFileEventArgs.
 */
namespace Teigha.DatabaseServices
{
	public delegate void XrefPreXrefLockFileEventHandler(object sender, XrefPreXrefLockFileEventArgs e);
}
