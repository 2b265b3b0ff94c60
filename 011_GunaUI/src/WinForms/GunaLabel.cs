using System.Drawing;
using System.Windows.Forms;

namespace Guna.UI.WinForms
{
    // The library's label: a plain Label.
    [ToolboxBitmap(typeof(Label))]
    public class GunaLabel : Label
    {
    }
}
