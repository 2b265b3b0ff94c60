// Stand-in for DevExpress.XtraBars: bar items and bars that the BarManager turns into a MenuStrip,
// ToolStrips and a StatusStrip in the form's dock controls; popup menus are ContextMenuStrips.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars
{
    public enum BarDockStyle { None, Left, Top, Right, Bottom, Standalone }
    [Flags] public enum BarCanDockStyle { None = 0, Floating = 1, Left = 2, Top = 4, Right = 8, Bottom = 16, Standalone = 32, All = 63 }
    public enum BarItemVisibility { Always, Never, OnlyInCustomizing, OnlyInRuntime }
    public enum BarItemPaintStyle { Standard, Caption, CaptionInMenu, CaptionGlyph }
    public enum BarStaticItemSize { None, Content, Spring }
    public enum BarButtonStyle { Default, Check, DropDown, CheckDropDown }
    [Flags] public enum BarLinkUserDefines { None = 0, Caption = 1, PaintStyle = 2, Width = 4, KeyTip = 8, Glyph = 16 }

    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item, BarItemLink link) { Item = item; Link = link; }
        public BarItem Item { get; private set; }
        public BarItemLink Link { get; private set; }
    }
    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class BarShortcut
    {
        public BarShortcut(Keys key) { Key = key; }
        public Keys Key { get; private set; }
        public static BarShortcut Empty { get; } = new BarShortcut(Keys.None);
    }

    public class BarManagerCategory
    {
        public BarManagerCategory() { }
        public BarManagerCategory(string name, Guid guid) { Name = name; Guid = guid; }
        public string Name { get; set; }
        public Guid Guid { get; set; }
    }

    public class BarItemImageOptions
    {
        private readonly BarItem owner;
        internal BarItemImageOptions(BarItem owner) { this.owner = owner; }
        public int ImageIndex { get { return owner.ImageIndex; } set { owner.ImageIndex = value; } }
        public Image Image { get { return owner.Glyph; } set { owner.Glyph = value; } }
        public int LargeImageIndex { get; set; } = -1;
    }

    /// <summary>One place where an item shows: on a bar, in a sub menu or in a popup menu.</summary>
    public class BarItemLink
    {
        private string userCaption;
        internal BarItemLink(BarItem item, bool beginGroup) { Item = item; BeginGroup = beginGroup; }
        public BarItem Item { get; private set; }
        public bool BeginGroup { get; set; }
        public bool Visible { get; set; } = true;
        internal ToolStripItem View;
        public string UserCaption
        {
            get { return userCaption ?? Item.Caption; }
            set { userCaption = value; if (View != null) View.Text = value; }
        }
        public string Caption { get { return UserCaption; } }
    }

    public class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem item) : this(item, false) { }
        public LinkPersistInfo(BarItem item, bool beginGroup) { Item = item; BeginGroup = beginGroup; }
        public LinkPersistInfo(BarLinkUserDefines userDefines, BarItem item, bool beginGroup) : this(item, beginGroup) { UserDefines = userDefines; }
        public LinkPersistInfo(BarLinkUserDefines userDefines, BarItem item, string userCaption, bool beginGroup, bool visible, bool userVisible, int userWidth, string userGlyph) : this(item, beginGroup)
        { UserDefines = userDefines; UserCaption = userCaption; UserWidth = userWidth; }
        public LinkPersistInfo(BarLinkUserDefines userDefines, bool beginGroup, BarItem item, bool mostRecentlyUsed) : this(item, beginGroup) { UserDefines = userDefines; }
        public LinkPersistInfo(BarLinkUserDefines userDefines, BarItem item, bool beginGroup, BarItemPaintStyle paintStyle) : this(item, beginGroup) { UserDefines = userDefines; UserPaintStyle = paintStyle; }
        public LinkPersistInfo(BarLinkUserDefines userDefines, BarItem item, BarItemPaintStyle paintStyle) : this(item, false) { UserDefines = userDefines; UserPaintStyle = paintStyle; }
        public LinkPersistInfo(BarLinkUserDefines userDefines, BarItem item, string userCaption, bool beginGroup, bool visible, bool userVisible, int userWidth) : this(item, beginGroup) { UserDefines = userDefines; UserCaption = userCaption; UserWidth = userWidth; }
        public LinkPersistInfo(BarLinkUserDefines userDefines, BarItem item, string userCaption, bool beginGroup, bool visible, bool userVisible, int userWidth, string keyTip, BarItemPaintStyle paintStyle) : this(item, beginGroup) { UserDefines = userDefines; UserCaption = userCaption; UserWidth = userWidth; UserPaintStyle = paintStyle; }
        public LinkPersistInfo(BarLinkUserDefines userDefines, BarItem item, string userCaption, bool beginGroup) : this(item, beginGroup) { UserDefines = userDefines; UserCaption = userCaption; }
        public LinkPersistInfo(BarLinkUserDefines userDefines, BarItem item, int userWidth) : this(item, false) { UserDefines = userDefines; UserWidth = userWidth; }
        public LinkPersistInfo(BarLinkUserDefines userDefines, BarItem item, string userCaption, bool beginGroup, bool visible, int userWidth) : this(item, beginGroup) { UserDefines = userDefines; UserCaption = userCaption; UserWidth = userWidth; }
        public BarItem Item { get; private set; }
        public bool BeginGroup { get; set; }
        public BarLinkUserDefines UserDefines { get; set; }
        public string UserCaption { get; set; }
        public int UserWidth { get; set; }
        public BarItemPaintStyle UserPaintStyle { get; set; }
        internal BarItemLink Link;
        internal BarItemLink GetLink()
        {
            if (Link == null)
            {
                Link = new BarItemLink(Item, BeginGroup);
                if ((UserDefines & BarLinkUserDefines.Caption) != 0 && UserCaption != null) Link.UserCaption = UserCaption;
            }
            return Link;
        }
    }

    /// <summary>The links of a bar, sub menu or popup menu; a change rebuilds the strips.</summary>
    public class LinksInfo : Collection<LinkPersistInfo>
    {
        internal event EventHandler Changed;
        public void AddRange(LinkPersistInfo[] links) { foreach (var l in links) base.InsertItem(Count, l); Changed?.Invoke(this, EventArgs.Empty); }
        protected override void InsertItem(int index, LinkPersistInfo item) { base.InsertItem(index, item); Changed?.Invoke(this, EventArgs.Empty); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); Changed?.Invoke(this, EventArgs.Empty); }
        protected override void ClearItems() { base.ClearItems(); Changed?.Invoke(this, EventArgs.Empty); }
        internal BarItemLink Add(BarItem item)
        {
            var info = new LinkPersistInfo(item);
            Add(info);
            return info.GetLink();
        }
        internal List<BarItemLink> Links
        {
            get { var list = new List<BarItemLink>(); foreach (var i in this) if (i.Item != null) list.Add(i.GetLink()); return list; }
        }
    }

    public class BarItemLinkCollection : List<BarItemLink> { }

    public class BarItem : Component
    {
        private string caption = "";
        private bool enabled = true;
        private BarItemVisibility visibility;
        private int imageIndex = -1;
        private Image glyph;
        private string hint;
        internal readonly List<ToolStripItem> Views = new List<ToolStripItem>();
        public BarItem() { ImageOptions = new BarItemImageOptions(this); }
        public string Name { get; set; }
        public int Id { get; set; }
        public object Tag { get; set; }
        public BarManager Manager { get; set; }
        public BarItemImageOptions ImageOptions { get; private set; }
        public SuperToolTip SuperTip { get; set; }
        public BarItemPaintStyle PaintStyle { get; set; }
        public BarShortcut ItemShortcut { get; set; }
        public string ShortcutKeyDisplayString { get; set; }
        public BorderStyles Border { get; set; }
        public int CategoryGuid { get; set; }
        public BarManagerCategory Category { get; set; }
        public event ItemClickEventHandler ItemClick;
        public virtual string Caption { get { return caption; } set { caption = value ?? ""; foreach (var v in Views) v.Text = caption; } }
        public bool Enabled { get { return enabled; } set { enabled = value; foreach (var v in Views) v.Enabled = value; } }
        public BarItemVisibility Visibility
        {
            get { return visibility; }
            set { visibility = value; foreach (var v in Views) v.Visible = value != BarItemVisibility.Never; }
        }
        public string Hint { get { return hint; } set { hint = value; foreach (var v in Views) v.ToolTipText = value; } }
        public int ImageIndex { get { return imageIndex; } set { imageIndex = value; foreach (var v in Views) v.Image = GetImage(); } }
        public Image Glyph { get { return glyph; } set { glyph = value; foreach (var v in Views) v.Image = GetImage(); } }
        internal Image GetImage()
        {
            if (glyph != null) return glyph;
            if (imageIndex < 0 || Manager == null || Manager.Images == null) return null;
            return ImageCollection.GetImageListImage(Manager.Images, imageIndex);
        }
        public void PerformClick() { OnClick(null); }
        protected internal virtual void OnClick(BarItemLink link) { ItemClick?.Invoke(this, new ItemClickEventArgs(this, link)); }

        /// <summary>The tool strip item that shows this item on a bar (inMenu false) or in a menu.</summary>
        internal virtual ToolStripItem CreateView(BarItemLink link, bool inMenu)
        {
            ToolStripItem v = inMenu ? (ToolStripItem)new ToolStripMenuItem() : new ToolStripButton();
            Setup(v, link);
            if (!inMenu && PaintStyle == BarItemPaintStyle.CaptionInMenu && GetImage() != null) v.DisplayStyle = ToolStripItemDisplayStyle.Image;
            var mi = v as ToolStripMenuItem;
            if (mi != null && ItemShortcut != null && ItemShortcut.Key != Keys.None)
            {
                try { mi.ShortcutKeys = ItemShortcut.Key; } catch (Exception) { }
                mi.ShortcutKeyDisplayString = ShortcutKeyDisplayString;
            }
            v.Click += (s, e) => OnClick(link);
            return v;
        }
        protected void Setup(ToolStripItem v, BarItemLink link)
        {
            v.Text = link != null ? link.UserCaption : Caption;
            v.Enabled = Enabled;
            v.Visible = Visibility != BarItemVisibility.Never;
            v.ToolTipText = Hint ?? SuperTip?.ToString();
            v.Image = GetImage();
            v.Name = Name;
            v.Tag = this;
            Views.Add(v);
            if (link != null) link.View = v;
        }
    }

    public class BarButtonItem : BarItem
    {
        public BarButtonItem() { }
        public BarButtonItem(BarManager manager, string caption) { Caption = caption; manager?.Items.Add(this); }
        public BarButtonItem(BarManager manager, string caption, int imageIndex) : this(manager, caption) { ImageIndex = imageIndex; }
        public BarButtonStyle ButtonStyle { get; set; }
        public PopupMenu DropDownControl { get; set; }
        public bool ActAsDropDown { get; set; }
        public bool Down { get; set; }
        public bool AllowAllUp { get; set; }
        public int GroupIndex { get; set; }
        internal override ToolStripItem CreateView(BarItemLink link, bool inMenu)
        {
            if (!inMenu && DropDownControl != null)
            {
                var split = new ToolStripSplitButton();
                Setup(split, link);
                split.ButtonClick += (s, e) => { if (ActAsDropDown) split.ShowDropDown(); else OnClick(link); };
                split.DropDownOpening += (s, e) => DropDownControl.Fill(split.DropDownItems);
                split.DropDownItems.Add(new ToolStripMenuItem(""));
                return split;
            }
            return base.CreateView(link, inMenu);
        }
    }

    public class BarCheckItem : BarItem
    {
        private bool isChecked;
        public BarCheckItem() { }
        public BarCheckItem(BarManager manager, bool check) { isChecked = check; manager?.Items.Add(this); }
        public int GroupIndex { get; set; }
        public event ItemClickEventHandler CheckedChanged;
        public bool Checked
        {
            get { return isChecked; }
            set
            {
                if (isChecked == value) return;
                isChecked = value;
                foreach (var v in Views)
                {
                    if (v is ToolStripMenuItem) ((ToolStripMenuItem)v).Checked = value;
                    if (v is ToolStripButton) ((ToolStripButton)v).Checked = value;
                }
                CheckedChanged?.Invoke(this, new ItemClickEventArgs(this, null));
            }
        }
        public bool BindableChecked { get { return Checked; } set { Checked = value; } }
        protected internal override void OnClick(BarItemLink link)
        {
            Checked = !Checked;
            base.OnClick(link);
        }
        internal override ToolStripItem CreateView(BarItemLink link, bool inMenu)
        {
            var v = base.CreateView(link, inMenu);
            if (v is ToolStripMenuItem) ((ToolStripMenuItem)v).Checked = isChecked;
            if (v is ToolStripButton) ((ToolStripButton)v).Checked = isChecked;
            return v;
        }
    }

    public class BarStaticItem : BarItem
    {
        public BarStaticItemSize AutoSize { get; set; } = BarStaticItemSize.Content;
        public int Width { get; set; }
        public Size Size { get; set; }
        public StringAlignment TextAlignment { get; set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        internal override ToolStripItem CreateView(BarItemLink link, bool inMenu)
        {
            var v = new ToolStripStatusLabel();
            Setup(v, link);
            v.Spring = AutoSize == BarStaticItemSize.Spring;
            v.TextAlign = TextAlignment == StringAlignment.Far ? ContentAlignment.MiddleRight : TextAlignment == StringAlignment.Center ? ContentAlignment.MiddleCenter : ContentAlignment.MiddleLeft;
            if (AutoSize == BarStaticItemSize.None && Width > 0) { v.AutoSize = false; v.Width = Width; }
            return v;
        }
    }

    /// <summary>An editor on a bar: a text box or drop-down list after its caption.</summary>
    public class BarEditItem : BarItem
    {
        private object editValue;
        private readonly List<ToolStripComboBox> boxes = new List<ToolStripComboBox>();
        public RepositoryItem Edit { get; set; }
        public int Width { get; set; } = 100;
        public event EventHandler EditValueChanged;
        public object EditValue
        {
            get { return editValue; }
            set
            {
                if (Equals(editValue, value)) return;
                editValue = value;
                foreach (var b in boxes) if (b.Text != Convert.ToString(value)) b.Text = Convert.ToString(value);
                EditValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }
        internal override ToolStripItem CreateView(BarItemLink link, bool inMenu)
        {
            var box = new ToolStripComboBox();
            Setup(box, link);
            box.Text = Convert.ToString(editValue);
            box.AutoSize = false;
            box.Width = Width;
            var combo = Edit as RepositoryItemComboBox;
            if (combo != null)
            {
                foreach (var i in combo.Items) box.Items.Add(i);
                if (combo.TextEditStyle != TextEditStyles.Standard) box.DropDownStyle = ComboBoxStyle.DropDownList;
            }
            else if (Edit is RepositoryItemColorEdit)
            {
                box.DropDownStyle = ComboBoxStyle.DropDownList;
                foreach (KnownColor c in Enum.GetValues(typeof(KnownColor))) if (!Color.FromKnownColor(c).IsSystemColor) box.Items.Add(Color.FromKnownColor(c).Name);
                box.SelectedIndexChanged += (s, e) => EditValue = Color.FromName((string)box.SelectedItem);
                boxes.Add(box);
                return box;
            }
            box.TextChanged += (s, e) => EditValue = box.Text;
            box.SelectedIndexChanged += (s, e) => EditValue = box.SelectedItem;
            boxes.Add(box);
            return box;
        }
    }

    public class BarSubItem : BarItem
    {
        public BarSubItem()
        {
            LinksPersistInfo = new LinksInfo();
            LinksPersistInfo.Changed += (s, e) => RefreshViews();
        }
        public BarSubItem(BarManager manager, string caption) : this() { Caption = caption; manager?.Items.Add(this); }
        public LinksInfo LinksPersistInfo { get; private set; }
        public BarItemLinkCollection ItemLinks { get { var c = new BarItemLinkCollection(); c.AddRange(LinksPersistInfo.Links); return c; } }
        public BarItemLink AddItem(BarItem item) { return LinksPersistInfo.Add(item); }
        public void ClearLinks() { LinksPersistInfo.Clear(); }
        private void RefreshViews()
        {
            foreach (var v in Views)
            {
                var d = v as ToolStripDropDownItem;
                if (d != null) FillMenu(d.DropDownItems, LinksPersistInfo.Links);
            }
        }
        internal static void FillMenu(ToolStripItemCollection items, List<BarItemLink> links)
        {
            items.Clear();
            foreach (var link in links)
            {
                if (link.BeginGroup && items.Count > 0) items.Add(new ToolStripSeparator());
                items.Add(link.Item.CreateView(link, true));
            }
        }
        internal override ToolStripItem CreateView(BarItemLink link, bool inMenu)
        {
            ToolStripDropDownItem v = inMenu ? (ToolStripDropDownItem)new ToolStripMenuItem() : new ToolStripDropDownButton();
            Setup(v, link);
            FillMenu(v.DropDownItems, LinksPersistInfo.Links);
            v.Click += (s, e) => OnClick(link);
            return v;
        }
    }

    public class BarLinkContainerItem : BarSubItem { }

    /// <summary>The list of the form's open MDI children, one menu entry each.</summary>
    public class BarMdiChildrenListItem : BarItem
    {
        internal override ToolStripItem CreateView(BarItemLink link, bool inMenu)
        {
            var v = new ToolStripMenuItem();
            Setup(v, link);
            v.DropDownItems.Add(new ToolStripMenuItem(""));
            v.DropDownOpening += (s, e) =>
            {
                v.DropDownItems.Clear();
                Form form = Manager?.Form as Form;
                if (form == null) return;
                foreach (Form child in form.MdiChildren)
                {
                    Form c = child;
                    var mi = new ToolStripMenuItem(c.Text) { Checked = c == form.ActiveMdiChild };
                    mi.Click += (o, a) => c.Activate();
                    v.DropDownItems.Add(mi);
                }
            };
            return v;
        }
    }

    public class OptionsBar
    {
        public bool AllowQuickCustomization { get; set; } = true;
        public bool DisableCustomization { get; set; }
        public bool DrawDragBorder { get; set; } = true;
        public bool DrawSizeGrip { get; set; }
        public bool MultiLine { get; set; }
        public bool UseWholeRow { get; set; }
        public bool AllowDelete { get; set; }
    }

    public class Bar
    {
        public Bar() { LinksPersistInfo = new LinksInfo(); LinksPersistInfo.Changed += (s, e) => Manager?.RebuildBar(this); }
        public Bar(BarManager manager, string name) : this() { BarName = name; Text = name; manager?.Bars.Add(this); }
        public string BarName { get; set; }
        public string Text { get; set; }
        public bool Visible { get; set; } = true;
        public BarDockStyle DockStyle { get; set; } = BarDockStyle.Top;
        public BarCanDockStyle CanDockStyle { get; set; } = BarCanDockStyle.All;
        public int DockCol { get; set; }
        public int DockRow { get; set; }
        public Point FloatLocation { get; set; }
        public Size FloatSize { get; set; }
        public OptionsBar OptionsBar { get; } = new OptionsBar();
        public LinksInfo LinksPersistInfo { get; private set; }
        public BarManager Manager { get; internal set; }
        public BarItemLinkCollection ItemLinks { get { var c = new BarItemLinkCollection(); c.AddRange(LinksPersistInfo.Links); return c; } }
        public BarItemLink AddItem(BarItem item) { return LinksPersistInfo.Add(item); }
        internal ToolStrip Strip;
    }

    public class BarDockControl : Panel
    {
        public BarDockControl() { AutoSize = true; AutoSizeMode = AutoSizeMode.GrowAndShrink; }
        public BarManager Manager { get; set; }
    }

    public class BarsCollection : Collection<Bar>
    {
        private readonly BarManager owner;
        internal BarsCollection(BarManager owner) { this.owner = owner; }
        public void AddRange(Bar[] bars) { foreach (var b in bars) Add(b); }
        protected override void InsertItem(int index, Bar item) { item.Manager = owner; base.InsertItem(index, item); }
        public Bar this[string name] { get { foreach (var b in this) if (b.BarName == name) return b; return null; } }
    }

    public class BarItemsCollection : Collection<BarItem>
    {
        private readonly BarManager owner;
        internal BarItemsCollection(BarManager owner) { this.owner = owner; }
        public void AddRange(BarItem[] items) { foreach (var i in items) Add(i); }
        protected override void InsertItem(int index, BarItem item) { item.Manager = owner; base.InsertItem(index, item); }
    }

    public class BarDockControlsCollection : List<BarDockControl> { }

    public class BarManager : Component, ISupportInitialize
    {
        private bool initializing;
        private bool built;
        public BarManager() { Bars = new BarsCollection(this); Items = new BarItemsCollection(this); }
        public BarManager(IContainer container) : this() { container?.Add(this); }
        public BarsCollection Bars { get; private set; }
        public BarItemsCollection Items { get; private set; }
        public BarDockControlsCollection DockControls { get; } = new BarDockControlsCollection();
        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();
        public List<BarManagerCategory> Categories { get; } = new List<BarManagerCategory>();
        public Control Form { get; set; }
        public object Images { get; set; }
        public object LargeImages { get; set; }
        public Bar MainMenu { get; set; }
        public Bar StatusBar { get; set; }
        public int MaxItemId { get; set; }
        public bool AllowCustomization { get; set; }
        public bool AllowQuickCustomization { get; set; }
        public bool AllowShowToolbarsPopup { get; set; }
        public bool ShowFullMenus { get; set; }
        public bool AllowMoveBarOnToolbar { get; set; }
        public bool AllowItemAnimatedHighlighting { get; set; }

        public void BeginInit() { initializing = true; }
        public void EndInit() { initializing = false; Build(); }

        /// <summary>Puts a strip for each bar into the dock control on its side.</summary>
        private void Build()
        {
            built = true;
            foreach (var bar in Bars) RebuildBar(bar);
        }

        internal void RebuildBar(Bar bar)
        {
            if (initializing || !built) return;
            if (bar.Strip == null)
            {
                if (bar == MainMenu) bar.Strip = new MenuStrip();
                else if (bar == StatusBar) bar.Strip = new StatusStrip();
                else bar.Strip = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden };
                bar.Strip.Name = bar.BarName;
                bar.Strip.Visible = bar.Visible;
                Control host = FindDock(bar.DockStyle);
                if (host != null)
                {
                    bar.Strip.Dock = bar.DockStyle == BarDockStyle.Bottom ? DockStyle.Bottom : bar.DockStyle == BarDockStyle.Left ? DockStyle.Left : bar.DockStyle == BarDockStyle.Right ? DockStyle.Right : DockStyle.Top;
                    host.Controls.Add(bar.Strip);
                    if (bar.DockStyle == BarDockStyle.Top || bar.DockStyle == BarDockStyle.Left) bar.Strip.SendToBack();
                    var form = Form as Form;
                    if (bar == MainMenu && form != null) form.MainMenuStrip = (MenuStrip)bar.Strip;
                }
            }
            foreach (var link in bar.LinksPersistInfo.Links) link.Item.Views.Remove(link.View);
            bar.Strip.Items.Clear();
            bool inMenu = bar == MainMenu;
            foreach (var link in bar.LinksPersistInfo.Links)
            {
                if (link.BeginGroup && bar.Strip.Items.Count > 0 && !(bar.Strip is StatusStrip)) bar.Strip.Items.Add(new ToolStripSeparator());
                var view = link.Item.CreateView(link, inMenu);
                if (bar == StatusBar && link.BeginGroup && view is ToolStripStatusLabel)
                    ((ToolStripStatusLabel)view).BorderSides = ToolStripStatusLabelBorderSides.Left;
                bar.Strip.Items.Add(view);
            }
        }

        private Control FindDock(BarDockStyle style)
        {
            DockStyle want = style == BarDockStyle.Bottom ? DockStyle.Bottom : style == BarDockStyle.Left ? DockStyle.Left : style == BarDockStyle.Right ? DockStyle.Right : DockStyle.Top;
            foreach (var d in DockControls) if (d.Dock == want) return d;
            return Form;
        }
    }

    /// <summary>A context menu of bar items.</summary>
    public class PopupMenu : Component, ISupportInitialize
    {
        void ISupportInitialize.BeginInit() { } void ISupportInitialize.EndInit() { }
        private readonly ContextMenuStrip menu = new ContextMenuStrip();
        public PopupMenu() { LinksPersistInfo = new LinksInfo(); }
        public PopupMenu(IContainer container) : this() { container?.Add(this); }
        public PopupMenu(BarManager manager) : this() { Manager = manager; }
        public string Name { get; set; }
        public BarManager Manager { get; set; }
        public LinksInfo LinksPersistInfo { get; private set; }
        public BarItemLinkCollection ItemLinks { get { var c = new BarItemLinkCollection(); c.AddRange(LinksPersistInfo.Links); return c; } }
        public BarItemLink AddItem(BarItem item) { return LinksPersistInfo.Add(item); }
        public void ClearLinks() { LinksPersistInfo.Clear(); }
        public event EventHandler BeforePopup;
        internal void Fill(ToolStripItemCollection items)
        {
            BeforePopup?.Invoke(this, EventArgs.Empty);
            BarSubItem.FillMenu(items, LinksPersistInfo.Links);
        }
        public void ShowPopup(Point screenPoint)
        {
            Fill(menu.Items);
            menu.Show(screenPoint);
        }
        public void ShowPopup(BarManager manager, Point screenPoint) { ShowPopup(screenPoint); }
        public void HidePopup() { menu.Close(); }
    }
}

namespace DevExpress.XtraBars.Docking
{
    public enum DockingStyle { Float, Top, Bottom, Left, Right, Fill }
}
