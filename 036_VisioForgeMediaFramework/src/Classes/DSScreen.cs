namespace VisioForge.MediaFramework.Classes
{
    using DirectShowLib;

    /// <summary>
    /// The screen renderer under the name the older capture code (VideoCaptureSlave) uses, with the
    /// names it gives the renderer's filter and settings.
    /// </summary>
    public partial class DSScreen : DSScreenRenderer
    {
        /// <summary>
        /// The renderer filter in the graph.
        /// </summary>
        public IBaseFilter dsVideoRenderer => this.RendererFilter;

        /// <summary>
        /// The renderer filter, queried for its mixer interfaces.
        /// </summary>
        public IBaseFilter dsMixer => this.RendererFilter;

        public int VideoWidth
        {
            get => this.VideoInWidth;
            set => this.VideoInWidth = value;
        }

        public int VideoHeight
        {
            get => this.VideoInHeight;
            set => this.VideoInHeight = value;
        }

        /// <summary>
        /// Position of the video in its window.
        /// </summary>
        public int ScreenLeft { get; set; }

        public int ScreenTop { get; set; }

        public int RendererZOrder { get; set; }

        public string DeinterlaceMode
        {
            get => this.DeinterlaceVMR9Mode;
            set => this.DeinterlaceVMR9Mode = value;
        }

        public bool DeinterlaceUseDefault
        {
            get => this.DeinterlaceVMR9UseDefault;
            set => this.DeinterlaceVMR9UseDefault = value;
        }

        public IBaseFilter GetRenderer() => this.RendererFilter;

        /// <summary>
        /// A renderer that shows nothing (the null renderer), for a graph without a window.
        /// </summary>
        public void InitNullRenderer(IFilterGraph2 filterGraph)
        {
            this.InitNone(filterGraph);
        }
    }
}
