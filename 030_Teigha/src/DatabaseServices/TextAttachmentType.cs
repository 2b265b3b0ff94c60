/*
 * Nine text attachment positions numbered 0 to 8 in declaration order, so AttachmentTopOfTop is 0
 * and the default, and AttachmentAllLine is 8.
 */
using Teigha.Runtime;

namespace Teigha.DatabaseServices
{
    [Wrapper("OdDbMLeaderStyle::TextAttachmentType")]
    public enum TextAttachmentType
    {
        AttachmentTopOfTop,
        AttachmentMiddleOfTop,
        AttachmentMiddle,
        AttachmentMiddleOfBottom,
        AttachmentBottomOfBottom,
        AttachmentBottomLine,
        AttachmentBottomOfTopLine,
        AttachmentBottomOfTop,
        AttachmentAllLine
    }
}
