// Stand-in for MetroFramework's styled grid control: a plain DataGridView, whose cell indexer,
// RowCount and cell values are all its callers use.
using System.Windows.Forms;

namespace MetroFramework.Controls
{
    public class MetroGrid : DataGridView
    {
    }
}
