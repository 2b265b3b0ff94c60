// The AVI muxer the editor reads its progress position from (032 VideoEditCore: IMediaSeeking of the writer).
namespace VisioForge.MediaFramework.Classes
{
    public partial class DSDVEncoder
    {
        public DSBaseFilter dsAVIMux => this.aviMux;
    }
}
