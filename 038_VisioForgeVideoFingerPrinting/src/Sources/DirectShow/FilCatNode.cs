using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace VisioForge.VideoFingerPrinting.Sources.DirectShow
{
    /// <summary>
    /// Structure defines the information of a DirectShow Filter
    /// </summary>
    public struct FilCatNode
    {
        /// <summary>
        /// Friendly filter name
        /// </summary>
        public string FriendlyName { get; set; }

        /// <summary>
        /// Filter description
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Filter Class ID.
        /// </summary>
        public Guid CLSID { get; set; }

        /// <summary>
        /// Filter FOURCC
        /// </summary>
        public string FOURCC { get; set; }


        /// <summary>
        /// Filter device path
        /// </summary>
        public string DevicePath { get; set; }
    }
}
