// Stand-in for DevExpress.Utils, DevExpress.Data, DevExpress.LookAndFeel, DevExpress.Skins,
// DevExpress.UserSkins and DevExpress.Images: appearance, tool tips, image lists and skins on plain WinForms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public enum DefaultBoolean { True, False, Default }
    public enum HorzAlignment { Default, Near, Center, Far }
    public enum VertAlignment { Default, Top, Center, Bottom }
    public enum WordWrap { Default, NoWrap, Wrap }
    public enum Trimming { Default, None, Character, Word, EllipsisCharacter, EllipsisWord, EllipsisPath }
    public enum FormatType { None, Numeric, DateTime, Custom }
    public enum ToolTipIconType { None, Application, Asterisk, Error, Exclamation, Hand, Information, Question, Warning, WindLogo }

    public class AppearanceOptions
    {
        public bool UseFont { get; set; }
        public bool UseForeColor { get; set; }
        public bool UseBackColor { get; set; }
        public bool UseTextOptions { get; set; }
        public bool UseBorderColor { get; set; }
        public bool UseImage { get; set; }
    }

    public class TextOptions
    {
        public HorzAlignment HAlignment { get; set; }
        public VertAlignment VAlignment { get; set; }
        public WordWrap WordWrap { get; set; }
        public Trimming Trimming { get; set; }
    }

    /// <summary>Colours and font of a control part; a control copies them onto itself when set.</summary>
    public class AppearanceObject
    {
        private Font font;
        private Color foreColor, backColor;
        public event EventHandler Changed;
        public AppearanceObject() { Options = new AppearanceOptions(); TextOptions = new TextOptions(); }
        public Font Font { get { return font; } set { font = value; Options.UseFont = true; Changed?.Invoke(this, EventArgs.Empty); } }
        public Color ForeColor { get { return foreColor; } set { foreColor = value; Options.UseForeColor = true; Changed?.Invoke(this, EventArgs.Empty); } }
        public Color BackColor { get { return backColor; } set { backColor = value; Options.UseBackColor = true; Changed?.Invoke(this, EventArgs.Empty); } }
        public Color BackColor2 { get; set; }
        public Color BorderColor { get; set; }
        public AppearanceOptions Options { get; private set; }
        public TextOptions TextOptions { get; private set; }
        public void Assign(AppearanceObject other)
        {
            if (other == null) return;
            if (other.font != null) Font = other.font;
            if (other.Options.UseForeColor) ForeColor = other.foreColor;
            if (other.Options.UseBackColor) BackColor = other.backColor;
        }
    }

    public class SerializableAppearanceObject : AppearanceObject { }

    public class KeyShortcut
    {
        public KeyShortcut(Keys key) { Key = key; }
        public Keys Key { get; private set; }
    }

    public class ToolTipItem
    {
        public string Text { get; set; }
        public Image Image { get; set; }
        public int LeftIndent { get; set; }
    }
    public class ToolTipTitleItem : ToolTipItem { }
    public class ToolTipSeparatorItem : ToolTipItem { }

    public class SuperToolTip
    {
        public List<ToolTipItem> Items { get; } = new List<ToolTipItem>();
        public override string ToString()
        {
            var parts = new List<string>();
            foreach (var i in Items) if (!string.IsNullOrEmpty(i.Text)) parts.Add(i.Text);
            return string.Join(Environment.NewLine, parts);
        }
    }

    /// <summary>
    /// Serialized image strip of an ImageCollection (as the designer stores it). A resource reads it from
    /// a picture of square images side by side, each as wide as the picture is high.
    /// </summary>
    [Serializable]
    public class ImageCollectionStreamer
    {
        public ImageCollectionStreamer(ImageCollection owner) { }
        public ImageCollectionStreamer(System.IO.Stream stream)
        {
            using (var strip = new Bitmap(stream))
                for (int x = 0; x + strip.Height <= strip.Width; x += strip.Height)
                    Images.Add(strip.Clone(new Rectangle(x, 0, strip.Height, strip.Height), strip.PixelFormat));
        }
        public List<Image> Images { get; } = new List<Image>();
    }

    public class ImageCollectionImages : IEnumerable<Image>
    {
        private readonly List<Image> images = new List<Image>();
        private readonly List<string> keys = new List<string>();
        public int Count { get { return images.Count; } }
        public Image this[int index] { get { return index >= 0 && index < images.Count ? images[index] : null; } }
        public Image this[string key] { get { return this[IndexOf(key)]; } }
        public void Add(Image image) { Add(image, ""); }
        public void Add(Image image, string key) { images.Add(image); keys.Add(key ?? ""); }
        public void Insert(int index, Image image, string key)
        {
            if (index < 0 || index > images.Count) index = images.Count;
            images.Insert(index, image); keys.Insert(index, key ?? "");
        }
        public int IndexOf(string key) { return keys.IndexOf(key); }
        public int IndexOf(Image image) { return images.IndexOf(image); }
        public void SetKeyName(int index, string key) { if (index >= 0 && index < keys.Count) keys[index] = key; }
        public void Clear() { images.Clear(); keys.Clear(); }
        public IEnumerator<Image> GetEnumerator() { return images.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return images.GetEnumerator(); }
    }

    public class ImageCollection : Component, ISupportInitialize
    {
        void ISupportInitialize.BeginInit() { } void ISupportInitialize.EndInit() { }
        public ImageCollection() { }
        public ImageCollection(IContainer container) { container?.Add(this); }
        public ImageCollectionImages Images { get; } = new ImageCollectionImages();
        public Size ImageSize { get; set; } = new Size(16, 16);
        public Color TransparentColor { get; set; }
        public ImageCollectionStreamer ImageStream
        {
            get { var s = new ImageCollectionStreamer(this); s.Images.AddRange(Images); return s; }
            set { if (value == null) return; Images.Clear(); foreach (var i in value.Images) Images.Add(i); }
        }
        public void InsertGalleryImage(string name, string path, Image image, int index)
        {
            Images.Insert(index, image ?? new Bitmap(16, 16), name);
        }
        public void AddImage(Image image) { Images.Add(image); }
        public void AddImage(Image image, string key) { Images.Add(image, key); }

        /// <summary>The image with the given index or key of an ImageCollection or ImageList.</summary>
        public static Image GetImageListImage(object images, object index)
        {
            var ic = images as ImageCollection;
            if (ic != null) return index is string ? ic.Images[(string)index] : ic.Images[Convert.ToInt32(index)];
            var il = images as ImageList;
            if (il != null)
            {
                if (index is string) return il.Images.ContainsKey((string)index) ? il.Images[(string)index] : null;
                int i = Convert.ToInt32(index);
                return i >= 0 && i < il.Images.Count ? il.Images[i] : null;
            }
            return null;
        }

        /// <summary>A WinForms ImageList with the same images, for the plain controls.</summary>
        public ImageList ToImageList()
        {
            var il = new ImageList { ImageSize = ImageSize, ColorDepth = ColorDepth.Depth32Bit };
            foreach (var i in Images) il.Images.Add(i ?? new Bitmap(ImageSize.Width, ImageSize.Height));
            return il;
        }
    }

    public class SharedImageCollection : Component, ISupportInitialize
    {
        void ISupportInitialize.BeginInit() { } void ISupportInitialize.EndInit() { }
        public SharedImageCollection() { ImageSource = new ImageCollection(); }
        public SharedImageCollection(IContainer container) : this() { container?.Add(this); }
        public ImageCollection ImageSource { get; private set; }
        public Control ParentControl { get; set; }
    }

    public class DXMouseEventArgs : MouseEventArgs
    {
        public DXMouseEventArgs(MouseButtons buttons, int clicks, int x, int y, int delta) : base(buttons, clicks, x, y, delta) { }
        public bool Handled { get; set; }
        public static DXMouseEventArgs GetMouseArgs(MouseEventArgs e)
        {
            return e as DXMouseEventArgs ?? new DXMouseEventArgs(e.Button, e.Clicks, e.X, e.Y, e.Delta);
        }
    }

    public class FormatInfo
    {
        public FormatType FormatType { get; set; }
        public string FormatString { get; set; } = "";
        public string Format(object value)
        {
            if (value == null || string.IsNullOrEmpty(FormatString)) return value?.ToString() ?? "";
            var f = value as IFormattable;
            return f != null ? f.ToString(FormatString, null) : value.ToString();
        }
    }
}

