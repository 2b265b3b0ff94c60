// Private helpers of VideoCaptureCore that the TV tuner pieces call and no piece declared.
using System.Threading;
using DirectShowLib;
using VisioForge.Types;

namespace VisioForge.Controls.VideoCapture
{
    public partial class VideoCaptureCore
    {
        /// <summary>
        /// Starts the scan of the tuner's channels on a worker thread; TVTuner_TuneChannels_Stop ends it.
        /// </summary>
        private void TVTuner_TuneChannels_Start_Main(VideoCaptureCore core)
        {
            core.tvtuner_tune_channel_stop = false;
            var thread = new Thread(core.TVTunerTuneChannels) { IsBackground = true };
            thread.Start();
        }

        /// <summary>
        /// Tunes every channel from the tuner's minimum to its maximum and reports each with its signal, video
        /// frequency and the scan's progress, then a last report (channel and frequency -1) at 100%.
        /// </summary>
        private void TVTunerTuneChannels()
        {
            IAMTVTuner tuner = null;
            this.dsVideoCaptureSource1?.GetTVTunerInterfaces(this.graphBuilder, out tuner);
            if (tuner == null)
            {
                this.logger?.Error("TV tuner is not available.");
                return;
            }

            tuner.ChannelMinMax(out int min, out int max);
            for (int channel = min; channel <= max && !this.tvtuner_tune_channel_stop; channel++)
            {
                if (tuner.put_Channel(channel, AMTunerSubChannel.Default, AMTunerSubChannel.Default) != 0)
                {
                    this.logger?.Error("Unable to tune the channel " + channel);
                }

                tuner.SignalPresent(out AMTunerSignalStrength strength);
                tuner.get_VideoFrequency(out int frequency);
                int progress = max > min ? (channel - min) * 100 / (max - min) : 100;
                this.onTVTunerTuneChannelsComplete?.Invoke(this, new TVTunerTuneChannelsEventArgs(strength == AMTunerSignalStrength.SignalPresent, channel, frequency, progress));
            }

            this.onTVTunerTuneChannelsComplete?.Invoke(this, new TVTunerTuneChannelsEventArgs(false, -1, -1, 100));
        }
    }
}
