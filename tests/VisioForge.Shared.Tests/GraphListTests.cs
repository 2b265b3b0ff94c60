using System;
using DirectShowLib;
using Xunit;

namespace VisioForge.Shared.Tests
{
    public class GraphListTests
    {
        [Fact]
        public void GraphCallbacksAttachAndDetachAsTheGraphSite()
        {
            var graph = new FilterGraph();
            var callbacks = new VFGraphCallbacks();
            var iid = Guid.Empty;

            callbacks.AssignToGraph(graph);
            graph.GetSite(ref iid, out object site);
            Assert.Same(callbacks, site);

            callbacks.Clear(graph);
            graph.GetSite(ref iid, out site);
            Assert.Null(site);
            Assert.Equal(0, callbacks.SelectedFilter(null));
        }

        [Fact]
        public void CameraLookupFailsWhenNoDeviceHasTheName()
        {
            // The device list of this machine is empty.
            var ex = Assert.Throws<Exception>(() => CameraControl.GetFilter("USB Camera"));
            Assert.Equal("Wrong device name", ex.Message);
            Assert.Throws<NullReferenceException>(() => CameraControl.VideoAdjust_Set((IBaseFilter)null, VisioForge.Types.VFVideoHardwareAdjustment.Brightness, 1, false));
        }
    }
}