namespace DevExpress.Utils.Menu
{
    public class DXMenuItem
    {
        public DXMenuItem() { }
        public DXMenuItem(string caption) { Caption = caption; }
        public DXMenuItem(string caption, EventHandler click) { Caption = caption; Click += click; }
        public string Caption { get; set; }
        public bool BeginGroup { get; set; }
        public bool Enabled { get; set; } = true;
        public object Tag { get; set; }
        public event EventHandler Click;
        public void OnClick() { Click?.Invoke(this, EventArgs.Empty); }
    }
}

namespace DevExpress.Data
{
    public enum ColumnSortOrder { None, Ascending, Descending }
    public enum UnboundColumnType { Bound, Integer, Decimal, DateTime, String, Boolean, Object }
}

namespace DevExpress.Data.Filtering
{
    /// <summary>A filter expression in the DataView RowFilter syntax.</summary>
    public class CriteriaOperator
    {
        private readonly string text;
        protected CriteriaOperator(string text) { this.text = text ?? ""; }
        public static CriteriaOperator Parse(string criteria, params object[] parameters)
        {
            if (string.IsNullOrEmpty(criteria)) return null;
            return new CriteriaOperator(criteria);
        }
        public static string ToString(CriteriaOperator criteria) { return criteria == null ? "" : criteria.text; }
        public override string ToString() { return text; }
    }
}

