using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Falcon.Core.Entities;
using Falcon.Core.Interfaces.View;

namespace Falcon.Windows.Controls.Views
{
    /// <summary>
    /// The layers, each with its colour and a visibility tick; the selected row is the chosen layer.
    /// Add, Edit and Delete go to the presenter; for default layers a set of layers can be picked.
    /// </summary>
    public class LayerView : UserControl, ILayerView
    {
        private ListView LayersLV;
        private ComboBox DefaultsCB;
        private Button AddPB;
        private Button EditPB;
        private Button DeletePB;
        private bool _loading;

        public LayerView()
        {
            InitializeComponent();
        }

        private List<ViewLayer> _layers;

        /// <summary>The presenter pushes the layers again after an add, edit or delete: a shown list is refilled.</summary>
        public List<ViewLayer> Layers
        {
            get { return _layers; }
            set { _layers = value; if (LayersLV.Items.Count > 0) Initialize(); }
        }
        public bool DisplayDefaultsCombo { get; set; }
        public List<DefaultLayerType> DefaultLayerTypes { get; set; }
        public DefaultLayerType SelectedLayerType { get; set; }
        public event EventHandler AddLayer;
        public event EventHandler EditLayer;
        public event EventHandler DeleteLayer;
        public event EventHandler<VisibilityChangedArgs> VisibilityChanged;

        public ViewLayer SelectedLayer
        {
            get
            {
                return (ViewLayer)LayersLV.Items.Cast<ListViewItem>().FirstOrDefault(x => x.Selected)?.Tag ?? _selected;
            }
            set
            {
                _selected = value;
                foreach (ListViewItem item in LayersLV.Items) item.Selected = item.Tag == value;
            }
        }

        private ViewLayer _selected;

        public string Title
        {
            get { return "Layers"; }
        }

        public bool ValidateView()
        {
            return SelectedLayer != null;
        }

        public void Initialize()
        {
            _loading = true;
            LayersLV.Items.Clear();
            foreach (var layer in Layers ?? new List<ViewLayer>())
            {
                var item = new ListViewItem(layer.Name) { Tag = layer, Checked = layer.Visible, Selected = layer == _selected };
                item.SubItems.Add(layer.DXFColorCode);
                item.UseItemStyleForSubItems = false;
                item.SubItems[1].BackColor = layer.DrawColor;
                LayersLV.Items.Add(item);
            }
            DefaultsCB.Visible = DisplayDefaultsCombo;
            DefaultsCB.Items.Clear();
            if (DisplayDefaultsCombo && DefaultLayerTypes != null)
            {
                DefaultLayerTypes.ForEach(x => DefaultsCB.Items.Add(x));
                DefaultsCB.DisplayMember = "DisplayName";
                DefaultsCB.SelectedItem = SelectedLayerType;
            }
            _loading = false;
        }

        private void OnItemChecked(object sender, ItemCheckedEventArgs e)
        {
            if (_loading) return;
            var layer = (ViewLayer)e.Item.Tag;
            layer.Visible = e.Item.Checked;
            VisibilityChanged?.Invoke(this, new VisibilityChangedArgs(layer));
        }

        private void OnDefaultsChanged(object sender, EventArgs e)
        {
            if (DefaultsCB.SelectedItem != null) SelectedLayerType = (DefaultLayerType)DefaultsCB.SelectedItem;
        }

        private void InitializeComponent()
        {
            this.LayersLV = new ListView { Name = "LayersLV", View = View.Details, CheckBoxes = true, FullRowSelect = true, MultiSelect = false, HideSelection = false, Location = new Point(12, 40), Size = new Size(420, 280), Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Bottom | AnchorStyles.Right };
            this.LayersLV.Columns.Add("Layer", 300);
            this.LayersLV.Columns.Add("Color", 100);
            this.LayersLV.ItemChecked += this.OnItemChecked;
            this.DefaultsCB = new ComboBox { Name = "DefaultsCB", DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(12, 12), Size = new Size(200, 21) };
            this.DefaultsCB.SelectedIndexChanged += this.OnDefaultsChanged;
            this.AddPB = new Button { Name = "AddPB", Text = "Add", Location = new Point(442, 40), Size = new Size(90, 23), Anchor = AnchorStyles.Top | AnchorStyles.Right };
            this.EditPB = new Button { Name = "EditPB", Text = "Edit", Location = new Point(442, 70), Size = new Size(90, 23), Anchor = AnchorStyles.Top | AnchorStyles.Right };
            this.DeletePB = new Button { Name = "DeletePB", Text = "Delete", Location = new Point(442, 100), Size = new Size(90, 23), Anchor = AnchorStyles.Top | AnchorStyles.Right };
            this.AddPB.Click += (s, e) => AddLayer?.Invoke(this, EventArgs.Empty);
            this.EditPB.Click += (s, e) => EditLayer?.Invoke(this, EventArgs.Empty);
            this.DeletePB.Click += (s, e) => DeleteLayer?.Invoke(this, EventArgs.Empty);
            this.SuspendLayout();
            this.Name = "LayerView";
            this.Size = new Size(545, 330);
            this.Controls.AddRange(new Control[] { DefaultsCB, LayersLV, AddPB, EditPB, DeletePB });
            this.ResumeLayout(false);
        }
    }
}
