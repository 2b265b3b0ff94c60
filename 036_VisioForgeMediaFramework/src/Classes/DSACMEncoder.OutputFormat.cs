namespace VisioForge.MediaFramework.Classes
{
    using DirectShowLib;

    /// <summary>
    /// The editor's PCM/ACM output: the format by name, and the encoder added to the graph before its input is
    /// connected (the format itself is applied in Build, once the input's formats are known).
    /// </summary>
    public partial class DSACMEncoder
    {
        public string Format
        {
            get => this.outFormat;
            set => this.outFormat = value;
        }

        public bool SelectOutputFormat(IFilterGraph2 filterGraph)
        {
            return this.Init(filterGraph);
        }
    }
}
