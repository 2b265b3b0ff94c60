using System;
using System.Runtime.InteropServices;

using DirectShowLib;

namespace VisioForge.MediaFramework
{
    /// <summary>
    /// Two graphs joined through the GMF bridge: the sink filter in the source graph and the
    /// source filter in the render graph that the controller bridged.
    /// </summary>
    public partial class GraphBridge : IDisposable
    {
        public GraphBridge(IGMFBridgeController controller, object sourceGraphSinkFilter, object renderGraphSourceFilter)
        {
            Controller = controller;
            SourceGraphSinkFilter = sourceGraphSinkFilter;
            RenderGraphSourceFilter = renderGraphSourceFilter;
        }

        public IGMFBridgeController Controller { get; private set; }

        public object SourceGraphSinkFilter { get; private set; }

        public object RenderGraphSourceFilter { get; private set; }

        /// <summary>
        /// The two ends, by filter name where the filter gives one, for the debug log.
        /// </summary>
        public string Describe()
        {
            return "GMF bridge: " + FilterName(SourceGraphSinkFilter) + " -> " + FilterName(RenderGraphSourceFilter);
        }

        public void Dispose()
        {
            Release(SourceGraphSinkFilter);
            Release(RenderGraphSourceFilter);
            SourceGraphSinkFilter = null;
            RenderGraphSourceFilter = null;
            Controller = null;
        }

        private static string FilterName(object filter)
        {
            if (filter is IBaseFilter baseFilter && baseFilter.QueryFilterInfo(out FilterInfo info) == 0)
            {
                return info.achName;
            }

            return filter == null ? "(none)" : filter.GetType().Name;
        }

        private static void Release(object filter)
        {
            if (filter != null && Marshal.IsComObject(filter))
            {
                Marshal.ReleaseComObject(filter);
            }
        }
    }

    /// <summary>
    /// A graph the core keeps by name (the main graph and the graphs bridged to it).
    /// </summary>
    public partial class GraphEntry
    {
        public GraphEntry(string name, IFilterGraph2 graph)
        {
            Name = name;
            Graph = graph;
        }

        public string Name { get; }

        public IFilterGraph2 Graph { get; }
    }
}
