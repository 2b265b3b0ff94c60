using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Falcon.Windows.Controls.Views
{
    /// <summary>
    /// One tab per category, each with a property grid over the distinct objects that collect that
    /// category's values.
    /// </summary>
    public class SettingsPages : TabControl
    {
        public void Load(IEnumerable<KeyValuePair<string, IEnumerable<object>>> categories)
        {
            TabPages.Clear();
            foreach (var category in categories)
            {
                var page = new TabPage(category.Key) { Name = category.Key };
                var grid = new PropertyGrid { Dock = DockStyle.Fill, ToolbarVisible = false, PropertySort = PropertySort.NoSort };
                var instances = category.Value.Distinct().ToArray();
                if (instances.Length == 1) grid.SelectedObject = instances[0];
                else grid.SelectedObjects = instances;
                page.Controls.Add(grid);
                TabPages.Add(page);
            }
        }

        public void Select(string category)
        {
            var page = TabPages.Cast<TabPage>().FirstOrDefault(x => x.Text == category);
            if (page != null) SelectedTab = page;
        }
    }
}
