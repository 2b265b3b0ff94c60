namespace VisioForge.MediaFramework.Classes
{
    using DirectShowLib;

    /// <summary>
    /// What the player core (032) calls on a video renderer: its filter, rendering a source's stream into it,
    /// and refitting it to a new window size.
    /// </summary>
    public abstract partial class DSVideoRendererBase
    {
        /// <summary>The renderer filter in the graph.</summary>
        public IBaseFilter BaseFilter => this._videoRenderer;

        /// <summary>Renders the stream of <paramref name="mediaType"/> (any with null) from <paramref name="source"/> into the renderer; the HRESULT.</summary>
        public int RenderToFilter(ICaptureGraphBuilder2 captureBuilder, IBaseFilter source, DsGuid mediaType)
        {
            return captureBuilder.RenderStream(null, mediaType, source, null, this._videoRenderer);
        }

        /// <summary>Places the picture in the window at the renderer's current size.</summary>
        public virtual void UpdateWindowPosition(IFilterGraph2 filterGraph)
        {
            this.Update(filterGraph);
        }
    }
}
