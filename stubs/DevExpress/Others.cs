// Stand-in for DevExpress.XtraTreeList, XtraNavBar, XtraTab, XtraLayout and XtraSpellChecker,
// each on the plain WinForms control that does its work (TreeView, Panel of links, TabControl).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList.Columns
{
    public class TreeListColumn : Component
    {
        private bool visible;
        private int visibleIndex = -1;
        public string Name { get; set; }
        public string Caption { get; set; }
        public string FieldName { get; set; }
        public int Width { get; set; } = 75;
        public int MinWidth { get; set; }
        public FormatInfo Format { get; } = new FormatInfo();
        public bool Visible { get { return visible; } set { visible = value; if (value && visibleIndex < 0) visibleIndex = 0; } }
        public int VisibleIndex { get { return visibleIndex; } set { visibleIndex = value; visible = value >= 0; } }
        public int AbsoluteIndex { get; internal set; }
        public AppearanceObject AppearanceCell { get; } = new AppearanceObject();
        public AppearanceObject AppearanceHeader { get; } = new AppearanceObject();
    }

    public class TreeListColumnCollection : Collection<TreeListColumn>
    {
        public void AddRange(TreeListColumn[] columns) { foreach (var c in columns) Add(c); }
        protected override void InsertItem(int index, TreeListColumn item) { base.InsertItem(index, item); for (int i = 0; i < Count; i++) this[i].AbsoluteIndex = i; }
        public TreeListColumn this[string fieldName] { get { foreach (var c in this) if (c.FieldName == fieldName) return c; return null; } }
        public TreeListColumn ColumnByFieldName(string fieldName) { return this[fieldName]; }
    }
}

namespace DevExpress.XtraTreeList.Nodes
{
    /// <summary>A tree node holding one value per column; its text shows the visible columns' values.</summary>
    public class TreeListNode : TreeNode
    {
        private readonly List<object> values = new List<object>();
        internal TreeList Owner;
        public TreeListNode() { }
        internal TreeListNode(TreeList owner, object[] data) { Owner = owner; if (data != null) values.AddRange(data); UpdateText(); }
        public new TreeListNodes Nodes { get { return new TreeListNodes(base.Nodes); } }
        public TreeListNode ParentNode { get { return Parent as TreeListNode; } }
        public TreeList TreeList { get { return Owner; } }
        public int Id { get; internal set; }
        public bool HasChildren { get { return base.Nodes.Count > 0; } }
        public bool Expanded { get { return IsExpanded; } set { if (value) Expand(); else Collapse(); } }
        public bool Selected { get { return IsSelected; } }
        public object GetValue(int columnIndex) { return columnIndex >= 0 && columnIndex < values.Count ? values[columnIndex] : null; }
        public object GetValue(TreeListColumn column) { return column == null ? null : GetValue(column.AbsoluteIndex); }
        public object GetValue(string fieldName) { return Owner == null ? null : GetValue(Owner.Columns[fieldName]); }
        public string GetDisplayText(int columnIndex) { return Convert.ToString(GetValue(columnIndex)); }
        public string GetDisplayText(TreeListColumn column) { return column == null ? "" : column.Format.Format(GetValue(column)); }
        public void SetValue(int columnIndex, object value)
        {
            while (values.Count <= columnIndex) values.Add(null);
            values[columnIndex] = value;
            UpdateText();
        }
        public void SetValue(TreeListColumn column, object value) { if (column != null) SetValue(column.AbsoluteIndex, value); }
        internal void UpdateText()
        {
            if (Owner == null) { Text = values.Count > 0 ? Convert.ToString(values[0]) : ""; return; }
            var shown = new List<TreeListColumn>();
            foreach (var c in Owner.Columns) if (c.Visible) shown.Add(c);
            shown.Sort((a, b) => a.VisibleIndex.CompareTo(b.VisibleIndex));
            var parts = new List<string>();
            foreach (var c in shown) parts.Add(GetDisplayText(c));
            Text = shown.Count > 0 ? string.Join("    ", parts) : (values.Count > 0 ? Convert.ToString(values[0]) : "");
        }
    }

