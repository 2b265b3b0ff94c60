using System;

namespace VisioForge.MediaFramework.DSP
{
    /// <summary>
    /// Folds a multichannel stream (WAVE channel order: front left, front right, centre, LFE, then
    /// back/side channels) into the two front channels; the other channels are silenced, so the
    /// buffer keeps its layout. Centre goes to both sides at -3 dB, LFE at -6 dB, surround channels
    /// alternate left/right (an unpaired last one goes to both at -3 dB). The sum is scaled so a full
    /// scale signal on every channel stays in range. Mono and stereo pass unchanged.
    /// </summary>
    public class DownMix : FrameAudioEffect
    {
        private const double Half = 0.7071067811865476;

        public DownMix(bool enabled)
            : base(enabled)
        {
        }

        protected override void ProcessFrame(double[] frame)
        {
            int channels = frame.Length;
            if (channels <= 2)
            {
                return;
            }

            double left = frame[0];
            double right = frame[1];
            double weight = 1;

            left += frame[2] * Half;
            right += frame[2] * Half;
            weight += Half;

            if (channels > 3)
            {
                left += frame[3] * 0.5;
                right += frame[3] * 0.5;
                weight += 0.5;
            }

            int surround = channels - 4;
            for (int c = 4; c < channels; c++)
            {
                bool unpaired = surround % 2 == 1 && c == 4;
                if (unpaired)
                {
                    left += frame[c] * Half;
                    right += frame[c] * Half;
                }
                else if ((c - (surround % 2)) % 2 == 0)
                {
                    left += frame[c];
                }
                else
                {
                    right += frame[c];
                }

                frame[c] = 0;
            }

            if (surround > 0)
            {
                weight += (surround % 2 == 1 ? Half : 0) + surround / 2;
            }

            frame[0] = left / weight;
            frame[1] = right / weight;
            frame[2] = 0;
            if (channels > 3)
            {
                frame[3] = 0;
            }
        }
    }
}
