namespace VisioForge.MediaFramework.Classes
{
    using System;

    using VisioForge.MediaFramework.Classes;
    using DirectShowLib;
    using Serilog;
    using VisioForge.Shared;

    /// <summary>
    /// The ds video renderer none.
    /// </summary>
    public class DSVideoRendererNone : DSVideoRendererBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DSVideoRendererNone"/> class.
        /// </summary>
        /// <param name="logger">The logger.</param>
        public DSVideoRendererNone(ILogger logger)
            : base(logger)
        {
        }

        /// <inheritdoc />
        public override void Init(IFilterGraph2 filterGraph, int pipCount)
        {
            // This renderer accepts video and shows nothing, so the graph can run without a
            // display window.
            var clsid = new Guid("C1F400A4-3F08-11d3-9F0B-006008039E37"); // Null NullScreen

            // No window setup is done, so Update has nothing to adjust.
            this._videoRenderer = FilterGraphTools.AddFilterFromClsid(filterGraph, new DSFilterInitInfo(clsid, "Screen Null Renderer"), null);
        }

        /// <inheritdoc />
        public override void Update(IFilterGraph2 filterGraph)
        {
        }
    }
}