    public class TreeListNodes : IEnumerable<TreeListNode>
    {
        private readonly TreeNodeCollection nodes;
        internal TreeListNodes(TreeNodeCollection nodes) { this.nodes = nodes; }
        public int Count { get { return nodes.Count; } }
        public TreeListNode this[int index] { get { return index >= 0 && index < nodes.Count ? nodes[index] as TreeListNode : null; } }
        public int IndexOf(TreeListNode node) { return node == null ? -1 : nodes.IndexOf(node); }
        public TreeListNode FirstNode { get { return this[0]; } }
        public TreeListNode LastNode { get { return this[Count - 1]; } }
        internal TreeNodeCollection Inner { get { return nodes; } }
        public IEnumerator<TreeListNode> GetEnumerator() { foreach (TreeNode n in nodes) yield return n as TreeListNode; }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}

namespace DevExpress.XtraTreeList
{
    public class FocusedNodeChangedEventArgs : EventArgs
    {
        public FocusedNodeChangedEventArgs(TreeListNode oldNode, TreeListNode node) { OldNode = oldNode; Node = node; }
        public TreeListNode OldNode { get; private set; }
        public TreeListNode Node { get; private set; }
    }
    public delegate void FocusedNodeChangedEventHandler(object sender, FocusedNodeChangedEventArgs e);

    public class CustomDrawNodeCellEventArgs : EventArgs
    {
        public CustomDrawNodeCellEventArgs(Graphics graphics, Rectangle bounds, TreeListNode node, TreeListColumn column)
        { Graphics = graphics; Bounds = bounds; Node = node; Column = column; Appearance = new AppearanceObject(); CellText = node?.Text; }
        public Graphics Graphics { get; private set; }
        public Rectangle Bounds { get; private set; }
        public TreeListNode Node { get; private set; }
        public TreeListColumn Column { get; private set; }
        public AppearanceObject Appearance { get; private set; }
        public string CellText { get; set; }
        public bool Handled { get; set; }
    }
    public delegate void CustomDrawNodeCellEventHandler(object sender, CustomDrawNodeCellEventArgs e);

    public class TreeListOptionsView
    {
        internal TreeList Owner;
        private bool showRoot = true, showHorzLines = true;
        public bool ShowColumns { get; set; } = true;
        public bool ShowIndicator { get; set; } = true;
        public bool AutoWidth { get; set; } = true;
        public bool ShowRoot { get { return showRoot; } set { showRoot = value; if (Owner != null) Owner.ShowRootLines = value; } }
        public bool ShowHorzLines { get { return showHorzLines; } set { showHorzLines = value; } }
        public bool ShowVertLines { get; set; } = true;
        public bool ShowButtons { get; set; } = true;
    }
    public class TreeListOptionsBehavior { public bool Editable { get; set; } = true; public bool AllowIncrementalSearch { get; set; } }
    public class TreeListOptionsFind { public bool ExpandNodesOnIncrementalSearch { get; set; } public bool AlwaysVisible { get; set; } }
    public class TreeListOptionsSelection { public bool EnableAppearanceFocusedCell { get; set; } = true; public bool MultiSelect { get; set; } }

    public class TreeList : TreeView, ISupportInitialize
    {
        void ISupportInitialize.BeginInit() { } void ISupportInitialize.EndInit() { }
        private int nextId;
        private TreeListNode lastFocused;
        public TreeList()
        {
            HideSelection = false;
            FullRowSelect = true;
            OptionsView = new TreeListOptionsView { Owner = this };
        }
        public TreeListColumnCollection Columns { get; } = new TreeListColumnCollection();
        public new TreeListNodes Nodes { get { return new TreeListNodes(base.Nodes); } }
        public TreeListOptionsView OptionsView { get; private set; }
        public TreeListOptionsBehavior OptionsBehavior { get; } = new TreeListOptionsBehavior();
        public TreeListOptionsFind OptionsFind { get; } = new TreeListOptionsFind();
        public TreeListOptionsSelection OptionsSelection { get; } = new TreeListOptionsSelection();
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public object StateImageList { get; set; }
        public event FocusedNodeChangedEventHandler FocusedNodeChanged;
        public event CustomDrawNodeCellEventHandler CustomDrawNodeCell;

