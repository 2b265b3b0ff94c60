// An obfuscated type of the player's: the element of the list whose count gives the main renderer's extra input
// pins (MediaPlayerCore.InitAndDispose creates the list, MediaPlayerCore_Render reads its count). Nothing reads an element.
namespace FifMCXM0DFQawfVcZY
{
    internal sealed class SSHERPaBH3XjVyN5a6
    {
    }
}
