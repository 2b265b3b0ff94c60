/*
 * Pairs a DSBDASource with an IFilterGraph2 in one object; the constructor just stores both
 * arguments in public fields, which stay writable afterwards.
 */
using DirectShowLib;
using DirectShowLib.SBE;

namespace VisioForge.MediaFramework.BDA
{
    public class DSBDASourceThreadData
    {
        public DSBDASourceThreadData(DSBDASource source, IFilterGraph2 filterGraph)
        {
            Source = source;
            FilterGraph = filterGraph;
        }

        public DSBDASource Source;

        public IFilterGraph2 FilterGraph;
    }
}
