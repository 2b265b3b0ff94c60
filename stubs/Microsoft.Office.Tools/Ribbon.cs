// Stand-in for the Office tools (VSTO) ribbon, Microsoft.Office.Tools.Ribbon: the tabs, groups and controls a
// ribbon class builds through its factory, as plain objects. Office draws no ribbon here; the host plays the
// user on it with PerformClick, PerformSelect and PerformTextChange, which act only on an enabled control.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using Microsoft.Office.Core;

namespace Microsoft.Office.Tools.Ribbon
{
    public delegate void RibbonControlEventHandler(object sender, RibbonControlEventArgs e);

    public class RibbonControlEventArgs : EventArgs
    {
        internal RibbonControlEventArgs(RibbonControl control) { Control = control; }
        public RibbonControl Control { get; }
    }

    public enum RibbonControlIdType { Custom, Office }

    public class RibbonControlId
    {
        public RibbonControlIdType ControlIdType { get; set; }
    }

    public abstract class RibbonComponent : Component
    {
        public string Name { get; set; }
        public string Label { get; set; }

        // Office lays the ribbon out: the stand-in lays nothing out, so these change nothing.
        public void SuspendLayout() { }
        public void ResumeLayout(bool performLayout) { }
        public void PerformLayout() { }
    }

    public abstract class RibbonControl : RibbonComponent
    {
        public bool Enabled { get; set; } = true;
    }

    /// <summary>Keeps the ribbons made with it, for the add-in's ribbon collection.</summary>
    public class RibbonFactory
    {
        internal readonly List<RibbonBase> Ribbons = new List<RibbonBase>();

        public RibbonTab CreateRibbonTab() { return new RibbonTab(); }
        public RibbonGroup CreateRibbonGroup() { return new RibbonGroup(); }
        public RibbonButton CreateRibbonButton() { return new RibbonButton(); }
        public RibbonDropDown CreateRibbonDropDown() { return new RibbonDropDown(); }
        public RibbonDropDownItem CreateRibbonDropDownItem() { return new RibbonDropDownItem(); }
        public RibbonEditBox CreateRibbonEditBox() { return new RibbonEditBox(); }
        public RibbonSeparator CreateRibbonSeparator() { return new RibbonSeparator(); }
    }

    public abstract class RibbonBase : RibbonComponent
    {
        protected RibbonBase(RibbonFactory factory)
        {
            Factory = factory;
            factory.Ribbons.Add(this);
        }

        public RibbonFactory Factory { get; }
        public string RibbonType { get; set; }
        public IList<RibbonTab> Tabs { get; } = new List<RibbonTab>();
    }

    public abstract class RibbonCollectionBase
    {
        private readonly RibbonFactory factory;
        protected RibbonCollectionBase(RibbonFactory factory) { this.factory = factory; }
        protected T GetRibbon<T>() where T : RibbonBase { return factory.Ribbons.OfType<T>().FirstOrDefault(); }
    }

    public class RibbonTab : RibbonComponent
    {
        public RibbonControlId ControlId { get; } = new RibbonControlId();
        public IList<RibbonGroup> Groups { get; } = new List<RibbonGroup>();
    }

    public class RibbonGroup : RibbonComponent
    {
        public IList<RibbonControl> Items { get; } = new List<RibbonControl>();
    }

    public class RibbonSeparator : RibbonControl
    {
    }

    public class RibbonButton : RibbonControl
    {
        public RibbonControlSize ControlSize { get; set; }
        public string OfficeImageId { get; set; }
        public bool ShowImage { get; set; }
        public Image Image { get; set; }
        public event RibbonControlEventHandler Click;

        public void PerformClick()
        {
            if (Enabled)
                Click?.Invoke(this, new RibbonControlEventArgs(this));
        }
    }

    public class RibbonDropDownItem : RibbonComponent
    {
    }

    /// <summary>Office shows the first item as selected until another is chosen.</summary>
    public class RibbonDropDown : RibbonControl
    {
        private RibbonDropDownItem selected;

        public IList<RibbonDropDownItem> Items { get; } = new List<RibbonDropDownItem>();
        public string SizeString { get; set; }
        public event RibbonControlEventHandler SelectionChanged;

        public RibbonDropDownItem SelectedItem
        {
            get { return selected != null && Items.Contains(selected) ? selected : Items.FirstOrDefault(); }
            set { selected = value; }
        }

        public int SelectedItemIndex
        {
            get { return Items.IndexOf(SelectedItem); }
            set { selected = Items[value]; }
        }

        public void PerformSelect(int index)
        {
            if (!Enabled)
                return;
            SelectedItemIndex = index;
            SelectionChanged?.Invoke(this, new RibbonControlEventArgs(this));
        }
    }

    public class RibbonEditBox : RibbonControl
    {
        public string SizeString { get; set; }
        public string Text { get; set; }
        public event RibbonControlEventHandler TextChanged;

        public void PerformTextChange(string text)
        {
            if (!Enabled)
                return;
            Text = text;
            TextChanged?.Invoke(this, new RibbonControlEventArgs(this));
        }
    }
}
