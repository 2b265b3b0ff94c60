// The file writer that ends the stream with AddDump, which the editor reads its progress position from
// (032 VideoEditCore: IMediaSeeking of the writer).
namespace VisioForge.MediaFramework.Classes
{
    public partial class DSLameEncoder
    {
        public DSFileWriter dsDump => this.dump;
    }
}
