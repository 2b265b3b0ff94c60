// Stand-in for DevExpress.XtraEditors.Repository and DevExpress.XtraEditors.Controls: the editor settings
// ("repository items") and their collections, shared by the stand-in editors and grid columns.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.Data.Filtering;

namespace DevExpress.XtraEditors
{
    public enum ImageLocation { Default, TopLeft, TopCenter, TopRight, MiddleLeft, MiddleCenter, MiddleRight, BottomLeft, BottomCenter, BottomRight }
    public enum LabelAutoSizeMode { Default, None, Horizontal, Vertical }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum ButtonPredefines { Glyph, Close, Right, Left, Up, Down, Ellipsis, Combo, SpinRight, SpinLeft, SpinUp, SpinDown, Minus, Plus, Redo, Undo, Delete, OK, DropDown, Search, Clear }
    public enum TextEditStyles { Standard, DisableTextEditor, HideTextEditor }
    public enum BorderStyles { Default, NoBorder, Simple, Flat, HotFlat, UltraFlat, Style3D, Office2003 }
    public enum ShowDropDown { Never, SingleClick, DoubleClick }

    /// <summary>A button of a ButtonEdit (shown as a small push button at the right of the text).</summary>
    public class EditorButton
    {
        public EditorButton() : this(ButtonPredefines.Ellipsis) { }
        public EditorButton(ButtonPredefines kind) { Kind = kind; Caption = ""; }
        public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft,
            ImageLocation imageLocation, Image image, KeyShortcut shortcut, SerializableAppearanceObject appearance,
            string toolTip, object tag, SuperToolTip superTip, bool enableImageTransparency)
        {
            Kind = kind; Caption = caption; Width = width; enabledValue = enabled; Visible = visible; IsLeft = isLeft;
            Image = image; ToolTip = toolTip; Tag = tag;
        }
        private bool enabledValue = true;
        public ButtonPredefines Kind { get; set; }
        public string Caption { get; set; }
        public int Width { get; set; } = -1;
        public bool Visible { get; set; } = true;
        public bool IsLeft { get; set; }
        public Image Image { get; set; }
        public string ToolTip { get; set; }
        public object Tag { get; set; }
        internal Button Host;
        /// <summary>Position of the button in its editor's button list.</summary>
        public int Index { get; internal set; } = -1;
        public bool Enabled
        {
            get { return enabledValue; }
            set { enabledValue = value; if (Host != null) Host.Enabled = value; }
        }
        internal string Text
        {
            get
            {
                if (!string.IsNullOrEmpty(Caption)) return Caption;
                switch (Kind)
                {
                    case ButtonPredefines.Combo: case ButtonPredefines.DropDown: case ButtonPredefines.Down: return "v";
                    case ButtonPredefines.SpinRight: case ButtonPredefines.Right: return ">";
                    case ButtonPredefines.SpinLeft: case ButtonPredefines.Left: return "<";
                    case ButtonPredefines.Delete: case ButtonPredefines.Close: case ButtonPredefines.Clear: return "x";
                    case ButtonPredefines.Plus: return "+";
                    case ButtonPredefines.Minus: return "-";
                    default: return "...";
                }
            }
        }
    }

    public class EditorButtonCollection : Collection<EditorButton>
    {
        private event EventHandler changed;
        internal event EventHandler Changed { add { changed += value; } remove { changed -= value; } }
        private void Renumber() { for (int i = 0; i < Count; i++) this[i].Index = i; }
        public void AddRange(EditorButton[] buttons) { foreach (var b in buttons) Add(b); }
        protected override void InsertItem(int index, EditorButton item) { base.InsertItem(index, item); Renumber(); changed?.Invoke(this, EventArgs.Empty); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); Renumber(); changed?.Invoke(this, EventArgs.Empty); }
        protected override void ClearItems() { base.ClearItems(); changed?.Invoke(this, EventArgs.Empty); }
    }

    public class ButtonPressedEventArgs : EventArgs
    {
        public ButtonPressedEventArgs(EditorButton button) { Button = button; }
        public EditorButton Button { get; private set; }
    }
    public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);

    public class PopupFilterEventArgs : EventArgs
    {
        public CriteriaOperator Criteria { get; set; }
    }
    public delegate void PopupFilterEventHandler(object sender, PopupFilterEventArgs e);

    /// <summary>The items of a combo box; tells its owner when they change.</summary>
    public class ComboBoxItemCollection : Collection<object>
    {
        internal event EventHandler Changed;
        private int updating;
        public void AddRange(IEnumerable items) { updating++; foreach (var i in items) Add(i); updating--; OnChanged(); }
        public void AddRange(object[] items) { AddRange((IEnumerable)items); }
        public void BeginUpdate() { updating++; }
        public void EndUpdate() { updating--; OnChanged(); }
        private void OnChanged() { if (updating == 0) Changed?.Invoke(this, EventArgs.Empty); }
        protected override void InsertItem(int index, object item) { base.InsertItem(index, item); OnChanged(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); OnChanged(); }
        protected override void SetItem(int index, object item) { base.SetItem(index, item); OnChanged(); }
        protected override void ClearItems() { base.ClearItems(); OnChanged(); }
    }

    public class ComboBoxItem
    {
        public ComboBoxItem(object value) { Value = value; }
        public object Value { get; set; }
        public override string ToString() { return Convert.ToString(Value); }
    }

    public class ImageComboBoxItem
    {
        public ImageComboBoxItem() { }
        public ImageComboBoxItem(string description, object value, int imageIndex) { Description = description; Value = value; ImageIndex = imageIndex; }
        public ImageComboBoxItem(object value) { Value = value; Description = value?.ToString(); }
        public string Description { get; set; }
        public object Value { get; set; }
        public int ImageIndex { get; set; } = -1;
        public override string ToString() { return string.IsNullOrEmpty(Description) ? Convert.ToString(Value) : Description; }
    }

    public class RadioGroupItem
    {
        public RadioGroupItem() { }
        public RadioGroupItem(object value, string description) { Value = value; Description = description; }
        public object Value { get; set; }
        public string Description { get; set; }
        public bool Enabled { get; set; } = true;
    }

    public class RadioGroupItemCollection : Collection<RadioGroupItem>
    {
        internal event EventHandler Changed;
        public void AddRange(RadioGroupItem[] items) { foreach (var i in items) base.InsertItem(Count, i); Changed?.Invoke(this, EventArgs.Empty); }
        protected override void InsertItem(int index, RadioGroupItem item) { base.InsertItem(index, item); Changed?.Invoke(this, EventArgs.Empty); }
        protected override void ClearItems() { base.ClearItems(); Changed?.Invoke(this, EventArgs.Empty); }
        public int GetItemIndexByValue(object value)
        {
            for (int i = 0; i < Count; i++) if (Equals(this[i].Value, value) || (this[i].Value != null && value != null && this[i].Value.ToString() == value.ToString())) return i;
            return -1;
        }
    }

    public class LookUpColumnInfo
    {
        public LookUpColumnInfo() { }
        public LookUpColumnInfo(string fieldName) { FieldName = fieldName; Caption = fieldName; }
        public LookUpColumnInfo(string fieldName, string caption) { FieldName = fieldName; Caption = caption; }
        public LookUpColumnInfo(string fieldName, int width, string caption) { FieldName = fieldName; Width = width; Caption = caption; }
        public string FieldName { get; set; }
        public string Caption { get; set; }
        public int Width { get; set; }
        public bool Visible { get; set; } = true;
    }

    public class LookUpColumnInfoCollection : Collection<LookUpColumnInfo>
    {
        public void AddRange(LookUpColumnInfo[] columns) { foreach (var c in columns) Add(c); }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>Settings of an editor; the editor or grid column that owns it applies them.</summary>
    public class RepositoryItem : Component, ISupportInitialize
    {
        void ISupportInitialize.BeginInit() { } void ISupportInitialize.EndInit() { }
        private bool readOnly;
        public RepositoryItem() { Appearance = new AppearanceObject(); Appearance.Changed += (s, e) => OnChanged(); }
        public string Name { get; set; }
        public bool AutoHeight { get; set; } = true;
        public AppearanceObject Appearance { get; private set; }
        public AppearanceObject AppearanceReadOnly { get; } = new AppearanceObject();
        public AppearanceObject AppearanceDisabled { get; } = new AppearanceObject();
        public AppearanceObject AppearanceFocused { get; } = new AppearanceObject();
        public BorderStyles BorderStyle { get; set; }
        public DefaultBoolean AllowNullInput { get; set; } = DefaultBoolean.Default;
        public string NullText { get; set; } = "";
        public string NullValuePrompt { get; set; } = "";
        public bool AllowFocused { get; set; } = true;
        public bool ReadOnly { get { return readOnly; } set { readOnly = value; OnChanged(); } }
        public object Tag { get; set; }
        public event EventHandler EditValueChanged;
        public event EventHandler Modified;
        public event MouseEventHandler MouseUp;
        public event MouseEventHandler MouseDown;
        internal event EventHandler Changed;
        protected internal void OnChanged() { Changed?.Invoke(this, EventArgs.Empty); }
        protected internal void RaiseEditValueChanged(object sender) { EditValueChanged?.Invoke(sender, EventArgs.Empty); Modified?.Invoke(sender, EventArgs.Empty); }
        protected internal void RaiseMouseUp(object sender, MouseEventArgs e) { MouseUp?.Invoke(sender, e); }
        protected internal void RaiseMouseDown(object sender, MouseEventArgs e) { MouseDown?.Invoke(sender, e); }
        /// <summary>Text shown for a value (grid cells).</summary>
        public virtual string GetDisplayText(object value) { return value == null || value == DBNull.Value ? "" : value.ToString(); }
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        private char passwordChar;
        public char PasswordChar { get { return passwordChar; } set { passwordChar = value; OnChanged(); } }
        public int MaxLength { get; set; }
        public CharacterCasing CharacterCasing { get; set; }
        public bool ValidateOnEnterKey { get; set; }
        public FormatInfo DisplayFormat { get; } = new FormatInfo();
        public FormatInfo EditFormat { get; } = new FormatInfo();
        public override string GetDisplayText(object value)
        {
            return value == null || value == DBNull.Value ? "" : DisplayFormat.Format(value);
        }
    }

    public class RepositoryItemMemoEdit : RepositoryItemTextEdit
    {
        public ScrollBars ScrollBars { get; set; } = ScrollBars.Vertical;
        public bool WordWrap { get; set; } = true;
    }

    public class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        private TextEditStyles textEditStyle;
        public RepositoryItemButtonEdit()
        {
            Buttons = new EditorButtonCollection();
            Buttons.Changed += (s, e) => OnChanged();
        }
        public EditorButtonCollection Buttons { get; private set; }
        public TextEditStyles TextEditStyle { get { return textEditStyle; } set { textEditStyle = value; OnChanged(); } }
        public event ButtonPressedEventHandler ButtonClick;
        protected internal void RaiseButtonClick(object sender, EditorButton button)
        {
            ButtonClick?.Invoke(sender, new ButtonPressedEventArgs(button));
        }
    }

    public class RepositoryItemComboBox : RepositoryItemButtonEdit
    {
        public RepositoryItemComboBox()
        {
            Items = new ComboBoxItemCollection();
            Items.Changed += (s, e) => OnChanged();
        }
        public ComboBoxItemCollection Items { get; private set; }
        public bool Sorted { get; set; }
        public int DropDownRows { get; set; } = 7;
        public event EventHandler SelectedIndexChanged;
        protected internal void RaiseSelectedIndexChanged(object sender) { SelectedIndexChanged?.Invoke(sender, EventArgs.Empty); }
    }

    public class RepositoryItemMRUEdit : RepositoryItemComboBox
    {
        public int MaxItemCount { get; set; } = 7;
    }

    public class RepositoryItemImageComboBox : RepositoryItemComboBox
    {
        public object SmallImages { get; set; }
        public object LargeImages { get; set; }
        public override string GetDisplayText(object value)
        {
            foreach (var o in Items)
            {
                var i = o as ImageComboBoxItem;
                if (i != null && Equals(i.Value, value)) return i.Description ?? "";
            }
            return base.GetDisplayText(value);
        }
    }

    public class RepositoryItemColorEdit : RepositoryItemButtonEdit
    {
        public ShowDropDown ShowDropDown { get; set; }
        public bool StoreColorAsInteger { get; set; }
    }

    public class RepositoryItemDateEdit : RepositoryItemButtonEdit
    {
        private RepositoryItemButtonEdit calendarTimeProperties;
        public RepositoryItemButtonEdit CalendarTimeProperties
        {
            get { return calendarTimeProperties ?? (calendarTimeProperties = new RepositoryItemButtonEdit()); }
        }
    }

    public class RepositoryItemLookUpEdit : RepositoryItemButtonEdit
    {
        private object dataSource;
        private string displayMember = "", valueMember = "";
        public RepositoryItemLookUpEdit() { Columns = new LookUpColumnInfoCollection(); }
        public object DataSource { get { return dataSource; } set { dataSource = value; OnChanged(); } }
        public string DisplayMember { get { return displayMember; } set { displayMember = value ?? ""; OnChanged(); } }
        public string ValueMember { get { return valueMember; } set { valueMember = value ?? ""; OnChanged(); } }
        public LookUpColumnInfoCollection Columns { get; private set; }
        public bool ShowHeader { get; set; } = true;
        public bool ShowFooter { get; set; }
        public bool ThrowExceptionOnInvalidLookUpEditValueType { get; set; }
        public event PopupFilterEventHandler PopupFilter;
        /// <summary>Row filter the PopupFilter handlers ask for ("" when none).</summary>
        protected internal string GetPopupFilter(object sender)
        {
            var e = new PopupFilterEventArgs();
            PopupFilter?.Invoke(sender, e);
            return CriteriaOperator.ToString(e.Criteria);
        }
        /// <summary>The display text of the row whose value member equals value.</summary>
        public override string GetDisplayText(object value)
        {
            var view = LookUpHelper.GetView(dataSource);
            if (view != null && value != null && value != DBNull.Value && view.Table.Columns.Contains(valueMember) && view.Table.Columns.Contains(displayMember))
                foreach (System.Data.DataRowView r in view)
                    if (Equals(r[valueMember], value) || r[valueMember].ToString() == value.ToString())
                        return r[displayMember].ToString();
            return base.GetDisplayText(value);
        }
    }

    internal static class LookUpHelper
    {
        internal static System.Data.DataView GetView(object dataSource)
        {
            if (dataSource is System.Data.DataView) return (System.Data.DataView)dataSource;
            if (dataSource is System.Data.DataTable) return ((System.Data.DataTable)dataSource).DefaultView;
            var bs = dataSource as BindingSource;
            if (bs != null) return bs.List as System.Data.DataView;
            return null;
        }
    }

    public class RepositoryItemCheckEdit : RepositoryItem
    {
        private string caption = "";
        public string Caption { get { return caption; } set { caption = value; OnChanged(); } }
        public object ValueChecked { get; set; } = true;
        public object ValueUnchecked { get; set; } = false;
    }

    public class RepositoryItemRadioGroup : RepositoryItem
    {
        public RepositoryItemRadioGroup() { Items = new RadioGroupItemCollection(); Items.Changed += (s, e) => OnChanged(); }
        public RadioGroupItemCollection Items { get; private set; }
        private int columns;
        public int Columns { get { return columns; } set { columns = value; OnChanged(); } }
        public event EventHandler SelectedIndexChanged;
        protected internal void RaiseSelectedIndexChanged(object sender) { SelectedIndexChanged?.Invoke(sender, EventArgs.Empty); }
    }

    public class RepositoryItemPictureEdit : RepositoryItem
    {
        public PictureBoxSizeMode SizeMode { get; set; }
    }

    public class RepositoryItemTrackBar : RepositoryItem
    {
        private int minimum, maximum = 10;
        private TickStyle tickStyle = TickStyle.BottomRight;
        private bool autoSize = true;
        public int Minimum { get { return minimum; } set { minimum = value; OnChanged(); } }
        public int Maximum { get { return maximum; } set { maximum = value; OnChanged(); } }
        public TickStyle TickStyle { get { return tickStyle; } set { tickStyle = value; OnChanged(); } }
        /// <summary>Off: the track bar keeps the height it is given.</summary>
        public bool AutoSize { get { return autoSize; } set { autoSize = value; OnChanged(); } }
    }

    public class RepositoryItemProgressBar : RepositoryItem
    {
        public int Minimum { get; set; }
        public int Maximum { get; set; } = 100;
        public int Step { get; set; } = 10;
        public bool ShowTitle { get; set; }
    }

    public class RepositoryItemCollection : Collection<RepositoryItem>
    {
        public void AddRange(RepositoryItem[] items) { foreach (var i in items) Add(i); }
    }
}
