/*
 * Handler for the start of an xref sub-command; it takes XrefVetoableSubCommandEventArgs rather
 * than the plain sub-command args.
 */
namespace Teigha.DatabaseServices
{
	public delegate void XrefSubCommandStartEventHandler(object sender, XrefVetoableSubCommandEventArgs e);
}
