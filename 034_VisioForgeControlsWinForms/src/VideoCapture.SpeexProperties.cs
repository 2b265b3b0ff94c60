using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using System.Drawing.Design;
using VisioForge.Controls.VideoCapture;
using System.Drawing.Text;
using VisioForge.Types;

namespace VisioForge.Controls.UI.WinForms
{
    public partial class VideoCapture : System.Windows.Forms.Panel
    {
        /// <summary>
        /// Speex encoder bitrate control
        /// </summary>
        [Category("Speex")]
        public SpeexBitrateControl Speex_BitrateControl
        {
            get { return Core.Speex_BitrateControl; }
            // The panel stores nothing itself, so a read always returns Core's current value. If
            // Core is null, both accessors throw NullReferenceException.
            set { Core.Speex_BitrateControl = value; }
        }

        /// <summary>
        /// Speex encoder use Discontinuous Transmition (DTX)
        /// </summary>
        [Category("Speex")]
        public bool Speex_UseDTX
        {
            get { return Core.Speex_UseDTX; }
            set { Core.Speex_UseDTX = value; }
        }

        /// <summary>
        /// Speex encoder use Voice activity Detection
        /// </summary>
        [Category("Speex")]
        public bool Speex_UseVAD
        {
            get { return Core.Speex_UseVAD; }
            set { Core.Speex_UseVAD = value; }
        }

        /// <summary>
        /// Speex encoder use Automatic Gain Control
        /// </summary>
        [Category("Speex")]
        public bool Speex_UseAGC
        {
            get { return Core.Speex_UseAGC; }
            set { Core.Speex_UseAGC = value; }
        }

        /// <summary>
        /// Speex encoder use Denoise
        /// </summary>
        [Category("Speex")]
        public bool Speex_UseDenoise
        {
            get { return Core.Speex_UseDenoise; }
            set { Core.Speex_UseDenoise = value; }
        }

        /// <summary>
        /// Speex encoder quality
        /// </summary>
        [Category("Speex")]
        public int Speex_Quality
        {
            get { return Core.Speex_Quality; }
            // This layer does no range check, so any int, including zero or a negative, goes
            // straight to Core and only Core's own limits apply.
            set { Core.Speex_Quality = value; }
        }

        /// <summary>
        /// Enables audio enhancer
        /// </summary>
        [Category("Main")]
        public bool Audio_Enhancer_Enabled
        {
            get { return Core.Audio_Enhancer_Enabled; }
            // Unlike the Speex settings, this switch is grouped under "Main" in the designer's
            // property grid, but it is forwarded to Core the same way.
            set { Core.Audio_Enhancer_Enabled = value; }
        }
    }
}
