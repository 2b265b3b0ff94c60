namespace VisioForge.MediaFramework.Classes
{
    using DirectShowLib;

    public partial class DSScreenRenderer
    {
        /// <summary>
        /// The renderer filter in the graph; null before Init.
        /// </summary>
        protected IBaseFilter RendererFilter => this.dsPlayerBaseFilter;
    }
}
