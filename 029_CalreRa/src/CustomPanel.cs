using System.Windows.Forms;

namespace CalreRa
{
    /// <summary>
    /// Content panel that a tab shows.
    /// </summary>
    class CustomPanel : Panel
    {
    }
}
