// Stands in for the LAV Filters (LAV Splitter Source, LAV Video Decoder, LAV Audio Decoder), native DirectShow filters
// that 036's DSLAVSource makes by class id (SimplePlayer's LAV engine, the fingerprint builders' default). Like the
// stand-in's other filters, they are entered in its class-id table. The splitter source is the stand-in's file source (ffprobe/ffmpeg),
// whose pins give decoded RGB24 video and PCM audio already, so the decoders pass what they receive on unchanged.
namespace DirectShowLib
{
    using System.Runtime.InteropServices;

    [Guid("30032510-fa9b-3a23-a222-79edaa8bb3f9")]
    public class LAVSplitterSource : FileSource
    {
    }

    [Guid("abb04cab-33d4-3b72-aa61-b9c60269d53e")]
    public class LAVVideoDecoder : LAVDecoder
    {
    }

    [Guid("55bc2215-6e0b-399e-b8bc-daa576405638")]
    public class LAVAudioDecoder : LAVDecoder
    {
    }

    /// <summary>
    /// A decoder of decoded media: its output offers the type its input was connected with and sends on each buffer.
    /// </summary>
    public abstract class LAVDecoder : StandInFilter
    {
        protected LAVDecoder()
        {
            var output = new StandInPin(this, "Output", PinDirection.Output);
            Pins.Add(new StandInPin(this, "Input", PinDirection.Input, null, output.Deliver) { Connected = type => output.PreferredType = type });
            Pins.Add(output);
        }
    }
}
