// The element of the list whose count gives the main renderer's extra input pins (MediaPlayerCore.InitAndDispose
// creates the list, MediaPlayerCore_Render reads its count). Nothing reads an element.
namespace VisioForge.Controls.MediaPlayer
{
    internal sealed class ExtraRendererInputEntry
    {
    }
}
