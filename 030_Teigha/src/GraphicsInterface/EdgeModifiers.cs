/*
 * Edge modifier bits from 0x01 to 0x80 that combine with OR; None is 0.
 */
namespace Teigha.GraphicsInterface
{
    public enum EdgeModifiers
    {
        None = 0x00,
        Overhang = 0x01,
        Jitter = 0x02,
        Width = 0x04,
        HaloGap = 0x10,
        Linetype = 0x20,
        AlwaysOnTop = 0x40,
        Opacity = 0x80,
        /// <summary>
        /// Color 0x08 is declared last but fills the bit between Width 0x04 and HaloGap 0x10.
        /// </summary>
        Color = 0x08,
    }
}