        public TreeListNode FocusedNode
        {
            get { return SelectedNode as TreeListNode; }
            set { SelectedNode = value; }
        }
        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            base.OnAfterSelect(e);
            var node = e.Node as TreeListNode;
            FocusedNodeChanged?.Invoke(this, new FocusedNodeChangedEventArgs(lastFocused, node));
            lastFocused = node;
        }
        public TreeListNode AppendNode(object nodeData, TreeListNode parentNode)
        {
            var node = new TreeListNode(this, nodeData as object[] ?? new[] { nodeData }) { Id = nextId++ };
            (parentNode == null ? base.Nodes : ((TreeNode)parentNode).Nodes).Add(node);
            return node;
        }
        public TreeListNode AppendNode(object nodeData, int parentNodeId)
        {
            return AppendNode(nodeData, parentNodeId < 0 ? null : FindNodeByID(parentNodeId));
        }
        public TreeListNode FindNodeByID(int id)
        {
            foreach (var n in AllNodes(base.Nodes)) if (n.Id == id) return n;
            return null;
        }
        private IEnumerable<TreeListNode> AllNodes(TreeNodeCollection nodes)
        {
            foreach (TreeNode n in nodes)
            {
                var t = n as TreeListNode;
                if (t != null) yield return t;
                foreach (var c in AllNodes(n.Nodes)) yield return c;
            }
        }
        public void ClearNodes() { base.Nodes.Clear(); lastFocused = null; }
        public void DeleteNode(TreeListNode node) { node?.Remove(); }
        public int GetNodeIndex(TreeListNode node) { return node == null ? -1 : node.Index; }
        public void SetNodeIndex(TreeListNode node, int index)
        {
            if (node == null) return;
            TreeNodeCollection owner = node.Parent == null ? base.Nodes : node.Parent.Nodes;
            bool selected = SelectedNode == node;
            owner.Remove(node);
            owner.Insert(Math.Max(0, Math.Min(index, owner.Count)), node);
            if (selected) SelectedNode = node;
        }
        public void BeginUnboundLoad() { BeginUpdate(); }
        public void EndUnboundLoad() { EndUpdate(); }
        public void MoveFirst() { if (base.Nodes.Count > 0) SelectedNode = base.Nodes[0]; }
        public void RefreshDataSource() { foreach (var n in AllNodes(base.Nodes)) n.UpdateText(); }
    }
}

namespace DevExpress.XtraNavBar
{
    public enum NavBarGroupStyle { Default, LargeIconsText, SmallIconsText, LargeIconsList, SmallIconsList, ControlContainer }

    public class NavBarLinkEventArgs : EventArgs
    {
        public NavBarLinkEventArgs(NavBarItemLink link) { Link = link; }
        public NavBarItemLink Link { get; private set; }
    }
    public delegate void NavBarLinkEventHandler(object sender, NavBarLinkEventArgs e);

    public class NavBarItemImageOptions
    {
        private readonly NavBarItem owner;
        internal NavBarItemImageOptions(NavBarItem owner) { this.owner = owner; }
        public int SmallImageIndex { get { return owner.SmallImageIndex; } set { owner.SmallImageIndex = value; } }
        public Image SmallImage { get; set; }
    }

    public class NavBarItem : Component
    {
        private string caption = "";
        private bool visible = true;
        private int smallImageIndex = -1;
        public NavBarItem() { ImageOptions = new NavBarItemImageOptions(this); }
        public NavBarItem(string caption) : this() { this.caption = caption; }
        internal NavBarControl Owner;
        public string Name { get; set; }
        public string Caption { get { return caption; } set { caption = value; Owner?.Rebuild(); } }
        public string Hint { get; set; }
        public bool Visible { get { return visible; } set { visible = value; Owner?.Rebuild(); } }
        public bool Enabled { get; set; } = true;
        public int SmallImageIndex { get { return smallImageIndex; } set { smallImageIndex = value; Owner?.Rebuild(); } }
        public NavBarItemImageOptions ImageOptions { get; private set; }
        public object Tag { get; set; }
        public event NavBarLinkEventHandler LinkClicked;
        internal void OnLinkClicked(NavBarItemLink link) { LinkClicked?.Invoke(this, new NavBarLinkEventArgs(link)); }
    }

