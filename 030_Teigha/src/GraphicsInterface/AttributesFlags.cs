/*
 * Drawable attribute bits from 1 to 16384 that combine with OR; DrawableNone is 0.
 */
using Teigha.Runtime;

namespace Teigha.GraphicsInterface
{
    [Wrapper("SetAttributesFlags")]
    public enum AttributesFlags
    {
        DrawableNone = 0,
        DrawableIsAnEntity = 1,
        DrawableUsesNesting = 2,
        DrawableIsCompoundObject = 4,
        DrawableViewIndependentViewportDraw = 8,
        DrawableIsInvisible = 16,
        DrawableHasAttributes = 32,
        DrawableRegenTypeDependantGeometry = 64,
        /// <summary>
        /// DrawableIsDimension is 128 | 4 | 1 = 133 and includes the entity and compound bits. A
        /// test for it must check (flags &amp; 133) == 133, because any entity already passes a !=
        /// 0 test.
        /// </summary>
        DrawableIsDimension = 128 | 4 | 1,
        DrawableRegenDraw = 256,
        LastFlag = 16384,
    }
}
