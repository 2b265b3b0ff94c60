/*
 * Attaches extra outputs to the capture graph: a Decklink renderer, a network streaming sink, a
 * virtual camera sink, and extra audio streams into the WMV writer. The first three follow one
 * pattern. They pass a numbered check, record the feature and dispose of any earlier instance of
 * that output. Then they build and configure a new filter, initialize it against filterGraph, and
 * connect it to the shared _videoOutputPin and, when audio is on, to _audioOutputPin. A pin that
 * connects is released and set to null, so an output set up later receives null for it; a failed
 * connection is only logged and the pin is kept. The WMV method connects the main audio pin to the
 * writer, then links the additional audio inputs either through network tees or directly.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using DirectShowLib;
using VisioForge.MediaFramework.Classes;

namespace VisioForge.Controls.VideoCapture
{
    /// <summary>
    /// Class to output video capture to network streaming or virtual camera sink.
    /// </summary>
    /// <remarks>This class is not usable directly and integrated into VideoCapture class.</remarks>
    public sealed partial class VideoCaptureSlave : IDisposable
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Localizable(false)]
        private void AddDecklinkOutput()
        {
            // When this check with 852 returns false, no Decklink output is added and any existing
            // renderer is left as it is.
            if (!Afxh57ORCk2mm46rjt.lb5JcSkILaLw4eC37E.D9MTB6cc7v(852))
            {
                return;
            }

            NoteFeature("AddRenderer", "Decklink");

            // The old renderer is cleared and disposed before it is replaced. Any exception during
            // teardown is swallowed so a new renderer is still built, and the field is overwritten
            // below in any case.
            try
            {
                if (decklinkOutputRenderer != null)
                {
                    decklinkOutputRenderer.Clear();
                    decklinkOutputRenderer.Dispose();
                    decklinkOutputRenderer = null;
                }
            }
            catch
            {
            }

            DSDecklinkRenderer decklinkRenderer = new DSDecklinkRenderer();
            ((DSMostSimpleBaseFilter)decklinkRenderer).Name = "Decklink Video Renderer";
            // Audio is turned on only when an audio output pin exists; this flag is read back
            // later to decide whether to connect audio.
            SetDecklinkAudioEnabled(decklinkRenderer, _audioOutputPin != null);
            // These settings are assigned before Init, interface setup and Apply, which all run
            // later on the stored renderer.
            SetDecklinkUseDV(decklinkRenderer, Decklink_Output_DV_Encoding);
            decklinkRenderer.AnalogOutput = Decklink_Output_AnalogOutput;
            decklinkRenderer.AnalogOutputSMPTE = Decklink_Output_AnalogOutputSMPTE;
            decklinkRenderer.AnalogOutputIREUSA = Decklink_Output_AnalogOutputIREUSA;
            SetDecklinkBlackToDeckInCapture(decklinkRenderer, Decklink_Output_BlackToDeckInCapture);
            SetDecklinkDualLinkOutputMode(decklinkRenderer, Decklink_Output_DualLinkOutputMode);
            decklinkRenderer.HDTVPulldownOnOutput = Decklink_Output_HDTVPulldownOnOutput;
            decklinkRenderer.VideoOutputDownConversionMode = Decklink_Output_VideoOutputDownConversionMode;
            decklinkRenderer.VideoOutputDownConversionModeAnalogUsed = Decklink_Output_VideoOutputDownConversionModeAnalogUsed;
            decklinkRenderer.SingleFieldOutputForSynchronousFrames = Decklink_Output_SingleFieldOutputForSynchronousFrames;
            // The renderer is stored before initialization, so one that fails Init stays in the
            // field and is disposed on the next call.
            decklinkOutputRenderer = decklinkRenderer;

            // If initialization or interface setup fails, the method stops without logging and no
            // pins are connected.
            if (!InitDecklinkRenderer(decklinkOutputRenderer, filterGraph))
            {
                return;
            }

            if (!InitDecklinkInterfaces(decklinkOutputRenderer))
            {
                return;
            }

            // Apply runs after the interfaces are ready and before any pin is connected.
            decklinkOutputRenderer.Apply();
            // A nonzero result means failure. On failure the video pin is kept; on success it is
            // released and nulled so no later output reuses it.
            if (decklinkOutputRenderer.ConnectVideoIn(filterGraph, _videoOutputPin) != 0)
            {
                _logger.Error("Unable to connect Decklink video renderer to video output pin.");
                _logger.Error("Source video must be compatible with Blackmagic card supported formats.");
            }
            else if (_videoOutputPin != null)
            {
                ReleasePinObject(_videoOutputPin);
                _videoOutputPin = null;
            }

            if (GetDecklinkAudioEnabled(decklinkOutputRenderer))
            {
                if (decklinkOutputRenderer.ConnectAudioIn(filterGraph, _audioOutputPin) != 0)
                {
                    _logger.Error("Unable to connect Decklink audio renderer to audio output pin.");
                }
            }

            // Building runs even when one or both pin connections failed.
            BuildDecklinkRenderer(decklinkOutputRenderer, filterGraph);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Localizable(false)]
        private void AddNetworkStreamingOutput()
        {
            if (Afxh57ORCk2mm46rjt.lb5JcSkILaLw4eC37E.D9MTB6cc7v(856))
            {
                return;
            }

            NoteFeature("External", "NetworkStreaming");

            try
            {
                if (networkStreamingSink != null)
                {
                    // The earlier sink is cleared through ClearVirtualCamera and disposed;
                    // teardown errors are ignored.
                    ClearVirtualCamera(networkStreamingSink);
                    networkStreamingSink.Dispose();
                    networkStreamingSink = null;
                }
            }
            catch
            {
            }

            DSVirtualCameraSink networkSink = new DSVirtualCameraSink();
            ((DSMostSimpleBaseFilter)networkSink).Name = "Network Streamer Sink";
            // The same DSVirtualCameraSink type acts as the network streamer once this flag is
            // set.
            SetVirtualCameraNetworkStreamer(networkSink, true);
            // Audio is streamed only when an audio pin exists and Network_Streaming_Audio_Enabled
            // is true. For example, with a pin present but the setting false, only video is sent
            // and the audio pin stays free for other outputs.
            SetVirtualCameraAudioEnabled(networkSink, _audioOutputPin != null && Network_Streaming_Audio_Enabled);
            networkStreamingSink = networkSink;

            if (!networkStreamingSink.Init(filterGraph))
            {
                return;
            }

            if (!InitVirtualCameraInterfaces(networkStreamingSink))
            {
                return;
            }

            if (ConnectVirtualCameraVideoIn(networkStreamingSink, filterGraph, _videoOutputPin) != 0)
            {
                LogErrorMessage(_logger, "Unable to connect network streamer to video output pin.");
            }
            else if (_videoOutputPin != null)
            {
                Marshal.ReleaseComObject(_videoOutputPin);
                _videoOutputPin = null;
            }

            // With audio off the method returns here, leaving _audioOutputPin untouched.
            if (!GetVirtualCameraAudioEnabled(networkStreamingSink))
            {
                return;
            }

            if (networkStreamingSink.ConnectAudioIn(filterGraph, _audioOutputPin) != 0)
            {
                LogErrorMessage(_logger, "Unable to connect network streamer to audio output pin.");
                return;
            }

            // The audio pin is released only after a successful connection; the failure path above
            // returns first.
            if (_audioOutputPin != null)
            {
                Marshal.ReleaseComObject(_audioOutputPin);
                _audioOutputPin = null;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Localizable(false)]
        private void AddVirtualCameraOutput()
        {
            if (!Afxh57ORCk2mm46rjt.lb5JcSkILaLw4eC37E.D9MTB6cc7v(860))
            {
                return;
            }

            NoteFeature("AddSink", "VirtualCamera");

            try
            {
                if (virtualCameraOutputSink != null)
                {
                    virtualCameraOutputSink.Clear();
                    virtualCameraOutputSink.Dispose();
                    virtualCameraOutputSink = null;
                }
            }
            catch
            {
            }

            DSVirtualCameraSink virtualCameraSink = new DSVirtualCameraSink();
            // Audio on the virtual camera depends only on whether an audio pin exists, with no
            // separate setting.
            virtualCameraSink.AudioEnabled = _audioOutputPin != null;
            virtualCameraSink.LicenseKey = Virtual_Camera_Output_LicenseKey;
            virtualCameraOutputSink = virtualCameraSink;

            if (!InitVirtualCamera(virtualCameraOutputSink, filterGraph))
            {
                return;
            }

            if (!InitVirtualCameraInterfaces(virtualCameraOutputSink))
            {
                return;
            }

            // The video pin is released only on a successful connection, as for the other outputs.
            if (virtualCameraOutputSink.ConnectVideoIn(filterGraph, _videoOutputPin) != 0)
            {
                LogErrorMessage(_logger, "Unable to connect virtual camera sink to video output pin.");
            }
            else if (_videoOutputPin != null)
            {
                Marshal.ReleaseComObject(_videoOutputPin);
                _videoOutputPin = null;
            }

            if (!GetVirtualCameraAudioEnabled(virtualCameraOutputSink))
            {
                return;
            }

            // A failed audio connection is logged and the method returns, keeping the audio pin.
            if (ConnectVirtualCameraAudioIn(virtualCameraOutputSink, filterGraph, _audioOutputPin) != 0)
            {
                _logger.Error("Unable to connect virtual audio card sink to audio output pin.");
                return;
            }

            if (_audioOutputPin != null)
            {
                Marshal.ReleaseComObject(_audioOutputPin);
                _audioOutputPin = null;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddWMVAudioOutput()
        {
            // These locals are reused in each loop iteration, and each is released and reset to
            // null after every connection attempt.
            IPin outputPin = null;
            IPin teeEncoderPin = null;
            IPin encoderPin = null;

            if (!Afxh57ORCk2mm46rjt.lb5JcSkILaLw4eC37E.D9MTB6cc7v(864))
            {
                return;
            }

            NoteFeature("WMV.AddAudio", "VideoCapture");
            // The main audio pin is connected to the writer first, through mainFilterGraph; the
            // additional inputs below are connected through filterGraph.
            if (ConnectWMVAudioIn(wmvFileWriter, mainFilterGraph, _audioOutputPin) != 0)
            {
                _logger.Error(AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.wpxk3wmZG9());
            }
            else if (_audioOutputPin != null)
            {
                Marshal.ReleaseComObject(_audioOutputPin);
                _audioOutputPin = null;
            }

            // With no additional audio inputs, only the main audio stream is written.
            if (additionalAudioInputList.Count <= 0)
            {
                return;
            }

            // With network streaming on, the additional audio is taken from the tees in
            // wmNetworkAudioTees instead of from the inputs directly. The input list count still
            // gates this branch.
            if (Network_Streaming_Enabled)
            {
                foreach (DSInfTee tee in wmNetworkAudioTees)
                {
                    // The writer's audio input pin is looked up afresh in each iteration, after
                    // the earlier connections.
                    teeEncoderPin = (IPin)FilterGetFreePinByMediaType(((DSSimpleBaseFilter)wmvFileWriter).Filter, PinDirection.Input, MediaType.Audio);
                    ((DSSimpleBaseFilter)tee).GetOutPin(2, out outputPin);
                    // Output pin index 2 of each tee feeds the writer. A failed connection is
                    // logged and the loop moves on to the next tee.
                    if (filterGraph.Connect(outputPin, teeEncoderPin) != 0)
                    {
                        _logger.Error(AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.uj1AcLefTR());
                    }

                    if (outputPin != null)
                    {
                        Marshal.ReleaseComObject(outputPin);
                        outputPin = null;
                    }

                    if (teeEncoderPin != null)
                    {
                        Marshal.ReleaseComObject(teeEncoderPin);
                        teeEncoderPin = null;
                    }
                }
            }
            else
            {
                // The output pin of each additional audio input is linked straight to an audio
                // input pin on the writer.
                foreach (DSAudioInput audioInput in additionalAudioInputList)
                {
                    audioInput.FindOutput(out outputPin);
                    encoderPin = DSHelper.GetFreePinWithMediaType(((DSSimpleBaseFilter)wmvFileWriter).Filter, PinDirection.Input, MediaType.Audio);
                    if (filterGraph.Connect(outputPin, encoderPin) != 0)
                    {
                        // The error message names the input filter that failed to connect.
                        _logger.Error(string.Concat(HZ0AaPf2mxYY00ySUko(), GetFilterName(audioInput)));
                    }

                    // Both pins are released whether or not the connection succeeded.
                    if (outputPin != null)
                    {
                        ReleasePinObject(outputPin);
                        outputPin = null;
                    }

                    if (encoderPin != null)
                    {
                        Marshal.ReleaseComObject(encoderPin);
                        encoderPin = null;
                    }
                }
            }
        }
    }
}
