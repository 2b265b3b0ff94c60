namespace VisioForge.MediaFramework.Classes
{
    using System;

    using DirectShowLib;

    using VisioForge.MediaFramework.Interfaces;

    /// <summary>
    /// Infinite Pin Tee: hands one stream to any number of outputs.
    /// </summary>
    public partial class DSInfTee : DSBaseFilter
    {
        private static readonly DSFilterInitInfo InfTee = new DSFilterInitInfo { Name = "Infinite Pin Tee Filter", CLSID = new Guid("F8388A40-D5BB-11d0-BE5A-0080C706568E") };

        public DSInfTee()
        {
            this.Name = "Infinite Pin Tee Filter";
        }

        public bool Init(IFilterGraph2 filterGraph)
        {
            return this.InitCLSID(filterGraph, InfTee);
        }
    }

    /// <summary>
    /// Dump filter: writes the stream it receives to the file given as its name.
    /// </summary>
    public class DSDump : DSBaseFilter
    {
        private string fileName;

        public IFileSinkFilter Intf { get; private set; }

        /// <summary>
        /// File the dump filter writes; applied to the filter at once when it is in the graph.
        /// </summary>
        public string FileName
        {
            get => this.fileName;
            set
            {
                this.fileName = value;
                this.Intf?.SetFileName(value, null);
            }
        }

        public string Filename
        {
            get => this.FileName;
            set => this.FileName = value;
        }

        public bool Init(IFilterGraph2 filterGraph)
        {
            string fileName = this.Name;
            if (!this.InitCLSID(filterGraph, DSFilterInitInfoConsts.VFDump))
            {
                return false;
            }

            this.InitIntf();
            return this.Intf == null || this.Intf.SetFileName(fileName, null) == 0;
        }

        public void InitIntf()
        {
            this.Intf = this.Filter as IFileSinkFilter;
        }
    }

    /// <summary>
    /// MPEG-2 demultiplexer; output pins are created through its interface.
    /// </summary>
    public class DSMPEGDemux : DSCatFilter
    {
        private static readonly DSFilterInitInfo Demux = new DSFilterInitInfo { Name = "MPEG-2 Demultiplexer", CLSID = new Guid("AFB6C280-2C41-11D3-8A60-0000F81E0E4A") };

        public IMpeg2Demultiplexer Intf { get; private set; }

        public bool IntfAvailable => this.Intf != null;

        /// <summary>
        /// Adds the demultiplexer found under its name in the filter category.
        /// </summary>
        public bool InitCat(IFilterGraph2 filterGraph)
        {
            if (!this.Init(filterGraph))
            {
                return false;
            }

            this.InitIntf();
            return true;
        }

        /// <summary>
        /// Adds the system MPEG-2 demultiplexer.
        /// </summary>
        public new bool Init(IFilterGraph2 filterGraph)
        {
            if (!string.IsNullOrEmpty(this.Name) && this.Name != Demux.Name && base.Init(filterGraph))
            {
                return true;
            }

            return this.InitCLSID(filterGraph, Demux);
        }

        public void InitIntf()
        {
            this.Intf = this.Filter as IMpeg2Demultiplexer;
        }
    }
}

namespace VisioForge.MediaFramework.Classes
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Class id of the Windows Media ASF reader filter.
    /// </summary>
    [Guid("187463A0-5BB7-11D3-ACBE-0080C75E246E")]
    public class DSWMAsfReader
    {
    }
}
