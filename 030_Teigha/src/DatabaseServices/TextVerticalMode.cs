/*
 * Four vertical text modes numbered 0 to 3, with TextBase as 0.
 */
namespace Teigha.DatabaseServices
{
	[Teigha.Runtime.Wrapper("OdDb::TextVertMode")]
	public enum TextVerticalMode
	{
		TextBase,
		TextBottom,
		TextVerticalMid,
		TextTop
	}
}