namespace DevExpress.LookAndFeel
{
    public class UserLookAndFeel
    {
        public static UserLookAndFeel Default { get; } = new UserLookAndFeel();
        public string SkinName { get; set; } = "DevExpress Style";
        public bool UseDefaultLookAndFeel { get; set; } = true;
        public bool UseWindowsXPTheme { get; set; }
        public void SetSkinStyle(string skinName) { SkinName = skinName; }
    }

    public class DefaultLookAndFeel : Component
    {
        public DefaultLookAndFeel() { }
        public DefaultLookAndFeel(IContainer container) { container?.Add(this); }
        public UserLookAndFeel LookAndFeel { get { return UserLookAndFeel.Default; } }
    }
}

namespace DevExpress.Skins
{
    public class SkinContainer
    {
        public SkinContainer(string name) { SkinName = name; }
        public string SkinName { get; private set; }
    }

    public class SkinManager
    {
        public static SkinManager Default { get; } = new SkinManager();
        private readonly List<SkinContainer> skins = new List<SkinContainer> { new SkinContainer("DevExpress Style") };
        public IEnumerable<SkinContainer> Skins { get { return skins; } }
        internal void Register(string name)
        {
            foreach (var s in skins) if (s.SkinName == name) return;
            skins.Add(new SkinContainer(name));
        }
    }
}

namespace DevExpress.UserSkins
{
    public static class BonusSkins
    {
        /// <summary>Makes the extra skin names known; all of them draw as plain WinForms.</summary>
        public static void Register()
        {
            foreach (var n in new[] { "Office 2007 Blue", "Office 2010 Silver", "Black", "Blue", "Caramel", "Lilian", "Money Twins", "Seven" })
                DevExpress.Skins.SkinManager.Default.Register(n);
        }
    }
}

namespace DevExpress.Images
{
    public class ImageResourceCache
    {
        public static ImageResourceCache Default { get; } = new ImageResourceCache();
        /// <summary>No gallery ships here: a blank 16x16 image of the requested name.</summary>
        public Image GetImage(string name) { return new Bitmap(16, 16); }
    }
}
