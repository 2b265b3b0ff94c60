using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Falcon.Core.Entities;

namespace Falcon.Windows.Controls.Views
{
    /// <summary>
    /// The job's files with a tick for each one to include.
    /// </summary>
    public class JobFilesList : ListView
    {
        private List<ViewFile> _files = new List<ViewFile>();
        private bool _loading;

        public JobFilesList()
        {
            View = View.Details;
            CheckBoxes = true;
            FullRowSelect = true;
            Columns.Add("File", 260);
            Columns.Add("Type", 150);
        }

        public List<ViewFile> Files
        {
            get { return _files; }
            set
            {
                _loading = true;
                _files = value ?? new List<ViewFile>();
                Items.Clear();
                foreach (var file in _files)
                {
                    var item = new ListViewItem(file.FileName) { Tag = file, Checked = file.Export };
                    item.SubItems.Add(file.FileTypeDescription);
                    Items.Add(item);
                }
                _loading = false;
            }
        }

        protected override void OnItemChecked(ItemCheckedEventArgs e)
        {
            base.OnItemChecked(e);
            if (!_loading) ((ViewFile)e.Item.Tag).Export = e.Item.Checked;
        }
    }
}
