/*
 * Handler signature taking the sender and an XrefComandeeredEventArgs.
 */
namespace Teigha.DatabaseServices
{
	public delegate void XrefComandeeredEventHandler(object sender, XrefComandeeredEventArgs e);
}
