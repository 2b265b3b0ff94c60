// The muxer the editor reads its progress position from (032 VideoEditCore: IMediaSeeking of the writer).
namespace VisioForge.MediaFramework.Classes
{
    public partial class DSAVIEncoder
    {
        public DSBaseFilter dsAVIMux => this.mux;
    }
}
