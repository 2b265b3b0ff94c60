/*
 * Six horizontal text modes numbered 0 to 5 in order, with TextLeft as 0.
 */
namespace Teigha.DatabaseServices
{
	[Teigha.Runtime.Wrapper("OdDb::TextHorzMode")]
	public enum TextHorizontalMode
	{
		TextLeft,
		TextCenter,
		TextRight,
		TextAlign,
		TextMid,
		TextFit
	}
}
