/*
 * Handler signature taking the sender and an XrefRedirectedEventArgs.
 */
namespace Teigha.DatabaseServices
{
	public delegate void XrefRedirectedEventHandler(object sender, XrefRedirectedEventArgs e);
}
