namespace VisioForge.MediaFramework.Classes
{
    using DirectShowLib;

    using VisioForge.MediaFramework.Helpers;

    /// <summary>
    /// What the editor adds to the AVI writer.
    /// </summary>
    public partial class DSAVIEncoder
    {
        /// <summary>
        /// Once the audio streams are connected, takes the audio encoders whose input stayed unconnected out of the
        /// graph, so that the multiplexer gets only the streams that came.
        /// </summary>
        public void OptimizeGraph(IFilterGraph2 filterGraph)
        {
            for (int i = 0; i < MaxAudioStreams; i++)
            {
                var encoder = this.audioEncoders[i];
                if (encoder?.Filter == null || (encoder.GetIn(out IPin inPin) && PinHelper.PinConnected(inPin)))
                {
                    continue;
                }

                EncoderGraphHelper.Remove(filterGraph, encoder);
                this.audioEncoders[i] = null;
            }
        }
    }
}
