/*
 * Handler signature for aborted xref sub-commands, taking an XrefSubCommandEventArgs.
 */
namespace Teigha.DatabaseServices
{
	public delegate void XrefSubCommandAbortedEventHandler(object sender, XrefSubCommandEventArgs e);
}
