// Stand-in for DevExpress.XtraEditors: each editor is the plain WinForms control that does its work,
// with the Properties (repository item), EditValue and events the program uses.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Data.Filtering;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>What every stand-in editor has: its settings.</summary>
    public interface BaseEdit
    {
        RepositoryItem Properties { get; }
        object EditValue { get; set; }
    }

    public class XtraForm : Form
    {
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get { return DevExpress.LookAndFeel.UserLookAndFeel.Default; } }
    }

    public class XtraUserControl : UserControl { }

    public static class XtraMessageBox
    {
        public static DialogResult Show(string text) { return MessageBox.Show(text); }
        public static DialogResult Show(string text, string caption) { return MessageBox.Show(text, caption); }
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons) { return MessageBox.Show(text, caption, buttons); }
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) { return MessageBox.Show(text, caption, buttons, icon); }
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) { return MessageBox.Show(owner, text, caption, buttons, icon); }
    }

    public class SimpleButtonImageOptions
    {
        private readonly SimpleButton owner;
        internal SimpleButtonImageOptions(SimpleButton owner) { this.owner = owner; }
        public Image Image { get { return owner.Image; } set { owner.Image = value; } }
        public int ImageIndex { get { return owner.ImageIndex; } set { owner.ImageIndex = value; } }
        public object ImageList { get { return owner.ImageList; } set { owner.ImageList = value; } }
        public ImageLocation Location { get; set; }
    }

    public class SimpleButton : Button
    {
        private object imageList;
        private readonly ToolTip toolTip = new ToolTip();
        private string toolTipText;
        public SimpleButton() { ImageOptions = new SimpleButtonImageOptions(this); Appearance = new AppearanceObject(); }
        public SimpleButtonImageOptions ImageOptions { get; private set; }
        public AppearanceObject Appearance { get; private set; }
        public new object ImageList
        {
            get { return imageList; }
            set
            {
                imageList = value;
                var ic = value as ImageCollection;
                base.ImageList = ic != null ? ic.ToImageList() : value as System.Windows.Forms.ImageList;
            }
        }
        public string ToolTip { get { return toolTipText; } set { toolTipText = value; toolTip.SetToolTip(this, value); } }
        public string ToolTipTitle { get { return toolTip.ToolTipTitle; } set { toolTip.ToolTipTitle = value; } }
        public ToolTipIconType ToolTipIconType { get; set; }
        public SuperToolTip SuperTip { get; set; }
        public bool AllowFocus { get; set; } = true;
        public ImageLocation ImageLocation { get; set; }
    }

    public class LabelControl : Label
    {
        private LabelAutoSizeMode autoSizeMode = LabelAutoSizeMode.Default;
        public LabelControl()
        {
            AutoSize = true;
            Appearance = new AppearanceObject();
            Appearance.Changed += (s, e) => ApplyAppearance();
        }
        public AppearanceObject Appearance { get; private set; }
        public new LabelAutoSizeMode AutoSizeMode
        {
            get { return autoSizeMode; }
            set { autoSizeMode = value; AutoSize = value == LabelAutoSizeMode.Default || value == LabelAutoSizeMode.Horizontal; }
        }
        public new BorderStyles BorderStyle
        {
            get { return base.BorderStyle == System.Windows.Forms.BorderStyle.None ? BorderStyles.NoBorder : BorderStyles.Simple; }
            set { base.BorderStyle = value == BorderStyles.NoBorder || value == BorderStyles.Default ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle; }
        }
        public bool AllowHtmlString { get; set; }
        private void ApplyAppearance()
        {
            if (Appearance.Font != null) Font = Appearance.Font;
            if (Appearance.Options.UseForeColor) ForeColor = Appearance.ForeColor;
            if (Appearance.Options.UseBackColor) BackColor = Appearance.BackColor;
        }
    }

    public class PanelControl : Panel, ISupportInitialize
    {
        void ISupportInitialize.BeginInit() { } void ISupportInitialize.EndInit() { }
        public BorderStyles BorderStyle { get; set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
    }

    public class GroupControl : GroupBox, ISupportInitialize
    {
        void ISupportInitialize.BeginInit() { } void ISupportInitialize.EndInit() { }
        public AppearanceObject AppearanceCaption { get; } = new AppearanceObject();
        public bool ShowCaption { get; set; } = true;
    }

    public class SplitContainerControl : SplitContainer, ISupportInitialize
    {
        void ISupportInitialize.BeginInit() { } void ISupportInitialize.EndInit() { }
        public bool Horizontal
        {
            get { return Orientation == Orientation.Vertical; }
            set { Orientation = value ? Orientation.Vertical : Orientation.Horizontal; }
        }
        public int SplitterPosition { get { return SplitterDistance; } set { if (value > 0) try { SplitterDistance = value; } catch (InvalidOperationException) { } catch (ArgumentException) { } } }
        public new SplitGroupPanel Panel1 { get { return new SplitGroupPanel(base.Panel1); } }
        public new SplitGroupPanel Panel2 { get { return new SplitGroupPanel(base.Panel2); } }
    }

    /// <summary>One side of a SplitContainerControl.</summary>
    public class SplitGroupPanel
    {
        private readonly SplitterPanel panel;
        internal SplitGroupPanel(SplitterPanel panel) { this.panel = panel; }
        public Control.ControlCollection Controls { get { return panel.Controls; } }
        public string Text { get { return panel.Text; } set { panel.Text = value; } }
        public string Name { get { return panel.Name; } set { panel.Name = value; } }
        public int Width { get { return panel.Width; } }
        public int Height { get { return panel.Height; } }
    }

    public class TextEdit : TextBox, BaseEdit
    {
        private RepositoryItemTextEdit properties;
        public TextEdit()
        {
            SetProperties(CreateProperties());
            // An emptied editor holds no value: a number or date column bound to its text gets null, as DevExpress
            // editors give (Mono's binding would refuse to convert the empty text and keep the focus there).
            DataBindings.CollectionChanging += (s, e) =>
            {
                var binding = e.Element as Binding;
                if (e.Action == CollectionChangeAction.Add && binding != null)
                    binding.Parse += (o, a) => { if ("".Equals(a.Value) && a.DesiredType != typeof(string)) a.Value = DBNull.Value; };
            };
        }
        internal virtual RepositoryItemTextEdit CreateProperties() { return new RepositoryItemTextEdit(); }
        internal void SetProperties(RepositoryItemTextEdit p)
        {
            properties = p;
            p.Changed += (s, e) => ApplyProperties();
        }
        public RepositoryItemTextEdit Properties { get { return properties; } }
        RepositoryItem BaseEdit.Properties { get { return properties; } }
        protected virtual void ApplyProperties()
        {
            PasswordChar = properties.PasswordChar;
            ReadOnly = properties.ReadOnly;
            if (properties.Appearance.Options.UseBackColor) BackColor = properties.Appearance.BackColor;
            if (properties.Appearance.Options.UseForeColor) ForeColor = properties.Appearance.ForeColor;
            if (properties.Appearance.Font != null) Font = properties.Appearance.Font;
        }
        public virtual object EditValue
        {
            get { return Text; }
            set { Text = value == null || value == DBNull.Value ? "" : properties.GetDisplayText(value); }
        }
        public event EventHandler EditValueChanged;
        public bool IsModified { get; set; }
        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            IsModified = true;
            EditValueChanged?.Invoke(this, EventArgs.Empty);
            properties?.RaiseEditValueChanged(this);
        }
        protected override void OnMouseUp(MouseEventArgs e) { base.OnMouseUp(e); properties?.RaiseMouseUp(this, e); }
        protected override void OnMouseDown(MouseEventArgs e) { base.OnMouseDown(e); properties?.RaiseMouseDown(this, e); }
        public bool DoValidate() { return Validate(); }
        private bool Validate() { return true; }
    }

    public class MemoEdit : TextEdit
    {
        public MemoEdit() { Multiline = true; ScrollBars = ScrollBars.Vertical; AcceptsReturn = true; }
        /// <summary>Lines end with CR LF, as in the memo on Windows (Mono's text box ends a typed line with LF alone).</summary>
        public override string Text
        {
            get { return System.Text.RegularExpressions.Regex.Replace(base.Text, "\r?\n", "\r\n"); }
            set { base.Text = value; }
        }
        internal override RepositoryItemTextEdit CreateProperties() { return new RepositoryItemMemoEdit(); }
        public new RepositoryItemMemoEdit Properties { get { return (RepositoryItemMemoEdit)base.Properties; } }
    }

    /// <summary>A text box with push buttons at its right edge.</summary>
    public class ButtonEdit : TextEdit
    {
        private readonly Panel buttonPanel = new Panel { Dock = DockStyle.Right, Width = 0 };
        public ButtonEdit()
        {
            Controls.Add(buttonPanel);
            Properties.Buttons.Changed += (s, e) => BuildButtons();
        }
        internal override RepositoryItemTextEdit CreateProperties() { return new RepositoryItemButtonEdit(); }
        public new RepositoryItemButtonEdit Properties { get { return (RepositoryItemButtonEdit)base.Properties; } }
        public event ButtonPressedEventHandler ButtonClick;
        protected override void ApplyProperties()
        {
            base.ApplyProperties();
            if (Properties.TextEditStyle != TextEditStyles.Standard) ReadOnly = true;
        }
        private void BuildButtons()
        {
            buttonPanel.Controls.Clear();
            int width = 0;
            for (int i = Properties.Buttons.Count - 1; i >= 0; i--)
            {
                EditorButton eb = Properties.Buttons[i];
                if (!eb.Visible) continue;
                var b = new Button { Text = eb.Text, Dock = DockStyle.Right, Width = eb.Width > 0 ? eb.Width : 20, Enabled = eb.Enabled, FlatStyle = FlatStyle.System, TabStop = false };
                if (eb.Image != null) { b.Image = eb.Image; b.Text = ""; }
                eb.Host = b;
                b.Click += (s, e) => PerformButtonClick(eb);
                buttonPanel.Controls.Add(b);
                width += b.Width;
            }
            buttonPanel.Width = width;
        }
        public void PerformButtonClick(EditorButton button)
        {
            ButtonClick?.Invoke(this, new ButtonPressedEventArgs(button));
            Properties.RaiseButtonClick(this, button);
        }
    }

    public class ComboBoxEdit : ComboBox, BaseEdit
    {
        private RepositoryItemComboBox properties;
        private bool filling;
        public ComboBoxEdit() { properties = CreateProperties(); properties.Changed += (s, e) => ApplyProperties(); }
        internal virtual RepositoryItemComboBox CreateProperties() { return new RepositoryItemComboBox(); }
        public RepositoryItemComboBox Properties { get { return properties; } }
        RepositoryItem BaseEdit.Properties { get { return properties; } }
        protected virtual void ApplyProperties()
        {
            filling = true;
            string text = Text;
            BeginUpdate();
            base.Items.Clear();
            foreach (var i in properties.Items) base.Items.Add(i);
            EndUpdate();
            Sorted = properties.Sorted;
            DropDownStyle = properties.TextEditStyle == TextEditStyles.Standard ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList;
            Enabled = Enabled;
            if (DropDownStyle == ComboBoxStyle.DropDown) Text = text;
            else SelectedIndex = base.Items.IndexOf(text);
            if (properties.Appearance.Options.UseBackColor) BackColor = properties.Appearance.BackColor;
            filling = false;
        }
        public object EditValue
        {
            get { return DropDownStyle == ComboBoxStyle.DropDownList && SelectedIndex >= 0 ? SelectedItem : Text; }
            set
            {
                string s = value == null || value == DBNull.Value ? "" : value.ToString();
                int i = -1;
                for (int k = 0; k < base.Items.Count; k++) if (Equals(base.Items[k], value) || base.Items[k].ToString() == s) { i = k; break; }
                if (DropDownStyle == ComboBoxStyle.DropDownList) SelectedIndex = i;
                else Text = s;
            }
        }
        public event EventHandler EditValueChanged;
        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            if (filling) return;
            EditValueChanged?.Invoke(this, EventArgs.Empty);
            properties.RaiseEditValueChanged(this);
        }
        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            if (filling) return;
            properties.RaiseSelectedIndexChanged(this);
        }
    }

    public class MRUEdit : ComboBoxEdit
    {
        internal override RepositoryItemComboBox CreateProperties() { return new RepositoryItemMRUEdit(); }
        public new RepositoryItemMRUEdit Properties { get { return (RepositoryItemMRUEdit)base.Properties; } }
    }

    public class ImageComboBoxEdit : ComboBoxEdit
    {
        internal override RepositoryItemComboBox CreateProperties() { return new RepositoryItemImageComboBox(); }
        public new RepositoryItemImageComboBox Properties { get { return (RepositoryItemImageComboBox)base.Properties; } }
    }

    /// <summary>A drop-down list of the rows of a data source: shows DisplayMember, edits ValueMember.</summary>
    public class LookUpEdit : ComboBox, BaseEdit
    {
        private readonly RepositoryItemLookUpEdit properties = new RepositoryItemLookUpEdit();
        private object pendingValue;
        public LookUpEdit()
        {
            DropDownStyle = ComboBoxStyle.DropDownList;
            properties.Changed += (s, e) => ApplyProperties();
        }
        public RepositoryItemLookUpEdit Properties { get { return properties; } }
        RepositoryItem BaseEdit.Properties { get { return properties; } }
        private void ApplyProperties()
        {
            var view = RepositoryItemLookUpHelper.View(properties.DataSource);
            if (view == null || string.IsNullOrEmpty(properties.ValueMember)) return;
            object value = EditValue ?? pendingValue;
            DisplayMember = properties.DisplayMember;
            ValueMember = properties.ValueMember;
            DataSource = view;
            EditValue = value;
            Enabled = !properties.ReadOnly;
        }
        protected override void OnDropDown(EventArgs e)
        {
            var view = DataSource as DataView;
            if (view != null)
            {
                object value = EditValue;
                view.RowFilter = properties.GetPopupFilter(this);
                EditValue = value;
            }
            base.OnDropDown(e);
        }
        public object EditValue
        {
            get { return DataSource == null ? pendingValue : (SelectedIndex < 0 ? null : SelectedValue); }
            set
            {
                pendingValue = value;
                if (DataSource == null) return;
                if (value == null || value == DBNull.Value) SelectedIndex = -1;
                else { try { SelectedValue = value; } catch (Exception) { SelectedIndex = -1; } }
            }
        }
        public event EventHandler EditValueChanged;
        protected override void OnSelectedValueChanged(EventArgs e)
        {
            base.OnSelectedValueChanged(e);
            EditValueChanged?.Invoke(this, EventArgs.Empty);
            properties.RaiseEditValueChanged(this);
        }
        public object GetSelectedDataRow() { return SelectedItem is DataRowView ? ((DataRowView)SelectedItem).Row : null; }
    }

    internal static class RepositoryItemLookUpHelper
    {
        internal static DataView View(object dataSource)
        {
            if (dataSource is DataView) return new DataView(((DataView)dataSource).Table);
            if (dataSource is DataTable) return new DataView((DataTable)dataSource);
            var bs = dataSource as BindingSource;
            if (bs != null && bs.List is DataView) return new DataView(((DataView)bs.List).Table);
            return null;
        }
    }

    public class DateEdit : DateTimePicker, BaseEdit
    {
        private readonly RepositoryItemDateEdit properties = new RepositoryItemDateEdit();
        private bool isNull;
        public DateEdit()
        {
            Format = DateTimePickerFormat.Short;
            properties.Changed += (s, e) => Enabled = !properties.ReadOnly;
        }
        public RepositoryItemDateEdit Properties { get { return properties; } }
        RepositoryItem BaseEdit.Properties { get { return properties; } }
        public DateTime DateTime { get { return Value; } set { EditValue = value; } }
        public object EditValue
        {
            get { return isNull ? null : Value; }
            set
            {
                if (value == null || value == DBNull.Value) { isNull = true; return; }
                isNull = false;
                DateTime d = Convert.ToDateTime(value);
                if (d < MinDate) d = MinDate;
                if (d > MaxDate) d = MaxDate;
                Value = d;
            }
        }
        public event EventHandler EditValueChanged;
        protected override void OnValueChanged(EventArgs e)
        {
            isNull = false;
            base.OnValueChanged(e);
            EditValueChanged?.Invoke(this, EventArgs.Empty);
            properties.RaiseEditValueChanged(this);
        }
    }

    [TypeDescriptionProvider(typeof(CheckEditDescriptionProvider))]
    public class CheckEdit : CheckBox, BaseEdit
    {
        private readonly RepositoryItemCheckEdit properties = new RepositoryItemCheckEdit();
        private readonly ToolTip toolTip = new ToolTip();
        private SuperToolTip superTip;
        /// <summary>Shown as the plain tooltip of its items' text.</summary>
        public SuperToolTip SuperTip { get { return superTip; } set { superTip = value; toolTip.SetToolTip(this, value?.ToString()); } }
        public CheckEdit()
        {
            properties.Changed += (s, e) => { Text = properties.Caption; AutoCheck = !properties.ReadOnly; };
        }
        public RepositoryItemCheckEdit Properties { get { return properties; } }
        RepositoryItem BaseEdit.Properties { get { return properties; } }
        public object EditValue
        {
            get { return Checked; }
            set { Checked = value != null && value != DBNull.Value && Convert.ToBoolean(value); }
        }
        public event EventHandler EditValueChanged;
        protected override void OnCheckedChanged(EventArgs e)
        {
            base.OnCheckedChanged(e);
            EditValueChanged?.Invoke(this, EventArgs.Empty);
            properties.RaiseEditValueChanged(this);
        }
    }

    /// <summary>
    /// Describes a CheckEdit's Checked as holding any value, so that a flag bound to a null field shows unchecked, as in
    /// DevExpress (Mono's binding cannot turn null into a bool and fails).
    /// </summary>
    internal class CheckEditDescriptionProvider : TypeDescriptionProvider
    {
        public CheckEditDescriptionProvider() : base(TypeDescriptor.GetProvider(typeof(CheckBox))) { }
        public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
        {
            return new Descriptor(base.GetTypeDescriptor(objectType, instance));
        }

        private class Descriptor : CustomTypeDescriptor
        {
            public Descriptor(ICustomTypeDescriptor parent) : base(parent) { }
            public override PropertyDescriptorCollection GetProperties() { return GetProperties(null); }
            public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
            {
                var list = new List<PropertyDescriptor>();
                foreach (PropertyDescriptor p in base.GetProperties(attributes)) list.Add(p.Name == "Checked" ? new AnyChecked(p) : p);
                return new PropertyDescriptorCollection(list.ToArray());
            }
        }

        private class AnyChecked : PropertyDescriptor
        {
            private readonly PropertyDescriptor inner;
            public AnyChecked(PropertyDescriptor inner) : base(inner) { this.inner = inner; }
            public override Type ComponentType { get { return inner.ComponentType; } }
            public override Type PropertyType { get { return typeof(object); } }
            public override bool IsReadOnly { get { return false; } }
            public override object GetValue(object component) { return inner.GetValue(component); }
            public override void SetValue(object component, object value) { inner.SetValue(component, value is bool && (bool)value); }
            public override bool CanResetValue(object component) { return false; }
            public override void ResetValue(object component) { }
            public override bool ShouldSerializeValue(object component) { return false; }
        }
    }

    /// <summary>A panel of radio buttons, one for each item; EditValue is the checked item's value.</summary>
    public class RadioGroup : Panel, BaseEdit
    {
        private readonly RepositoryItemRadioGroup properties = new RepositoryItemRadioGroup();
        private readonly List<RadioButton> buttons = new List<RadioButton>();
        private int selectedIndex = -1;
        private readonly ToolTip toolTip = new ToolTip();
        private string toolTipText;
        public string ToolTip { get { return toolTipText; } set { toolTipText = value; toolTip.SetToolTip(this, value); } }
        public RadioGroup() { properties.Changed += (s, e) => BuildButtons(); }
        public RepositoryItemRadioGroup Properties { get { return properties; } }
        RepositoryItem BaseEdit.Properties { get { return properties; } }
        private void BuildButtons()
        {
            SuspendLayout();
            Controls.Clear();
            buttons.Clear();
            int n = properties.Items.Count;
            int cols = properties.Columns > 0 ? properties.Columns : (Width > Height * 2 ? n : 1);
            if (cols < 1) cols = 1;
            int rows = (n + cols - 1) / cols;
            for (int i = 0; i < n; i++)
            {
                int index = i;
                var rb = new RadioButton { Text = properties.Items[i].Description, Enabled = properties.Items[i].Enabled && !properties.ReadOnly, AutoSize = false };
                rb.SetBounds((i % cols) * Math.Max(1, Width / cols), (i / cols) * Math.Max(1, Height / Math.Max(1, rows)), Math.Max(1, Width / cols), Math.Max(16, Height / Math.Max(1, rows)));
                rb.Checked = i == selectedIndex;
                rb.CheckedChanged += (s, e) => { if (rb.Checked) SelectedIndex = index; };
                buttons.Add(rb);
                Controls.Add(rb);
            }
            ResumeLayout();
        }
        protected override void OnSizeChanged(EventArgs e) { base.OnSizeChanged(e); if (buttons.Count > 0) BuildButtons(); }
        public int SelectedIndex
        {
            get { return selectedIndex; }
            set
            {
                if (value == selectedIndex) return;
                selectedIndex = value;
                for (int i = 0; i < buttons.Count; i++) buttons[i].Checked = i == value;
                SelectedIndexChanged?.Invoke(this, EventArgs.Empty);
                properties.RaiseSelectedIndexChanged(this);
                EditValueChanged?.Invoke(this, EventArgs.Empty);
                properties.RaiseEditValueChanged(this);
            }
        }
        public object EditValue
        {
            get { return selectedIndex >= 0 && selectedIndex < properties.Items.Count ? properties.Items[selectedIndex].Value : null; }
            set { SelectedIndex = properties.Items.GetItemIndexByValue(value); }
        }
        public event EventHandler SelectedIndexChanged;
        public event EventHandler EditValueChanged;
    }

    public class ListBoxDrawItemEventArgs : EventArgs
    {
        public ListBoxDrawItemEventArgs(Graphics graphics, Rectangle bounds, int index, object item, DrawItemState state)
        { Graphics = graphics; Bounds = bounds; Index = index; Item = item; State = state; Appearance = new AppearanceObject(); }
        public Graphics Graphics { get; private set; }
        public Rectangle Bounds { get; private set; }
        public int Index { get; private set; }
        public object Item { get; private set; }
        public DrawItemState State { get; private set; }
        public AppearanceObject Appearance { get; private set; }
        public bool Handled { get; set; }
    }
    public delegate void ListBoxDrawItemEventHandler(object sender, ListBoxDrawItemEventArgs e);

    public class ListBoxControl : ListBox, ISupportInitialize
    {
        void ISupportInitialize.BeginInit() { } void ISupportInitialize.EndInit() { }
        private ListBoxDrawItemEventHandler drawItem;
        /// <summary>Owner-drawn while a handler is attached.</summary>
        public new event ListBoxDrawItemEventHandler DrawItem
        {
            add { drawItem += value; DrawMode = DrawMode.OwnerDrawFixed; }
            remove { drawItem -= value; if (drawItem == null) DrawMode = DrawMode.Normal; }
        }
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            if (e.Index < 0 || e.Index >= Items.Count) return;
            var args = new ListBoxDrawItemEventArgs(e.Graphics, e.Bounds, e.Index, Items[e.Index], e.State);
            drawItem?.Invoke(this, args);
            if (!args.Handled)
            {
                e.DrawBackground();
                TextRenderer.DrawText(e.Graphics, GetItemText(Items[e.Index]), Font, e.Bounds, ForeColor, TextFormatFlags.Left);
            }
        }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public int ItemCount { get { return Items.Count; } }
    }

    public class CheckedListBoxControl : CheckedListBox { }

    public class ProgressBarControl : ProgressBar
    {
        public ProgressBarControl() { Properties = new RepositoryItemProgressBar(); }
        public RepositoryItemProgressBar Properties { get; private set; }
        public int Position
        {
            get { return Value; }
            set { Minimum = Properties.Minimum; Maximum = Properties.Maximum; Value = Math.Max(Minimum, Math.Min(Maximum, value)); }
        }
        public void PerformStep() { Position = Position + Properties.Step; }
    }

    public class TrackBarControl : TrackBar, BaseEdit, ISupportInitialize
    {
        private readonly RepositoryItemTrackBar properties = new RepositoryItemTrackBar();
        /// <summary>A value the designer sets before the range it lies in: kept until the initialization ends.</summary>
        private object initValue;
        private bool initializing;
        void ISupportInitialize.BeginInit() { initializing = true; BeginInit(); }
        void ISupportInitialize.EndInit() { EndInit(); initializing = false; if (initValue != null) EditValue = initValue; initValue = null; }
        private readonly ToolTip toolTip = new ToolTip();
        private string toolTipText;
        public TrackBarControl()
        {
            properties.Changed += (s, e) => { Minimum = properties.Minimum; Maximum = properties.Maximum; TickStyle = properties.TickStyle; AutoSize = properties.AutoSize; };
        }
        public string ToolTip { get { return toolTipText; } set { toolTipText = value; toolTip.SetToolTip(this, value); } }
        public string ToolTipTitle { get { return toolTip.ToolTipTitle; } set { toolTip.ToolTipTitle = value; } }
        public ToolTipIconType ToolTipIconType { get; set; }
        public RepositoryItemTrackBar Properties { get { return properties; } }
        RepositoryItem BaseEdit.Properties { get { return properties; } }
        public object EditValue { get { return Value; } set { if (initializing) initValue = value; else Value = Convert.ToInt32(value); } }
        public event EventHandler EditValueChanged;
        protected override void OnValueChanged(EventArgs e)
        {
            base.OnValueChanged(e);
            EditValueChanged?.Invoke(this, EventArgs.Empty);
            properties.RaiseEditValueChanged(this);
        }
    }
}