    public class NavBarItemLink
    {
        public NavBarItemLink(NavBarItem item) { Item = item; }
        public NavBarItem Item { get; private set; }
        public string Caption { get { return Item.Caption; } }
    }

    public class NavLinkCollection : Collection<NavBarItemLink>
    {
        internal NavBarGroup Group;
        public void AddRange(NavBarItemLink[] links) { foreach (var l in links) Add(l); }
        public NavBarItemLink Add(NavBarItem item) { var l = new NavBarItemLink(item); Add(l); return l; }
        protected override void InsertItem(int index, NavBarItemLink item) { base.InsertItem(index, item); Group?.Owner?.Rebuild(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); Group?.Owner?.Rebuild(); }
    }

    public class NavBarGroup : Component
    {
        private string caption = "";
        public NavBarGroup() { ItemLinks = new NavLinkCollection { Group = this }; }
        public NavBarGroup(string caption) : this() { this.caption = caption; }
        internal NavBarControl Owner;
        public string Name { get; set; }
        public string Caption { get { return caption; } set { caption = value; Owner?.Rebuild(); } }
        public bool Expanded { get; set; } = true;
        public bool Visible { get; set; } = true;
        public NavBarGroupStyle GroupStyle { get; set; }
        public NavLinkCollection ItemLinks { get; private set; }
    }

    public class NavGroupCollection : Collection<NavBarGroup>
    {
        internal NavBarControl Owner;
        public void AddRange(NavBarGroup[] groups) { foreach (var g in groups) Add(g); }
        protected override void InsertItem(int index, NavBarGroup item) { item.Owner = Owner; base.InsertItem(index, item); Owner?.Rebuild(); }
    }

    public class NavItemCollection : Collection<NavBarItem>
    {
        internal NavBarControl Owner;
        public void AddRange(NavBarItem[] items) { foreach (var i in items) Add(i); }
        protected override void InsertItem(int index, NavBarItem item) { item.Owner = Owner; base.InsertItem(index, item); }
    }

    public class OptionsNavPane { public int ExpandedWidth { get; set; } = 150; public bool ShowExpandButton { get; set; } = true; public bool ShowOverflowPanel { get; set; } = true; }

    /// <summary>A side panel: each group's caption, then a link for each of its items.</summary>
    public class NavBarControl : Panel, ISupportInitialize
    {
        void ISupportInitialize.BeginInit() { } void ISupportInitialize.EndInit() { }
        private readonly FlowLayoutPanel flow = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoScroll = true };
        public NavBarControl()
        {
            Groups = new NavGroupCollection { Owner = this };
            Items = new NavItemCollection { Owner = this };
            Controls.Add(flow);
            Width = 150;
        }
        public NavGroupCollection Groups { get; private set; }
        public NavItemCollection Items { get; private set; }
        public NavBarGroup ActiveGroup { get; set; }
        public object SmallImages { get; set; }
        public bool ExplorerBarShowGroupButtons { get; set; }
        public bool StoreDefaultPaintStyleName { get; set; }
        public OptionsNavPane OptionsNavPane { get; } = new OptionsNavPane();
        public new BorderStyles BorderStyle
        {
            get { return base.BorderStyle == System.Windows.Forms.BorderStyle.None ? BorderStyles.NoBorder : BorderStyles.Default; }
            set { base.BorderStyle = value == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle; }
        }
        internal void Rebuild()
        {
            flow.SuspendLayout();
            flow.Controls.Clear();
            foreach (var g in Groups)
            {
                if (!g.Visible) continue;
                flow.Controls.Add(new Label { Text = g.Caption, Font = new Font(Font, FontStyle.Bold), AutoSize = true, Margin = new Padding(4, 8, 4, 4) });
                foreach (var link in g.ItemLinks)
                {
                    if (!link.Item.Visible) continue;
                    var l = new LinkLabel { Text = link.Caption, AutoSize = true, Margin = new Padding(22, 2, 4, 2), Tag = link };
                    var image = ImageCollection.GetImageListImage(SmallImages, link.Item.SmallImageIndex);
                    if (image != null) { l.Image = image; l.ImageAlign = ContentAlignment.MiddleLeft; l.Padding = new Padding(18, 0, 0, 0); }
                    var current = link;
                    l.LinkClicked += (s, e) => current.Item.OnLinkClicked(current);
                    flow.Controls.Add(l);
                }
            }
            flow.ResumeLayout();
        }
    }
}

