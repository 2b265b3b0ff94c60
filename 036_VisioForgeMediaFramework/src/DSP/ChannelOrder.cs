namespace VisioForge.MediaFramework.DSP
{
    /// <summary>
    /// Reorders channels: each row of the order table is (output channel, source channel); a
    /// channel named in no row keeps its own signal. Rows naming a channel the stream lacks are
    /// skipped.
    /// </summary>
    public class ChannelOrder : FrameAudioEffect
    {
        private readonly byte[] order = new byte[10];

        private double[] source = new double[10];

        public ChannelOrder(bool enabled)
            : base(enabled)
        {
            for (byte i = 0; i < 10; i++)
            {
                order[i] = i;
            }
        }

        public void SetOrder(byte[,] orders)
        {
            for (byte i = 0; i < 10; i++)
            {
                order[i] = i;
            }

            for (int row = 0; row < orders.GetLength(0); row++)
            {
                if (orders[row, 0].InRange(0, 9) && orders[row, 1].InRange(0, 9))
                {
                    order[orders[row, 0]] = orders[row, 1];
                }
            }
        }

        protected override void ProcessFrame(double[] frame)
        {
            int channels = frame.Length < 10 ? frame.Length : 10;
            for (int c = 0; c < channels; c++)
            {
                source[c] = frame[c];
            }

            for (int c = 0; c < channels; c++)
            {
                if (order[c] < channels)
                {
                    frame[c] = source[order[c]];
                }
            }
        }
    }
}
