using System;
using VisioForge.Types;

namespace VisioForge.Controls.VideoCapture
{
    /// <summary>
    /// Slave class for video capture
    /// </summary>
    public sealed partial class VideoCaptureSlave : IDisposable
    {
        #region Public events

        /// <summary>
        /// This event is fired when audio vu meter value is calculated.
        /// </summary>
        public event EventHandler<VUMeterMaxSampleEventArgs> OnAudioVUMeterProMaximumCalculated;

        /// <summary>
        /// This event is fired when motion detected.
        /// </summary>
        public event EventHandler<MotionDetectionEventArgs> OnMotion;

        /// <summary>
        /// This event is fired when tuner tune channel.
        /// </summary>
        public event EventHandler<TVTunerTuneChannelsEventArgs> OnTVTunerTuneChannels;

        /// <summary>
        /// Raises the tuner channel tuning event.
        /// </summary>
        /// <param name="e">Event arguments.</param>
        private void RaiseTVTunerTuneChannels(TVTunerTuneChannelsEventArgs e)
        {
            // Copying the event into a local before the null check keeps the test and the call on
            // the same delegate. If a subscriber is removed on another thread between the two
            // steps, reading the field a second time could return null and throw a
            // NullReferenceException.
            EventHandler<TVTunerTuneChannelsEventArgs> handler = OnTVTunerTuneChannels;
            // No subscribers means a null delegate, so tuning events raised before the host
            // attaches a handler are dropped silently and no exception is thrown.
            if (handler != null)
            {
                // Invoke runs every subscriber synchronously on the raising thread, in the order
                // they subscribed. An exception from one handler propagates to the caller of
                // RaiseTVTunerTuneChannels and stops the remaining handlers in the invocation list
                // from running, so handlers should not throw or block.
                handler.Invoke(this, e);
            }
        }

        /// <summary>
        /// Called on preview start
        /// </summary>
        public event EventHandler<EventArgs> OnStart;

        /// <summary>
        /// Called on preview stop
        /// </summary>
        public event EventHandler<EventArgs> OnStop;

        /// <summary>
        /// Called on network source stop
        /// </summary>
        public event EventHandler<EventArgs> OnNetworkSourceStop;

        /// <summary>
        /// Called by AForge.NET after motion processing
        /// </summary>
        public event EventHandler<AFMotionDetectionEventArgs> OnAForgeMotionDetection;

        /// <summary>
        /// Called when barcode detected
        /// </summary>
        public event EventHandler<BarcodeEventArgs> OnBarcodeDetected;

        /// <summary>
        /// Called when BDA channel found
        /// </summary>
        public event EventHandler<BDAChannelEventArgs> OnBDAChannelFound;

        /// <summary>
        /// Called when capture started
        /// </summary>
        public event EventHandler<SeparateCaptureFileEventArgs> OnSeparateCaptureStarted;

        /// <summary>
        /// Called when capture stopped
        /// </summary>
        public event EventHandler<SeparateCaptureFileEventArgs> OnSeparateCaptureStopped;

        #endregion

        #region Audio encoding settings

        /// <summary>
        /// Gets or sets audio encoder bits per second.
        /// </summary>
        public int Audio_Codec_BPS { get; set; }

        /// <summary>
        /// Gets or sets audio encoder channels count.
        /// </summary>
        public int Audio_Codec_Channels { get; set; }

        /// <summary>
        /// Gets or sets audio encoder name.
        /// </summary>
        public string Audio_Codec_Name { get; set; }

        /// <summary>
        /// Gets or sets audio encoder sample rate.
        /// </summary>
        public int Audio_Codec_SampleRate { get; set; }

        /// <summary>
        /// Gets or sets audio device name.
        /// </summary>
        public string Audio_CaptureDevice { get; set; }

        /// <summary>
        /// Gets or sets audio format.
        /// </summary>
        public string Audio_CaptureDevice_Format { get; set; }

        /// <summary>
        /// Gets or sets if application must use best format.
        /// </summary>
        public bool Audio_CaptureDevice_Format_UseBest { get; set; }

        /// <summary>
        /// Gets or sets audio line.
        /// </summary>
        public string Audio_CaptureDevice_Line { get; set; }

        /// <summary>
        /// Gets or sets audio capture custom latency, ms.
        /// </summary>
        public int Audio_CaptureDevice_CustomLatency { get; set; }

        /// <summary>
        /// Gets or sets enable audio FX.
        /// </summary>
        public bool Audio_Effects_Enabled { get; set; }

        /// <summary>
        /// Gets or sets LAME CBR compression bitrate.
        /// </summary>
        public int Audio_LAME_CBR_Bitrate { get; set; }

        /// <summary>
        /// Gets or sets channels mode.
        /// </summary>
        public VisioForge.Types.VFLameChannelsMode Audio_LAME_Channels_Mode { get; set; }

        /// <summary>
        /// Gets or sets copyright bit for encoded bitstream.
        /// </summary>
        public bool Audio_LAME_Copyright { get; set; }

        /// <summary>
        /// Gets or sets CRC for encoded bitstream.
        /// </summary>
        public bool Audio_LAME_CRC_Protected { get; set; }

        /// <summary>
        /// Gets or sets disable short blocks.
        /// </summary>
        public bool Audio_LAME_Disable_Short_Blocks { get; set; }

        /// <summary>
        /// Gets or sets enable Xing VBR tag for MP3.
        /// </summary>
        public bool Audio_LAME_Enable_Xing_VBR_Tag { get; set; }

        /// <summary>
        /// Gets or sets LAME encoding quality.
        /// </summary>
        public int Audio_LAME_Encoding_Quality { get; set; }

        /// <summary>
        /// Gets or sets force to encode in mono.
        /// </summary>
        public bool Audio_LAME_Force_Mono { get; set; }

        /// <summary>
        /// Gets or sets keep all frequencies.
        /// </summary>
        public bool Audio_LAME_Keep_All_Frequencies { get; set; }

        /// <summary>
        /// Gets or sets false - ABR; true - CBR; VBR not supported in DirectShow.
        /// </summary>
        public bool Audio_LAME_Mode_Fixed { get; set; }

        /// <summary>
        /// Gets or sets original bit for encoded bitstream.
        /// </summary>
        public bool Audio_LAME_Original { get; set; }

        /// <summary>
        /// Gets or sets LAME encoder sample rate.
        /// </summary>
        public int Audio_LAME_Sample_Rate { get; set; }

        #endregion
    }
}