namespace DevExpress.XtraTab
{
    public enum TabHeaderLocation { Top, Left, Right, Bottom }

    public class TabPageChangingEventArgs : CancelEventArgs
    {
        public TabPageChangingEventArgs(XtraTabPage prevPage, XtraTabPage page) { PrevPage = prevPage; Page = page; }
        public XtraTabPage PrevPage { get; private set; }
        public XtraTabPage Page { get; private set; }
    }
    public delegate void TabPageChangingEventHandler(object sender, TabPageChangingEventArgs e);

    public class TabPageChangedEventArgs : EventArgs
    {
        public TabPageChangedEventArgs(XtraTabPage prevPage, XtraTabPage page) { PrevPage = prevPage; Page = page; }
        public XtraTabPage PrevPage { get; private set; }
        public XtraTabPage Page { get; private set; }
    }
    public delegate void TabPageChangedEventHandler(object sender, TabPageChangedEventArgs e);

    public class XtraTabPage : TabPage
    {
        private bool pageVisible = true;
        private XtraTabControl hiddenFrom;
        private int hiddenIndex;
        public XtraTabPage() { }
        public XtraTabPage(string text) : base(text) { }
        /// <summary>A hidden page leaves its tab control and comes back at its old place.</summary>
        public bool PageVisible
        {
            get { return pageVisible; }
            set
            {
                if (pageVisible == value) return;
                pageVisible = value;
                if (!value)
                {
                    hiddenFrom = Parent as XtraTabControl;
                    if (hiddenFrom != null) { hiddenIndex = hiddenFrom.TabPages.IndexOf(this); hiddenFrom.TabPages.Remove(this); }
                }
                else if (hiddenFrom != null)
                {
                    hiddenFrom.TabPages.Insert(Math.Min(hiddenIndex, hiddenFrom.TabPages.Count), this);
                    hiddenFrom = null;
                }
            }
        }
        public bool PageEnabled { get { return Enabled; } set { Enabled = value; } }
        public Image Image { get; set; }
    }

    public class XtraTabControl : TabControl, ISupportInitialize
    {
        void ISupportInitialize.BeginInit() { } void ISupportInitialize.EndInit() { }
        private XtraTabPage previous;
        public event TabPageChangingEventHandler SelectedPageChanging;
        public event TabPageChangedEventHandler SelectedPageChanged;
        private bool selectingByCode;
        public XtraTabPage SelectedTabPage { get { return SelectedTab as XtraTabPage; } set { Select(value); } }
        public int SelectedTabPageIndex { get { return SelectedIndex; } set { Select(value >= 0 && value < TabPages.Count ? TabPages[value] as XtraTabPage : null); } }
        /// <summary>A page chosen by code is announced as one the user picks (Mono's tab control does so only once it has a window).</summary>
        private void Select(XtraTabPage page)
        {
            if (page == null || page == SelectedTab) return;
            var a = new TabPageChangingEventArgs(SelectedTabPage, page);
            SelectedPageChanging?.Invoke(this, a);
            if (a.Cancel) return;
            selectingByCode = true;
            SelectedTab = page;
            selectingByCode = false;
        }
        public TabHeaderLocation HeaderLocation
        {
            get { return Alignment == TabAlignment.Bottom ? TabHeaderLocation.Bottom : Alignment == TabAlignment.Left ? TabHeaderLocation.Left : Alignment == TabAlignment.Right ? TabHeaderLocation.Right : TabHeaderLocation.Top; }
            set { Alignment = value == TabHeaderLocation.Bottom ? TabAlignment.Bottom : value == TabHeaderLocation.Left ? TabAlignment.Left : value == TabHeaderLocation.Right ? TabAlignment.Right : TabAlignment.Top; }
        }
        /// <summary>The page being left: Mono's tab control has already moved SelectedTab to the new page when it raises Selecting.</summary>
        private XtraTabPage leaving;
        protected override void OnDeselecting(TabControlCancelEventArgs e)
        {
            base.OnDeselecting(e);
            leaving = e.TabPage as XtraTabPage;
        }
        protected override void OnSelecting(TabControlCancelEventArgs e)
        {
            base.OnSelecting(e);
            if (selectingByCode) return;
            var a = new TabPageChangingEventArgs(leaving, e.TabPage as XtraTabPage);
            SelectedPageChanging?.Invoke(this, a);
            e.Cancel = a.Cancel;
        }
        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            SelectedPageChanged?.Invoke(this, new TabPageChangedEventArgs(previous, SelectedTabPage));
            previous = SelectedTabPage;
        }
    }
}

