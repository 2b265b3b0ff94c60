/*
 * Scales PCM or float audio in place by a gain for each channel, kept as an integer in which 10000
 * means unchanged. Callers set gains through the SetVolume overloads and then call Process for
 * each buffer. Process checks the enabled flag and an optional start/stop time window. When a
 * sample size is set, it splits the buffer into blocks and hands each one to DoDSP. DoDSP picks a
 * loop by bit depth and applies volume[c] to every interleaved sample of channel c.
 */
namespace VisioForge.MediaFramework.DSP;

using System;

public partial class Amplify : BaseAudioEffect
{
#pragma warning disable IDE0090 // Use 'new(...)'
    /// <summary>
    /// Gain for channel indexes 0 to 9, where 10000 is unity: 5000 halves each sample and 20000
    /// doubles it before clipping.
    /// </summary>
    private readonly uint[] volume = new uint[10];
#pragma warning restore IDE0090 // Use 'new(...)'

    public Amplify(bool enabled)
        : base(enabled)
    {
        // Every channel starts at 10000, so a new effect leaves the audio unchanged until a volume
        // is set.
        for (int i = 0; i < 10; i++)
        {
            this.volume[i] = 10000;
        }
    }

    public void SetVolume(byte channel, uint volume)
    {
        // A channel that fails the InRange(0, 9) check is ignored without error, so the index
        // never leaves the ten-entry array.
        if (!channel.InRange(0, 9))
        {
            return;
        }

        this.volume[channel] = volume;
    }

    public void SetVolume(uint volume)
    {
        // A non-negative channelToProcess limits the change to that one channel; otherwise all ten
        // gains get the same value.
        if (this.channelToProcess >= 0)
        {
            this.SetVolume((byte)this.channelToProcess, volume);
        }
        else
        {
            for (int i = 0; i < 10; i++)
            {
                this.volume[i] = volume;
            }
        }
    }

    public uint GetVolume(byte channel)
    {
        if (!channel.InRange(0, 9))
        {
            // Out-of-range channels read as 0 rather than throwing.
            return 0;
        }

        return this.volume[channel];
    }

    public uint GetVolume()
    {
        // Reports channel 0 only, which speaks for the other channels only after the all-channel
        // SetVolume.
        return this.volume[0];
    }

    public override bool Process(IntPtr buffer, int bufferSize, long currentTime)
    {
        if (!this.fEnabled)
        {
            return false;
        }

        // No window applies when both times are 0 or both are -1. Any other pair lets through only
        // buffers with StartTime <= currentTime <= StopTime, so StartTime 100 and StopTime 500
        // skip a buffer at 600.
        if (this.StartTime != 0L || this.StopTime != 0L)
        {
            if (this.StartTime != -1L || this.StopTime != -1L)
            {
                if (this.StartTime > currentTime)
                {
                    return false;
                }

                if (this.StopTime < currentTime)
                {
                    return false;
                }
            }
        }

        // With no sample size set, the whole buffer goes to DoDSP in one call.
        if (this.fSampleSize == 0)
        {
            this.DoDSP(buffer, bufferSize);
            return true;
        }

        // Bytes per block: for fSampleSize 1024, 16 bits and 2 channels this is 1024 * 2 * 2 =
        // 4096.
        int blockAlign = (int)(this.fSampleSize * (this.fBits / 8) * this.fChannels);

        int dataToProcess = bufferSize;

        while (dataToProcess > 0)
        {
            // The last block may be short: a 10000-byte buffer runs as 4096, 4096 and 1808 bytes,
            // each offset taken from how much data is left.
            int processingSize = dataToProcess <= blockAlign ? dataToProcess : blockAlign;
            IntPtr nextFrame = IntPtr.Add(buffer, bufferSize - dataToProcess);
            this.DoDSP(nextFrame, processingSize);
            dataToProcess -= blockAlign;
        }

        return true;
    }

    private unsafe void DoDSP(IntPtr buffer, int size)
    {
        // Frames in the block, e.g. 4096 / 2 / 2 = 1024. Samples are interleaved, so channel c of
        // frame i sits at index i * channels + c.
        int numSamples = (int)(size / (this.fBits / 8) / this.fChannels);
        byte bits = this.fBits;

        float amount;

        // Bit depths other than 8, 16, 24 and 32 leave the buffer unchanged.
        if (bits == 16)
        {
            short* data16 = (short*)buffer;
            for (int c = 0; c < this.fChannels; c++)
            {
                for (int i = 0; i < numSamples; i++)
                {
                    data16[(i * this.fChannels) + c] = DSPUtils.Clip16(data16[(i * this.fChannels) + c] * this.volume[c] / 10000F);
                }
            }
        }
        else if (bits == 8)
        {
            byte* data8 = (byte*)buffer;
            for (int c = 0; c < this.fChannels; c++)
            {
                for (int i = 0; i < numSamples; i++)
                {
                    // 8-bit PCM is unsigned around 128, so each value is centred, scaled, clipped
                    // and shifted back.
                    data8[(i * this.fChannels) + c] = (byte)(DSPUtils.Clip8((data8[(i * this.fChannels) + c] - 128) * this.volume[c] / 10000F) + 128);
                }
            }
        }
        else if (bits == 24)
        {
            PCM24Sample* data24 = (PCM24Sample*)buffer;
            for (int c = 0; c < this.fChannels; c++)
            {
                for (int i = 0; i < numSamples; i++)
                {
                    // 24-bit samples are widened to 32-bit ints for the integer multiply and
                    // narrowed again after clipping.
                    data24[(i * this.fChannels) + c] = DSPUtils.Cvt32BitTo24(DSPUtils.Clip24(DSPUtils.Cvt24BitTo32(data24[(i * this.fChannels) + c]) * this.volume[c] / 10000L));
                }
            }
        }
        else if (bits == 32)
        {
            // Float samples are multiplied without clipping, so gains above 10000 can push them
            // past ±1.0.
            if (this.fFloat)
            {
                float* dataFloat = (float*)buffer;
                for (int c = 0; c < this.fChannels; c++)
                {
                    amount = this.volume[c] / 10000F;
                    for (int i = 0; i < numSamples; i++)
                    {
                        dataFloat[(i * this.fChannels) + c] = dataFloat[(i * this.fChannels) + c] * amount;
                    }
                }
            }
            else
            {
                int* data = (int*)buffer;
                for (int c = 0; c < this.fChannels; c++)
                {
                    for (int i = 0; i < numSamples; i++)
                    {
                        data[(i * this.fChannels) + c] = DSPUtils.Clip32(data[(i * this.fChannels) + c] * this.volume[c] / 10000);
                    }
                }
            }
        }
    }
}
