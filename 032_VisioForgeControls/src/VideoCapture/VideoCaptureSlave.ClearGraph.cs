/*
 * Tears down the capture pipeline held in this object's fields. Clear calls Stop and then
 * ClearGraph, which goes through the filter, helper, buffer and COM interface fields in a fixed
 * sequence. Depending on the field, ClearGraph uses ReleaseFilter, ClearFilter with Dispose, the
 * object's own Clear with Dispose, StopFilter or DisconnectFilter before release, or
 * Marshal.ReleaseComObject, and it then sets most fields to null. Each step sits in its own try
 * block with an empty catch, so a failure in one component never stops the later steps, and debug
 * log lines record how far the teardown got.
 */
using System;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml.Serialization;
using VisioForge.MediaFramework;
using VisioForge.MediaFramework.Classes;
using VisioForge.MediaFramework.Interfaces;
using VisioForge.Types;

namespace VisioForge.Controls.VideoCapture
{
    /// <summary>
    ///   Slave mode capture.
    /// </summary>
    public sealed partial class VideoCaptureSlave : IDisposable
    {
        /// <summary>
        /// Stops the capture, then tears down the whole capture pipeline.
        /// </summary>
        private void Clear()
        {
            logger.Debug("Clear - Step 1");

            // Stop is called outside any try block, so if it throws, the exception leaves Clear
            // and ClearGraph does not run; ClearGraph only runs after Stop has returned normally.
            this.Stop();
            this.ClearGraph();
        }

