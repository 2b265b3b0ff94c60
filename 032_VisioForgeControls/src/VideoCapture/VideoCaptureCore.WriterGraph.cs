// Members of VideoCaptureCore that separate capture's writer needs and no piece declared.
namespace VisioForge.Controls.VideoCapture
{
    using DirectShowLib;

    public partial class VideoCaptureCore
    {
        /// <summary>
        /// The graph the file writer goes in: separate capture's bridge capture graph, whose media
        /// control starts, stops and renames its files, else the main graph.
        /// </summary>
        private IFilterGraph2 WriterGraph => this.bridgeCaptureGraph ?? this.filterGraph;
    }
}