namespace DevExpress.XtraLayout
{
    public class LayoutControl : Panel
    {
        public bool AllowCustomization { get; set; } = true;
    }
}

namespace DevExpress.XtraSpellChecker
{
    public enum SpellCheckMode { OnDemand, AsYouType }

    public class OptionsSpelling
    {
        public DefaultBoolean IgnoreUpperCaseWords { get; set; }
        public DefaultBoolean IgnoreMixedCaseWords { get; set; }
        public DefaultBoolean IgnoreWordsWithNumbers { get; set; }
        public DefaultBoolean IgnoreUri { get; set; }
        public DefaultBoolean IgnoreEmails { get; set; }
        public DefaultBoolean IgnoreRepeatedWords { get; set; }
    }

    public interface ISpellCheckerDictionary
    {
        CultureInfo Culture { get; set; }
        bool Contains(string word);
    }

    /// <summary>A word list in the OpenOffice/Hunspell .dic form (a count line, then one word a line, "/flags" after it).</summary>
    public class SpellCheckerOpenOfficeDictionary : ISpellCheckerDictionary
    {
        private HashSet<string> words;
        public string DictionaryPath { get; set; }
        public string GrammarPath { get; set; }
        public CultureInfo Culture { get; set; }
        public bool Loaded { get { return Load().Count > 0; } }
        private HashSet<string> Load()
        {
            if (words != null) return words;
            words = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            string path = DictionaryPath == null ? null : DictionaryPath.Replace('\\', Path.DirectorySeparatorChar);
            if (path == null || !File.Exists(path)) throw new FileNotFoundException("Dictionary not found", DictionaryPath);
            bool first = true;
            foreach (var line in File.ReadLines(path))
            {
                if (first) { first = false; int n; if (int.TryParse(line.Trim(), out n)) continue; }
                var w = line.Split('/')[0].Trim();
                if (w.Length > 0) words.Add(w);
            }
            return words;
        }
        public bool Contains(string word) { return Load().Contains(word); }
    }

    public class SpellCheckerDictionaryCollection : List<ISpellCheckerDictionary> { }

    /// <summary>Checks a control's words against the dictionaries and lists the unknown ones.</summary>
    public class SpellChecker : Component
    {
        private readonly Dictionary<Control, OptionsSpelling> options = new Dictionary<Control, OptionsSpelling>();
        public SpellChecker() { }
        public SpellChecker(IContainer container) { container?.Add(this); }
        public CultureInfo Culture { get; set; } = CultureInfo.CurrentCulture;
        public Control ParentContainer { get; set; }
        public SpellCheckMode SpellCheckMode { get; set; }
        public SpellCheckerDictionaryCollection Dictionaries { get; } = new SpellCheckerDictionaryCollection();
        public void SetShowSpellCheckMenu(Control control, bool show) { }
        public void SetSpellCheckerOptions(Control control, OptionsSpelling options) { this.options[control] = options; }

        /// <summary>Words of the text that no dictionary holds.</summary>
        public List<string> FindUnknownWords(string text)
        {
            var unknown = new List<string>();
            foreach (Match m in Regex.Matches(text ?? "", @"[\p{L}']+"))
            {
                string word = m.Value.Trim('\'');
                if (word.Length == 0 || unknown.Contains(word)) continue;
                bool known = false;
                foreach (var d in Dictionaries) if (d.Contains(word)) { known = true; break; }
                if (!known) unknown.Add(word);
            }
            return unknown;
        }

        public void Check(Control control)
        {
            var unknown = FindUnknownWords(control.Text);
            MessageBox.Show(unknown.Count == 0 ? "The spelling check is complete." : "Not in the dictionary:\n" + string.Join(", ", unknown), "Spelling");
        }
    }
}