        /// <summary>
        /// Releases every pipeline component field one by one, without rethrowing anything. After
        /// each step the field is usually set to null, so a second call finds those fields null and
        /// skips their blocks. A few fields are used with no null check (graphHelper and
        /// vfEventWorker); if they are null, the resulting exception is swallowed and teardown
        /// continues with the next step.
        /// </summary>
        private void ClearGraph()
        {
            // The step labels in these debug messages only mark progress in the log: their numbers
            // do not follow the order in which the steps run, so find a step by the code around
            // it, not by its number.
            logger.Debug("Clear - Step 2");

            try
            {
                // If ReleaseFilter throws, the null assignment below is skipped and graphHelper
                // keeps its reference. The same holds for every block in this method that releases
                // a field before setting it to null.
                ReleaseFilter(this.graphHelper);
                this.graphHelper = null;
            }
            catch
            {
            }

            logger.Debug("Clear - Step 21");

            try
            {
                // Both handlers are removed from the event worker, which itself is not set to null
                // here, so it can no longer invoke this instance's DirectShow event or device-lost
                // handlers after teardown. DirectXReset is then called on the same worker. If the
                // worker is null, the first line throws and the catch skips all three calls.
                this.vfEventWorker.OnDSEventCode -= this.OnDirectShowEvent;
                this.vfEventWorker.OnDeviceLost -= this.EventWindow_OnDeviceLost;
                this.vfEventWorker.DirectXReset();
            }
            catch
            {
            }

            logger.Debug("Clear - Step 22");

            try
            {
                if (this.barcodeReaderVF != null)
                {
                    // The OnBarcode handler is removed before the reference is dropped, so the
                    // reader can no longer call back into this instance through that event. If
                    // this removal throws, the null assignment is skipped, and the unconditional
                    // reset near the end of the method clears the field instead.
                    this.barcodeReaderVF.OnBarcode -= this.barcodeReader_OnBarcode;
                    this.barcodeReaderVF = null;
                }
            }
            catch
            {
            }

            logger.Debug("Clear - Step 23");

            try
            {
                if (this.videoPlugins != null)
                {
                    // The plugin filter is released through ReleaseFilter only, with no
                    // ClearFilter or Dispose call, the same pattern used for graphHelper above.
                    ReleaseFilter(this.videoPlugins);
                    this.videoPlugins = null;
                }
            }
            catch
            {
            }

            logger.Debug("Clear - Step 3");

            try
            {
                if (this.SourceASIO != null)
                {
                    // The ASIO source is torn down by its own Clear method and then dropped; it is
                    // not passed to ReleaseFilter or disposed.
                    this.SourceASIO.Clear();
                    this.SourceASIO = null;
                }
            }
            catch
            {
            }

            logger.Debug("Clear - Step 3 - 1");

            try
            {
                if (this.videoAnalyzer != null)
                {
                    // The analyzer gets the ReleaseFilter-only pattern: one call, then the field
                    // is set to null.
                    ReleaseFilter(this.videoAnalyzer);
                    this.videoAnalyzer = null;
                }
            }
            catch
            {
            }

            logger.Debug("Clear - Step 3 - 1 - 1");

            try
            {
                if (this.previewMotionDetector != null)
                {
                    // OnMotion is detached before the detector is released, so the handler is
                    // unhooked even if ReleaseFilter throws afterwards.
                    this.previewMotionDetector.OnMotion -= this.source_OnMotion;
                    ReleaseFilter(this.previewMotionDetector);
                    this.previewMotionDetector = null;
                }
            }
            catch
            {
            }

            logger.Debug("Clear - Step 3 - 1 - 2");

            try
            {
                if (this.naVUMeter != null)
                {
                    // All three meter events are unsubscribed first, and only then does the
                    // meter's own Clear run, so the handlers are already detached when Clear is
                    // called.
                    this.naVUMeter.OnAudioVolume -= this.naVUMeter_OnAudioVolume;
                    this.naVUMeter.OnFFTCalculated -= this.naVUMeter_OnFFTCalculated;
                    this.naVUMeter.OnMaximumCalculated -= this.naVUMeter_OnMaximumCalculated;
                    this.naVUMeter.Clear();
                    this.naVUMeter = null;
                }
            }
            catch
            {
            }

            logger.Debug("Clear - Step 3 - 2");

            try
            {
                if (this.pausevideomixer != null)
                {
                    // ClearFilter runs before Dispose. This pairing is used for the disposable
                    // components throughout the method, and the field is set to null only after
                    // both succeed.
                    ClearFilter(this.pausevideomixer);
                    this.pausevideomixer.Dispose();
                    this.pausevideomixer = null;
                }
            }
            catch
            {
            }

            logger.Debug("Clear - Step 3 - 3");

            try
            {
                if (this.MP4Muxer != null)
                {
                    // The MP4 muxer uses the same ClearFilter-then-Dispose pairing as the pause
                    // mixer above.
                    ClearFilter(this.MP4Muxer);
                    this.MP4Muxer.Dispose();
                    this.MP4Muxer = null;
                }
            }
            catch
            {
            }

            logger.Debug("Clear - Step 3 - 4");

            try
            {
                if (this.mp4Output != null)
                {
                    // The MP4 output object's own Clear is called first, followed by ReleaseFilter
                    // on the same object, before the field is set to null.
                    this.mp4Output.Clear();
                    ReleaseFilter(this.mp4Output);
                    this.mp4Output = null;
                }
            }
            catch
            {
            }

            logger.Debug("Clear - Step 3 - 5");

            try
            {
                if (this.outputWriter != null)
                {
                    // The OnStop handler is removed before the writer is stopped, so stopping it
                    // through StopFilter cannot raise OnStop into networkSource_OnStop. The writer
                    // is stopped before it is released.
                    this.outputWriter.OnStop -= this.networkSource_OnStop;
                    StopFilter(this.outputWriter);
                    ReleaseFilter(this.outputWriter);
                    this.outputWriter = null;
                }
            }
            catch
            {
            }

            logger.Debug("Clear - Step 3 - 5 - 2");

            try
            {
                if (this.outputMuxer != null)
                {
                    // The muxer's own Clear is called before Dispose, and then the field is set to
                    // null.
                    this.outputMuxer.Clear();
                    this.outputMuxer.Dispose();
                    this.outputMuxer = null;
                }
            }
            catch
            {
            }

            logger.Debug("Clear - Step 3 - 5 - 3");

            try
            {
                if (this.outputEncoder != null)
                {
                    // The encoder is passed to ClearFilter and then to ReleaseFilter, rather than
                    // being disposed.
                    ClearFilter(this.outputEncoder);
                    ReleaseFilter(this.outputEncoder);
                    this.outputEncoder = null;
                }
            }
            catch
            {
            }

            logger.Debug("Clear - Step 3 - 6");

            try
            {
                // The output settings are only set to null here; no cleanup call is made on them.
                this.outputSettings = null;
            }
            catch
            {
            }

            logger.Debug("Clear - Step 3 - 7");

            try
            {
                // The capture settings are likewise only set to null.
                this.captureSettings = null;
            }
            catch
            {
            }

            logger.Debug("Clear - Step 4");

            try
            {
                if (this.IVisualRenderer != null)
                {
                    // The visual renderer interface is cleared through its own Clear method and
                    // then dropped.
                    this.IVisualRenderer.Clear();
                    this.IVisualRenderer = null;
                }
            }
            catch
            {
            }

            logger.Debug("Clear - Step 21");

            try
            {
                if (this.videoEffectsFilter != null)
                {
                    // DisconnectFilter runs before ReleaseFilter, the same order used for
                    // directCapture further down.
                    DisconnectFilter(this.videoEffectsFilter);
                    ReleaseFilter(this.videoEffectsFilter);
                    this.videoEffectsFilter = null;
                }
            }
            catch
            {
            }

            logger.Debug("Clear - Step 21 - 2");

            try
            {
                if (this.audioEffects != null)
                {
                    // Audio effects are passed to ClearFilter, then disposed and set to null.
                    ClearFilter(this.audioEffects);
                    this.audioEffects.Dispose();
                    this.audioEffects = null;
                }
            }
            catch
            {
            }

            logger.Debug("Clear - Step 21 - 3");

            try
            {
                if (this.pausegrabber != null)
                {
                    // The pause grabber's own Clear is called before Dispose.
                    this.pausegrabber.Clear();
                    this.pausegrabber.Dispose();
                    this.pausegrabber = null;
                }
            }
            catch
            {
            }

            logger.Debug("Clear - Step 22");

            try
            {
                if (this.directCapture != null)
                {
                    // DirectCaptureStop is called on the object itself before it is disconnected
                    // and released, so the order is stop, then disconnect, then release. If the
                    // stop call throws, the disconnect and release calls do not run and the field
                    // keeps its reference.
                    this.directCapture.DirectCaptureStop();
                    DisconnectFilter(this.directCapture);
                    ReleaseFilter(this.directCapture);
                    this.directCapture = null;
                }
            }
            catch
            {
            }

            logger.Debug("Clear - Step 23");

            try
            {
                if (this.videoCatFilter != null)
                {
                    // The video concatenation filter follows the ClearFilter-then-Dispose pairing.
                    ClearFilter(this.videoCatFilter);
                    this.videoCatFilter.Dispose();
                    this.videoCatFilter = null;
                }
            }
            catch
            {
            }

            logger.Debug("Clear - Step 23 - 1");

            try
            {
                if (this.TS_MPEG2 != null)
                {
                    // TS_MPEG2 gets the ReleaseFilter-only pattern.
                    ReleaseFilter(this.TS_MPEG2);
                    this.TS_MPEG2 = null;
                }
            }
            catch
            {
            }

            logger.Debug("Clear - Step 23 - 3");

            try
            {
                if (this.IVideoPositionOverlay != null)
                {
                    // The overlay's own Clear is called and then ReleaseFilter, the same order
                    // used for the timer below.
                    this.IVideoPositionOverlay.Clear();
                    ReleaseFilter(this.IVideoPositionOverlay);
                    this.IVideoPositionOverlay = null;
                }
            }
            catch
            {
            }

            logger.Debug("Clear - Step 23 - 4");

            try
            {
                if (this.IVideoPositionTimer != null)
                {
                    // Same pattern as the overlay: the timer's own Clear, then ReleaseFilter, then
                    // the field is set to null.
                    this.IVideoPositionTimer.Clear();
                    ReleaseFilter(this.IVideoPositionTimer);
                    this.IVideoPositionTimer = null;
                }
            }
            catch
            {
            }

            logger.Debug("Clear - Step 23 - 5");

            try
            {
                if (this.positionGrabber != null)
                {
                    // The grabber is stopped through StopFilter before ReleaseFilter, the order
                    // used for every StopFilter-then-ReleaseFilter block in this method.
                    StopFilter(this.positionGrabber);
                    ReleaseFilter(this.positionGrabber);
                    this.positionGrabber = null;
                }
            }
            catch
            {
            }

            logger.Debug("Clear - Step 23 - 6");

            try
            {
                if (this.VideoRenderer != null)
                {
                    // The renderer field is passed to ClearFilter and then disposed.
                    ClearFilter(this.VideoRenderer);
                    this.VideoRenderer.Dispose();
                    this.VideoRenderer = null;
                }
            }
            catch
            {
            }

            logger.Debug("Clear - Step 19");

            try
            {
                // Each input is cleared, released and its slot set to null, and the list is
                // emptied only after the loop finishes. For example, with three inputs where the
                // second input's Clear throws, the catch ends the loop: slot 0 is null, slots 1
                // and 2 still hold their inputs, and the list is not emptied. If audioInputs
                // itself is null, reading Count throws and the whole step is skipped.
                if (this.audioInputs.Count > 0)
                {
                    for (int i = 0; i < this.audioInputs.Count; i++)
                    {
                        this.audioInputs[i].Clear();
                        ReleaseFilter(this.audioInputs[i]);
                        this.audioInputs[i] = null;
                    }

                    this.audioInputs.Clear();
                }
            }
            catch
            {
            }

            logger.Debug("Clear - Step 20");

            try
            {
                if (this.infTees.Count > 0)
                {
                    // Same loop shape as the audio inputs, but each tee goes through ClearFilter
                    // and Dispose. An exception partway through leaves the rest of the list in
                    // place and the list is not emptied.
                    for (int i = 0; i < this.infTees.Count; i++)
                    {
                        ClearFilter(this.infTees[i]);
                        this.infTees[i].Dispose();
                        this.infTees[i] = null;
                    }

                    this.infTees.Clear();
                }
            }
            catch
            {
            }

            logger.Debug("Clear - Step 23 - 9");

            try
            {
                if (this.BLVideoEffectPreview != null)
                {
                    // The preview effect filter is stopped before it is released.
                    StopFilter(this.BLVideoEffectPreview);
                    ReleaseFilter(this.BLVideoEffectPreview);
                    this.BLVideoEffectPreview = null;
                }
            }
            catch
            {
            }

            logger.Debug("Clear - Step 24");

            try
            {
                if (this.vidCapDevice != null)
                {
                    // The primary capture device gets its own Clear and then Dispose. Compare
                    // vidCapDevice2 below, which is cleared but not disposed.
                    this.vidCapDevice.Clear();
                    this.vidCapDevice.Dispose();
                    this.vidCapDevice = null;
                }
            }
            catch
            {
            }

            logger.Debug("Clear - Step 25");

            try
            {
                if (this.ColorSource != null)
                {
                    // The color source follows the ClearFilter-then-Dispose pairing.
                    ClearFilter(this.ColorSource);
                    this.ColorSource.Dispose();
                    this.ColorSource = null;
                }
            }
            catch
            {
            }

            logger.Debug("Clear - Step 28");

            try
            {
                if (this.audioCatFilter != null)
                {
                    // Same ClearFilter-then-Dispose pairing for the audio concatenation filter.
                    ClearFilter(this.audioCatFilter);
                    this.audioCatFilter.Dispose();
                    this.audioCatFilter = null;
                }
            }
            catch
            {
            }

            logger.Debug("Clear - Step 29");

            try
            {
                if (this.audioEqualizer != null)
                {
                    // The equalizer's own Clear is called before Dispose.
                    this.audioEqualizer.Clear();
                    this.audioEqualizer.Dispose();
                    this.audioEqualizer = null;
                }
            }
            catch
            {
            }

            logger.Debug("Clear - Step 30");

            try
            {
                if (this.audioProcessor != null)
                {
                    // The audio processor is passed to ClearFilter and then ReleaseFilter, not
                    // disposed.
                    ClearFilter(this.audioProcessor);
                    ReleaseFilter(this.audioProcessor);
                    this.audioProcessor = null;
                }
            }
            catch
            {
            }

            logger.Debug("Clear - Step 30 - 2");

            try
            {
                if (this.audioCompressor != null)
                {
                    // The compressor's own Clear is called, then Dispose, then the field is set to
                    // null.
                    this.audioCompressor.Clear();
                    this.audioCompressor.Dispose();
                    this.audioCompressor = null;
                }
            }
            catch
            {
            }

            logger.Debug("Clear - Step 31");

            try
            {
                if (this.audioSampleGrabber != null)
                {
                    // The audio sample grabber is stopped before it is released, like the position
                    // grabber.
                    StopFilter(this.audioSampleGrabber);
                    ReleaseFilter(this.audioSampleGrabber);
                    this.audioSampleGrabber = null;
                }
            }
            catch
            {
            }

            logger.Debug("Clear - Step 32");

            try
            {
                if (this.VideoMultiRendererFilter != null)
                {
                    // The multi-renderer filter is passed to ClearFilter and then ReleaseFilter.
                    ClearFilter(this.VideoMultiRendererFilter);
                    ReleaseFilter(this.VideoMultiRendererFilter);
                    this.VideoMultiRendererFilter = null;
                }
            }
            catch
            {
            }

            logger.Debug("Clear - Step 33");

            try
            {
                if (this.mpeg2Encoder != null)
                {
                    // The MPEG-2 encoder's own Clear is called before Dispose.
                    this.mpeg2Encoder.Clear();
                    this.mpeg2Encoder.Dispose();
                    this.mpeg2Encoder = null;
                }
            }
            catch
            {
            }

            logger.Debug("Clear - Step 34");

            try
            {
                if (this.MPEG2EncoderSource != null)
                {
                    // The encoder source is passed to ClearFilter and then ReleaseFilter.
                    ClearFilter(this.MPEG2EncoderSource);
                    ReleaseFilter(this.MPEG2EncoderSource);
                    this.MPEG2EncoderSource = null;
                }
            }
            catch
            {
            }

            logger.Debug("Clear - Step 35");

            try
            {
                if (this.streamOutput != null)
                {
                    // The stream output's own Clear is called and then ReleaseFilter.
                    this.streamOutput.Clear();
                    ReleaseFilter(this.streamOutput);
                    this.streamOutput = null;
                }
            }
            catch
            {
            }

            logger.Debug("Clear - Step 36");

            try
            {
                if (this.screenSource != null)
                {
                    // The screen source is stopped before it is released.
                    StopFilter(this.screenSource);
                    ReleaseFilter(this.screenSource);
                    this.screenSource = null;
                }
            }
            catch
            {
            }

            logger.Debug("Clear - Step 37");

            try
            {
                if (this.audioSource != null)
                {
                    // The audio source goes through ClearFilter and ReleaseFilter.
                    ClearFilter(this.audioSource);
                    ReleaseFilter(this.audioSource);
                    this.audioSource = null;
                }
            }
            catch
            {
            }

            logger.Debug("Clear - Step 38");

            try
            {
                if (this.audioRendererFilter != null)
                {
                    // The audio renderer filter goes through ClearFilter and then Dispose.
                    ClearFilter(this.audioRendererFilter);
                    this.audioRendererFilter.Dispose();
                    this.audioRendererFilter = null;
                }
            }
            catch
            {
            }

            logger.Debug("Clear - Step 39");

            try
            {
                if (this.vidCapDevice2 != null)
                {
                    // The second capture device only gets its own Clear before the field is set to
                    // null; unlike vidCapDevice, Dispose is not called here.
                    this.vidCapDevice2.Clear();
                    this.vidCapDevice2 = null;
                }
            }
            catch
            {
            }

            logger.Debug("Clear - Step 39 - 2");

            try
            {
                if (this.secondaryOutput != null)
                {
                    // The secondary output's own Clear is called and then ReleaseFilter.
                    this.secondaryOutput.Clear();
                    ReleaseFilter(this.secondaryOutput);
                    this.secondaryOutput = null;
                }
            }
            catch
            {
            }

            logger.Debug("Clear - Step 39 - 3");

            try
            {
                if (this.VCSecondaryVideoMuxer != null)
                {
                    // The secondary video muxer's own Clear is called before Dispose.
                    this.VCSecondaryVideoMuxer.Clear();
                    this.VCSecondaryVideoMuxer.Dispose();
                    this.VCSecondaryVideoMuxer = null;
                }
            }
            catch
            {
            }

            logger.Debug("Clear - Step 40");

            try
            {
                if (this.BLWMV != null)
                {
                    // The network sink held on BLWMV is handled before BLWMV itself, so it is
                    // closed and released while its owner is still intact.
                    if (this.BLWMV.dsWMWriterNetworkSink != null)
                    {
                        try
                        {
                            // Closing the sink has its own try block, so a failure to close still
                            // lets the COM release and the null assignment below run.
                            CloseNetworkSink(this.BLWMV.dsWMWriterNetworkSink);
                        }
                        catch
                        {
                        }

                        // Marshal.ReleaseComObject lowers the runtime callable wrapper's reference
                        // count on the sink. The reference is then removed from BLWMV before
                        // ClearFilter and Dispose run on BLWMV.
                        Marshal.ReleaseComObject(this.BLWMV.dsWMWriterNetworkSink);
                        this.BLWMV.dsWMWriterNetworkSink = null;
                    }

                    ClearFilter(this.BLWMV);
                    this.BLWMV.Dispose();
                    this.BLWMV = null;
                }
            }
            catch
            {
            }

            logger.Debug("Clear - Step 41");
            logger.Debug("Clear - Step 42");

            try
            {
                if (this.BLAVIR != null)
                {
                    // BLAVIR goes through ClearFilter and ReleaseFilter.
                    ClearFilter(this.BLAVIR);
                    ReleaseFilter(this.BLAVIR);
                    this.BLAVIR = null;
                }
            }
            catch
            {
            }

            logger.Debug("Clear - Step 43");

            try
            {
                if (this.mp4VideoMuxer != null)
                {
                    // The MP4 video muxer's own Clear is called before Dispose.
                    this.mp4VideoMuxer.Clear();
                    this.mp4VideoMuxer.Dispose();
                    this.mp4VideoMuxer = null;
                }
            }
            catch
            {
            }

            logger.Debug("Clear - Step 44");

            try
            {
                if (this.webmMuxer != null)
                {
                    // Same Clear-then-Dispose order for the WebM muxer.
                    this.webmMuxer.Clear();
                    this.webmMuxer.Dispose();
                    this.webmMuxer = null;
                }
            }
            catch
            {
            }

            logger.Debug("Clear - Step 45");

            try
            {
                if (this.VCSecondaryMP4Muxer != null)
                {
                    // The secondary MP4 muxer also gets Clear before Dispose.
                    this.VCSecondaryMP4Muxer.Clear();
                    this.VCSecondaryMP4Muxer.Dispose();
                    this.VCSecondaryMP4Muxer = null;
                }
            }
            catch
            {
            }

            logger.Debug("Clear - Step 46");

            try
            {
                if (this.videoSplitter != null)
                {
                    // The video splitter goes through ClearFilter and ReleaseFilter, as does the
                    // audio splitter below.
                    ClearFilter(this.videoSplitter);
                    ReleaseFilter(this.videoSplitter);
                    this.videoSplitter = null;
                }
            }
            catch
            {
            }

            logger.Debug("Clear - Step 47");

            try
            {
                if (this.audioSplitter != null)
                {
                    ClearFilter(this.audioSplitter);
                    ReleaseFilter(this.audioSplitter);
                    this.audioSplitter = null;
                }
            }
            catch
            {
            }

            logger.Debug("Clear - Step 48");

            try
            {
                if (this.audioMixSource != null)
                {
                    // The audio mix source goes through ClearFilter and then Dispose.
                    ClearFilter(this.audioMixSource);
                    this.audioMixSource.Dispose();
                    this.audioMixSource = null;
                }
            }
            catch
            {
            }

            logger.Debug("Clear - Step 49");

            try
            {
                if (this.sampleGrabber != null)
                {
                    // The sample grabber's own Clear is called before Dispose.
                    this.sampleGrabber.Clear();
                    this.sampleGrabber.Dispose();
                    this.sampleGrabber = null;
                }
            }
            catch
            {
            }

            logger.Debug("Clear - Step 50");

            try
            {
                if (this.secondaryCaptureDevice != null)
                {
                    // The secondary capture device gets its own Clear and then Dispose, unlike
                    // vidCapDevice2.
                    this.secondaryCaptureDevice.Clear();
                    this.secondaryCaptureDevice.Dispose();
                    this.secondaryCaptureDevice = null;
                }
            }
            catch
            {
            }

            logger.Debug("Clear - Step 51");

            try
            {
                if (this.VideoCrossbarFilter != null)
                {
                    // The crossbar filter goes through ClearFilter and then Dispose.
                    ClearFilter(this.VideoCrossbarFilter);
                    this.VideoCrossbarFilter.Dispose();
                    this.VideoCrossbarFilter = null;
                }
            }
            catch
            {
            }

            logger.Debug("Clear - Step 53");

            try
            {
                if (this.BLAVIRT != null)
                {
                    // BLAVIRT goes through ClearFilter and ReleaseFilter.
                    ClearFilter(this.BLAVIRT);
                    ReleaseFilter(this.BLAVIRT);
                    this.BLAVIRT = null;
                }
            }
            catch
            {
            }

            logger.Debug("Clear - Step 5");

            try
            {
                if (this.BLMP4 != null)
                {
                    // BLMP4 is only stopped at this point; it is released and set to null much
                    // later in the method, so the field still holds it through all the steps in
                    // between.
                    StopFilter(this.BLMP4);
                }
            }
            catch
            {
            }

            logger.Debug("Clear - Step 6");

            try
            {
                if (this.BLWEBM != null)
                {
                    // BLWEBM is passed to FilterGraphTools.RemoveAllFilters here but kept; it is
                    // released and set to null in a later step.
                    VisioForge.MediaFramework.FilterGraphTools.RemoveAllFilters(this.BLWEBM);
                }
            }
            catch
            {
            }

            logger.Debug("Clear - Step 7");

            try
            {
                if (this.BLCapture != null)
                {
                    // BLCapture gets the ReleaseFilter-only pattern, like BLCaptureAudio below.
                    ReleaseFilter(this.BLCapture);
                    this.BLCapture = null;
                }
            }
            catch
            {
            }

            logger.Debug("Clear - Step 8");

            try
            {
                if (this.BLCaptureAudio != null)
                {
                    ReleaseFilter(this.BLCaptureAudio);
                    this.BLCaptureAudio = null;
                }
            }
            catch
            {
            }

            logger.Debug("Clear - Step 9");

            try
            {
                if (this.error_renderer != null)
                {
                    // error_renderer is released with Marshal.ReleaseComObject directly instead of
                    // ReleaseFilter, which lowers its wrapper's reference count.
                    Marshal.ReleaseComObject(this.error_renderer);
                    this.error_renderer = null;
                }
            }
            catch
            {
            }

            logger.Debug("Clear - Step 11");

            try
            {
                if (this.BLPreview != null)
                {
                    // The preview object and its audio counterpart below are released through
                    // ReleaseFilter only.
                    ReleaseFilter(this.BLPreview);
                    this.BLPreview = null;
                }
            }
            catch
            {
            }

            logger.Debug("Clear - Step 12");

            try
            {
                if (this.BLPreviewAudio != null)
                {
                    ReleaseFilter(this.BLPreviewAudio);
                    this.BLPreviewAudio = null;
                }
            }
            catch
            {
            }

            logger.Debug("Clear - Step 13");

            try
            {
                if (this.VideoGrabber != null)
                {
                    // VideoGrabber goes through ReleaseFilter, while AudioGrabber below is
                    // released directly as a COM object.
                    ReleaseFilter(this.VideoGrabber);
                    this.VideoGrabber = null;
                }
            }
            catch
            {
            }

            logger.Debug("Clear - Step 14");

            try
            {
                if (this.AudioGrabber != null)
                {
                    Marshal.ReleaseComObject(this.AudioGrabber);
                    this.AudioGrabber = null;
                }
            }
            catch
            {
            }

            logger.Debug("Clear - Step 15");

            try
            {
                if (this.Audio_Renderer != null)
                {
                    // The audio renderer, video window, media control and media event fields are
                    // all released with Marshal.ReleaseComObject and then set to null, one block
                    // each.
                    Marshal.ReleaseComObject(this.Audio_Renderer);
                    this.Audio_Renderer = null;
                }
            }
            catch
            {
            }

            logger.Debug("Clear - Step 16");

            try
            {
                if (this.videoWindow != null)
                {
                    Marshal.ReleaseComObject(this.videoWindow);
                    this.videoWindow = null;
                }
            }
            catch
            {
            }

            logger.Debug("Clear - Step 17");

            try
            {
                if (this.mediaControl != null)
                {
                    Marshal.ReleaseComObject(this.mediaControl);
                    this.mediaControl = null;
                }
            }
            catch
            {
            }

            logger.Debug("Clear - Step 18");

            try
            {
                if (this.mediaEvent != null)
                {
                    Marshal.ReleaseComObject(this.mediaEvent);
                    this.mediaEvent = null;
                }
            }
            catch
            {
            }

            logger.Debug("Clear - Step 23 - 7");

            try
            {
                if (this.error_grabber_not_connected != null)
                {
                    // This error object is released directly through Marshal.ReleaseComObject.
                    Marshal.ReleaseComObject(this.error_grabber_not_connected);
                    this.error_grabber_not_connected = null;
                }
            }
            catch
            {
            }

            logger.Debug("Clear - Step 23 - 8");

            try
            {
                if (this.VideoCaptureSource2 != null)
                {
                    // The second video capture source is released with ReleaseFilter only.
                    ReleaseFilter(this.VideoCaptureSource2);
                    this.VideoCaptureSource2 = null;
                }
            }
            catch
            {
            }

            logger.Debug("Clear - Step 26");

            try
            {
                if (this.VideoMixerPreview != null)
                {
                    // The preview mixer goes through ClearFilter and Dispose, and the capture
                    // mixer below follows the same steps.
                    ClearFilter(this.VideoMixerPreview);
                    this.VideoMixerPreview.Dispose();
                    this.VideoMixerPreview = null;
                }
            }
            catch
            {
            }

            logger.Debug("Clear - Step 27");

            try
            {
                if (this.VideoMixerCapture != null)
                {
                    ClearFilter(this.VideoMixerCapture);
                    this.VideoMixerCapture.Dispose();
                    this.VideoMixerCapture = null;
                }
            }
            catch
            {
            }

            logger.Debug("Clear - Step 54");

            try
            {
                if (this.pipSources.Count > 0)
                {
                    // Only each entry's dsVidCapDevice is cleared; the entries and the pipSources
                    // list are left in place. If one entry's Clear throws, the devices of the
                    // later entries are not cleared.
                    for (int i = 0; i < this.pipSources.Count; i++)
                    {
                        this.pipSources[i].dsVidCapDevice.Clear();
                    }
                }
            }
            catch
            {
            }

            logger.Debug("Clear - Step 55");

            try
            {
                if (this.SpliterFilter != null)
                {
                    // SpliterFilter is disposed directly, with no ClearFilter call before it.
                    this.SpliterFilter.Dispose();
                    this.SpliterFilter = null;
                }
            }
            catch
            {
            }

            logger.Debug("Clear - Step 55 - 2");

            try
            {
                // The video and audio sample buffers are only set to null, with no other cleanup.
                this.videoSampleBuffer = null;
            }
            catch
            {
            }

            logger.Debug("Clear - Step 55 - 3");

            try
            {
                this.AudioBufferSample = null;
            }
            catch
            {
            }

            logger.Debug("Clear - Step 55 - 4");

            try
            {
                // The IntPtr.Zero check plus the reset below mean a second call skips
                // FreeCoTaskMem. pDataSize is zeroed together with the pointer, so the size never
                // describes a block that has already been freed.
                if (this.pData != IntPtr.Zero)
                {
                    Marshal.FreeCoTaskMem(this.pData);
                    this.pData = IntPtr.Zero;
                    this.pDataSize = 0;
                }
            }
            catch
            {
            }

            logger.Debug("Clear - Step 60");

            try
            {
                if (this.captureGraphBuilder != null)
                {
                    // The capture graph builder and graph builder are released with
                    // Marshal.ReleaseComObject here. Several fields, including the pause muxers,
                    // dsMainScreen, BLMP4, BLWEBM and BLAudio, are still handled after this point.
                    Marshal.ReleaseComObject(this.captureGraphBuilder);
                    this.captureGraphBuilder = null;
                }
            }
            catch
            {
            }

            logger.Debug("Clear - Step 61");

            try
            {
                if (this.graphBuilder != null)
                {
                    Marshal.ReleaseComObject(this.graphBuilder);
                    this.graphBuilder = null;
                }
            }
            catch
            {
            }

            logger.Debug("Clear - Step 62");

            try
            {
                if (this.pauseasmux != null)
                {
                    // The pause audio muxer's own Clear is called before Dispose.
                    this.pauseasmux.Clear();
                    this.pauseasmux.Dispose();
                    this.pauseasmux = null;
                }
            }
            catch
            {
            }

            logger.Debug("Clear - Step 63");

            try
            {
                if (this.pausemux != null)
                {
                    // The pause muxer goes through ClearFilter and then Dispose.
                    ClearFilter(this.pausemux);
                    this.pausemux.Dispose();
                    this.pausemux = null;
                }
            }
            catch
            {
            }

            logger.Debug("Clear - Step 64");

            try
            {
                if (this.allCS != null)
                {
                    // allCS only has its own Clear called; the field keeps its reference.
                    this.allCS.Clear();
                }
            }
            catch
            {
            }

            logger.Debug("Clear - Step 65");

            try
            {
                if (this.dsMainScreen != null)
                {
                    // The main screen source is stopped before it is released.
                    StopFilter(this.dsMainScreen);
                    ReleaseFilter(this.dsMainScreen);
                    this.dsMainScreen = null;
                }
            }
            catch
            {
            }

            logger.Debug("Clear - Step 66");

            try
            {
                if (this.ICompressor != null)
                {
                    // The compressor interface is released directly with Marshal.ReleaseComObject.
                    Marshal.ReleaseComObject(this.ICompressor);
                    this.ICompressor = null;
                }
            }
            catch
            {
            }

            logger.Debug("Clear - Step 67");

            try
            {
                if (this.BLMP4 != null)
                {
                    // This completes BLMP4's teardown, which began when StopFilter was called on
                    // it earlier in the method.
                    ReleaseFilter(this.BLMP4);
                    this.BLMP4 = null;
                }
            }
            catch
            {
            }

            logger.Debug("Clear - Step 68");

            try
            {
                if (this.BLMP4x != null)
                {
                    // BLMP4x is released through ReleaseFilter only.
                    ReleaseFilter(this.BLMP4x);
                    this.BLMP4x = null;
                }
            }
            catch
            {
            }

            logger.Debug("Clear - Step 69");

            try
            {
                if (this.BLWEBM != null)
                {
                    // This completes BLWEBM's teardown, which began with the earlier
                    // RemoveAllFilters call.
                    ReleaseFilter(this.BLWEBM);
                    this.BLWEBM = null;
                }
            }
            catch
            {
            }

            logger.Debug("Clear - Step 70-1");

            try
            {
                if (this.videoRendererInterface != null)
                {
                    // The renderer interfaces are released as COM objects and set to null, the
                    // audio one in the next block.
                    Marshal.ReleaseComObject(this.videoRendererInterface);
                    this.videoRendererInterface = null;
                }
            }
            catch
            {
            }

            logger.Debug("Clear - Step 70-2");

            try
            {
                if (this.audioRendererInterface != null)
                {
                    Marshal.ReleaseComObject(this.audioRendererInterface);
                    this.audioRendererInterface = null;
                }
            }
            catch
            {
            }

            logger.Debug("Clear - Step 70-3");

            try
            {
                if (this.BLAudio != null)
                {
                    // BLAudio gets the ReleaseFilter-only pattern.
                    ReleaseFilter(this.BLAudio);
                    this.BLAudio = null;
                }
            }
            catch
            {
            }

            logger.Debug("Clear - Step 70-4");

            try
            {
                if (this.VideoCaptureSource != null)
                {
                    // VideoCaptureSource is only passed to ClearFilter; it is not released or set
                    // to null, so the field still holds its object after ClearGraph returns.
                    ClearFilter(this.VideoCaptureSource);
                }
            }
            catch
            {
            }

            logger.Debug("Clear - Step 72");

            try
            {
                // This reset runs with no null check, so the field ends up null even if the
                // earlier barcode step threw before clearing it.
                this.barcodeReaderVF = null;
            }
            catch
            {
            }

            logger.Debug("Clear - Step 73");
        }
    }
}
