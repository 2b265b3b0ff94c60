/*
 * Horizontal or vertical text attachment; AttachmentHorizontal is 0 and so the default.
 */
using Teigha.Runtime;

namespace Teigha.DatabaseServices
{
    [Wrapper("OdDbMLeaderStyle::TextAttachmentDirection")]
    public enum TextAttachmentDirection
    {
        AttachmentHorizontal,
        AttachmentVertical
    }
}
