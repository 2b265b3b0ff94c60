using System.Windows.Forms;

namespace CalreRa
{
    /// <summary>
    /// Title label of a custom element.
    /// </summary>
    class CustomLabel : Label
    {
    }
}