namespace DevExpress.XtraEditors.Filtering
{
    public class FilterColumn
    {
        public FilterColumn(string fieldName, string caption) { FieldName = fieldName; ColumnCaption = caption; }
        public string FieldName { get; private set; }
        public string ColumnCaption { get; private set; }
        public void SetColumnCaption(string caption) { ColumnCaption = caption; }
    }

    public class FilterColumnCollection : List<FilterColumn>
    {
        public FilterColumn this[string fieldName]
        {
            get { foreach (var c in this) if (c.FieldName == fieldName) return c; return null; }
        }
        public new void Remove(FilterColumn column) { base.Remove(column); }
    }
}

namespace DevExpress.XtraEditors
{
    using DevExpress.XtraEditors.Filtering;

    /// <summary>
    /// Filter editor: the filter is typed as an expression over the source's columns
    /// (DataView RowFilter syntax, e.g. <c>[Title] LIKE 'A%'</c>); the columns are listed above it.
    /// </summary>
    public class FilterControl : Panel
    {
        private readonly Label columnsLabel = new Label { Dock = DockStyle.Top, Height = 32 };
        private readonly TextBox expression = new TextBox { Dock = DockStyle.Fill, Multiline = true };
        private object sourceControl;
        public FilterControl()
        {
            Controls.Add(expression);
            Controls.Add(columnsLabel);
        }
        public FilterColumnCollection FilterColumns { get; } = new FilterColumnCollection();
        public object SourceControl
        {
            get { return sourceControl; }
            set
            {
                sourceControl = value;
                FilterColumns.Clear();
                var table = value as DataTable;
                if (table != null)
                    foreach (DataColumn c in table.Columns) FilterColumns.Add(new FilterColumn(c.ColumnName, c.Caption));
                ShowColumns();
            }
        }
        private void ShowColumns()
        {
            var names = new List<string>();
            foreach (var c in FilterColumns) names.Add("[" + c.FieldName + "]");
            columnsLabel.Text = string.Join(" ", names);
        }
        public string FilterString { get { return expression.Text; } set { expression.Text = value ?? ""; } }
        public CriteriaOperator FilterCriteria
        {
            get { return CriteriaOperator.Parse(FilterString); }
            set { FilterString = CriteriaOperator.ToString(value); }
        }
    }
}

namespace DevExpress.Data.Filtering
{
    public static class CriteriaToWhereClauseHelper
    {
        /// <summary>The criteria as a DataSet (DataView/Select) filter expression.</summary>
        public static string GetDataSetWhere(CriteriaOperator criteria) { return CriteriaOperator.ToString(criteria); }
    }
}
