/*
 * A context menu strip that builds its own professional renderer when constructed and exposes it
 * as a designer property whose contents, not the reference, are serialized.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Guna.UI.WinForms
{
    [ToolboxBitmap(typeof(ContextMenuStrip))]
    public class GunaContextMenuStrip : ContextMenuStrip
    {
        private GunaToolStripProfessionalRenderer renderStyle;

        public GunaContextMenuStrip()
        {
            // RenderStyle is assigned first because the call below receives it as an argument.
            RenderStyle = new GunaToolStripProfessionalRenderer(this);

            Singletons.StartupInitializer.Initialize();
            Singletons.InstanceHolder0062.Invoke(this, RenderStyle);
        }

        [Browsable(true)]
        [Category("Guna Properties")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public GunaToolStripProfessionalRenderer RenderStyle
        {
            get
            {
                return renderStyle;
            }
            set
            {
                // The setter only stores the new value; nothing else on the menu is changed here.
                renderStyle = value;
            }
        }
    }
}
