/*
 * Bundles one skin bitmap with its rectangle, anchor styles, reference control size and string id,
 * all set once through the constructor and kept as settable properties.
 */
using System.Drawing;
using System.Windows.Forms;

namespace VisioForge.Controls.UI.WinForms
{
    class SkinImageLayer
    {
        public Rectangle Rect { get; set; }
        public Bitmap Image { get; set; }
        public AnchorStyles Anchor { get; set; }
        
        public Size OriginalControlSize { get;set;}

        public string ID { get; set; }

        /// <summary>
        /// Arguments are stored unchecked; the Bitmap reference is kept as passed, not copied.
        /// </summary>
        public SkinImageLayer(Rectangle rect, Bitmap image, AnchorStyles anchor, Size originalControlSize, string id)
        {
            this.Rect = rect;
            this.Image = image;
            this.Anchor = anchor;
            this.OriginalControlSize = originalControlSize;
            this.ID = id;
        }
    }
}
