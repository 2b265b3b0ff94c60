// The filter that ends the stream (dump or file writer), which the editor reads its progress position from
// (032 VideoEditCore: IMediaSeeking of the writer).
namespace VisioForge.MediaFramework.Classes
{
    public partial class DSACMEncoder
    {
        public DSBaseFilter dsWavDest => (DSBaseFilter)this.dump ?? this.fileWriter;
    }
}
