/*
 * Builds and wires a bridge that carries video and audio from the capture graph in filterGraph to
 * a separately run graph, in one of two ways chosen by useGMFBridge. With the flag set, a
 * GMFBridge controller gets one stream per active media type and inserts its sink into
 * filterGraph, and output pins are later taken from bridgeSourceFilter. Otherwise a video and an
 * audio virtual camera sink are created by CLSID, and pins are taken from
 * bridgeVirtualCameraVideoSource and bridgeVirtualCameraAudioSource. AddBridgeSourcePart creates
 * the sinks, ConnectVideoInput and ConnectAudioInput attach _videoOutputPin and _audioOutputPin to
 * them, and GetVideoOutput and GetAudioOutput then overwrite those same pin fields with pins from
 * the far side of the bridge, so the connect steps must run before the get steps. Exceptions
 * raised inside each branch are caught there.
 */
using DirectShowLib;

using System;
using System.Runtime.InteropServices;

using VisioForge.MediaFramework;
using VisioForge.MediaFramework.Classes;
using VisioForge.Types;

using NLog;
using VisioForge.MediaFramework.Interfaces;

namespace VisioForge.Controls.VideoCapture
{
    public sealed partial class VideoCaptureSlave : IDisposable
    {
        /// <summary>
        /// Creates the bridge sink side in filterGraph: either one GMFBridge sink with a stream per
        /// media type, or up to two virtual camera sinks. Video is handled only in the four preview
        /// modes tested below; audio only when Audio_RecordAudio is set or Mode is AudioPreview.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void AddBridgeSourcePart()
        {
            int hr = 0;

            NoteFeature("SeparateCapture.AddBridgeSourcePart", "SeparateCapture");

            if (useGMFBridge)
            {
                try
                {
                    // The controller is kept in _graphBridge; the streams and the sink below are
                    // all created from this one instance.
                    this._graphBridge = (IGMFBridgeController)new GMFBridgeController();

                    if (this.Mode == VFVideoCaptureMode.VideoPreview || this.Mode == VFVideoCaptureMode.ScreenPreview || this.Mode == VFVideoCaptureMode.DecklinkSourcePreview || this.Mode == VFVideoCaptureMode.IPPreview)
                    {
                        // The first argument is true here and false in the audio call, which
                        // selects the stream's media type. Video is added before audio, and the
                        // audio input index in ConnectAudioInput relies on that order.
                        hr = this._graphBridge.AddStream(true, eFormatType.MuxInputs, true);
                        // Any nonzero HRESULT is logged, including success codes such as S_FALSE.
                        if (hr != 0)
                        {
                            _logger.Error("Cannot create separate capture source filter");
                        }
                    }

                    if (this.Audio_RecordAudio || (this.Mode == VFVideoCaptureMode.AudioPreview))
                    {
                        // In AudioPreview no video stream was added above, so this audio stream is
                        // the only one on the bridge.
                        hr = this._graphBridge.AddStream(false, eFormatType.MuxInputs, true);
                        if (hr != 0)
                        {
                            _logger.Error("Cannot create separate capture source filter");
                        }
                    }

                    // A new DSBaseFilter wrapper is assigned on every call; its Filter field is
                    // filled by the out parameter of InsertSinkFilter.
                    bridgeSinkFilter = new DSBaseFilter();
                    // The sink filter goes into the graph held in filterGraph after all streams are
                    // added, so it is built with one input per stream.
                    hr = this._graphBridge.InsertSinkFilter(filterGraph, out bridgeSinkFilter.Filter);
                    if (hr != 0)
                    {
                        _logger.Error("Created bridge filter");
                    }
                }
                catch
                {
                    _logger.Error("Exception Creating Bridge Filter");
                }
            }
            else
            {
                try
                {
                    // vc_strm holds the result of the most recent InitCLSID call and is reused for
                    // the audio sink.
                    IVFVirtualCamera iVCC = null;
                    var vc_strm = false;

                    if (this.Mode == VFVideoCaptureMode.VideoPreview || this.Mode == VFVideoCaptureMode.ScreenPreview || this.Mode == VFVideoCaptureMode.DecklinkSourcePreview || this.Mode == VFVideoCaptureMode.IPPreview)
                    {
                        bridgeVirtualCameraFilter = new DSBaseFilter();
                        // InitCLSID returns false when the filter cannot be created, and in that
                        // case no instance value is set on it.
                        vc_strm = bridgeVirtualCameraFilter.InitCLSID(filterGraph, new Guid("AA6AB4DF-9670-4913-40BB-2CB381C193EE"));
                        if (vc_strm)
                        {
                            iVCC = bridgeVirtualCameraFilter.Filter as IVFVirtualCamera;
                            // Both sinks get the same instance value from virtualCameraInstance, so a video
                            // and an audio sink are tied together under one instance.
                            if (iVCC != null) iVCC.set_instance(virtualCameraInstance);
                        }
                        else
                            _logger.Error("Unable to create separate capture video sink");
                    }

                    if (this.Audio_RecordAudio || (this.Mode == VFVideoCaptureMode.AudioPreview))
                    {
                        bridgeVirtualCameraAudioFilter = new DSBaseFilter();
                        // The audio sink is created independently of the video sink, so in
                        // AudioPreview it can exist without any video sink.
                        vc_strm = bridgeVirtualCameraAudioFilter.InitCLSID(filterGraph, new Guid("1A2673B0-553E-4040-AECC-839405468951"));
                        if (vc_strm)
                        {
                            // If the filter does not expose IVFVirtualCamera, the cast yields null
                            // and the instance is silently left unset.
                            var IVCAC = bridgeVirtualCameraAudioFilter.Filter as IVFVirtualCamera;
                            if (IVCAC != null) IVCAC.set_instance(virtualCameraInstance);
                        }
                        else
                            _logger.Error("Unable to create separate capture audio sink");
                    }
                }
                catch
                {
                    _logger.Error("Exception Creating Bridge Filter");
                }
            }
        }

        /// <summary>
        /// Connects the capture graph's video pin, held in _videoOutputPin, to the bridge sink.
        /// Nothing happens outside the four video preview modes.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ConnectVideoInput()
        {
            int hr = 0;

            NoteFeature("SeparateCapture.ConnectVideoInput", "SeparateCapture");

            if (useGMFBridge)
            {
                try
                {
                    if (this.Mode == VFVideoCaptureMode.VideoPreview || this.Mode == VFVideoCaptureMode.ScreenPreview || this.Mode == VFVideoCaptureMode.DecklinkSourcePreview || this.Mode == VFVideoCaptureMode.IPPreview)
                    {
                        // Video always goes to input 1, because AddBridgeSourcePart adds the video
                        // stream first.
                        hr = bridgeSinkFilter.ConnectInX(filterGraph, 1, _videoOutputPin);

                        if (hr != 0)
                        {
                            _logger.Error("Unable to connect separate capture video stream");
                        }
                    }
                }
                catch
                {
                }
            }
            else
            {
                try
                {
                    if (this.Mode == VFVideoCaptureMode.VideoPreview || this.Mode == VFVideoCaptureMode.ScreenPreview || this.Mode == VFVideoCaptureMode.DecklinkSourcePreview || this.Mode == VFVideoCaptureMode.IPPreview)
                    {
                        // Copies the source pin's video format into bridgeVideoInfoHeader before
                        // connecting. GetVideoOutput later takes the width and height for its YUY2
                        // format from this field.
                        PinHelper.GetPinVideoInfo(_videoOutputPin, out bridgeVideoInfoHeader);

                        hr = bridgeVirtualCameraFilter.ConnectInX(filterGraph, 1, _videoOutputPin);

                        if (hr != 0)
                        {
                            _logger.Error("Unable to connect separate capture video stream");
                        }
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Connects _audioOutputPin to the bridge sink. The input index depends on whether a video
        /// stream was added before the audio one.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ConnectAudioInput()
        {
            int hr = 0;

            NoteFeature("SeparateCapture.ConnectAudioInput", "SeparateCapture");

            if (useGMFBridge)
            {
                try
                {
                    if (this.Audio_RecordAudio || (this.Mode == VFVideoCaptureMode.AudioPreview))
                    {
                        // Example: in VideoPreview with Audio_RecordAudio set, the bridge has
                        // video then audio, so audio is input 2. In AudioPreview only the audio
                        // stream exists, so it is input 1.
                        if (this.Mode == VFVideoCaptureMode.AudioPreview)
                            hr = bridgeSinkFilter.ConnectInX(filterGraph, 1, _audioOutputPin);
                        else
                            hr = bridgeSinkFilter.ConnectInX(filterGraph, 2, _audioOutputPin);

                        if (hr != 0)
                        {
                            _logger.Error("Unable to connect separate capture audio stream");
                        }
                    }
                }
                catch
                {
                }
            }
            else
            {
                try
                {
                    if (this.Audio_RecordAudio || (this.Mode == VFVideoCaptureMode.AudioPreview))
                    {
                        // The virtual camera audio sink is a filter of its own, so audio always
                        // uses its input 1 here.
                        hr = bridgeVirtualCameraAudioFilter.ConnectInX(filterGraph, 1, _audioOutputPin);

                        if (hr != 0)
                        {
                            _logger.Error("Unable to connect separate capture audio sink");
                        }
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Replaces _videoOutputPin with a free video output pin from the receiving side of the
        /// bridge. Without GMFBridge it also forces that pin to YUY2 at the source's dimensions.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void GetVideoOutput()
        {
            VisioForge.MediaFramework.Helpers.VFEnumMediaType mt = null;
            DirectShowLib.AMMediaType mt2;
            IAMStreamConfig StreamConfig = null;

            NoteFeature("SeparateCapture.GetVideoOutput", "SeparateCapture");

            if (useGMFBridge)
            {
                try
                {
                    if (this.Mode == VFVideoCaptureMode.VideoPreview || this.Mode == VFVideoCaptureMode.ScreenPreview || this.Mode == VFVideoCaptureMode.DecklinkSourcePreview || this.Mode == VFVideoCaptureMode.IPPreview)
                    {
                        // Releases the previously held pin before overwriting the field, so the
                        // old COM reference is not kept alive by the wrapper.
                        if (_videoOutputPin != null)
                        {
                            Marshal.ReleaseComObject(_videoOutputPin);
                        }

                        // seeking main output video pin
                        _videoOutputPin = VisioForge.Shared.Helpers.FilterHelper.GetFreePinByMediaType(bridgeSourceFilter.Filter, DirectShowLib.PinDirection.Output, DirectShowLib.MediaType.Video);

                        if (_videoOutputPin == null)
                        {
                            _logger.Error("Error: unable to seek bridge video output pin");
                        }
                    }
                }
                catch
                {
                }
            }
            else
            {
                try
                {
                    if (this.Mode == VFVideoCaptureMode.VideoPreview || this.Mode == VFVideoCaptureMode.ScreenPreview || this.Mode == VFVideoCaptureMode.DecklinkSourcePreview || this.Mode == VFVideoCaptureMode.IPPreview)
                    {
                        if (_videoOutputPin != null)
                        {
                            Marshal.ReleaseComObject(_videoOutputPin);
                        }

                        // The pin is looked up on bridgeVirtualCameraVideoSource, not on the sink
                        // created in AddBridgeSourcePart.
                        _videoOutputPin = DSHelper.GetFreePinWithMediaType(bridgeVirtualCameraVideoSource.Filter, DirectShowLib.PinDirection.Output, DirectShowLib.MediaType.Video);
                        if (_videoOutputPin != null)
                        {
                            mt = new VisioForge.MediaFramework.Helpers.VFEnumMediaType(_videoOutputPin);
                            // The first media type the pin offers is used as a template; its
                            // format block and subtype are overwritten below.
                            mt2 = mt.Items(0);
                            StreamConfig = _videoOutputPin as IAMStreamConfig;

                            // YUY2 uses 16 bits, or 2 bytes, per pixel, so the image size is width
                            // times height times 2. For example, 640x480 gives 614400 bytes.
                            bridgeVideoInfoHeader.BmiHeader.BitCount = 16;
                            bridgeVideoInfoHeader.BmiHeader.Compression = 0x32595559; // YUY2 FourCC
                            // Width and Height are still the values ConnectVideoInput read from
                            // the source pin, so that call must come first.
                            bridgeVideoInfoHeader.BmiHeader.ImageSize = bridgeVideoInfoHeader.BmiHeader.Width * bridgeVideoInfoHeader.BmiHeader.Height * 2;

                            mt2.sampleSize = bridgeVideoInfoHeader.BmiHeader.ImageSize;

                            mt2.subType = DirectShowLib.MediaSubType.YUY2;

                            // Writes the edited header into the media type's format block. The
                            // true argument frees substructures of the old contents at that
                            // pointer before writing.
                            Marshal.StructureToPtr(bridgeVideoInfoHeader, mt2.formatPtr, true);

                            // If the pin does not support IAMStreamConfig, the edited media type
                            // is never applied.
                            if (StreamConfig != null)
                            {
                                StreamConfig.SetFormat(mt2);
                            }

                            // The enumerator is cleared only after SetFormat has used mt2.
                            mt.Clear();
                        }
                        else
                        {
                            _logger.Error("Error: unable to seek graph video output pin");
                        }
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Replaces _audioOutputPin with a free audio output pin from the receiving side of the
        /// bridge. Audio runs under the same Audio_RecordAudio or AudioPreview condition used in
        /// the other audio steps.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void GetAudioOutput()
        {
            NoteFeature("SeparateCapture.GetAudioOutput", "SeparateCapture");

            if (useGMFBridge)
            {
                try
                {
                    // Unlike the video path, the audio format is not reconfigured here; the pin is
                    // only located.
                    if (this.Audio_RecordAudio || this.Mode == VFVideoCaptureMode.AudioPreview)
                    {
                        if (_audioOutputPin != null)
                        {
                            Marshal.ReleaseComObject(_audioOutputPin);
                        }

                        // The found pin is kept in _audioOutputPin, the same field ConnectAudioInput
                        // connects from, so this must run before that step.
                        _audioOutputPin = DSHelper.GetFreePinWithMediaType(bridgeSourceFilter.Filter, DirectShowLib.PinDirection.Output, DirectShowLib.MediaType.Audio);

                        if (_audioOutputPin == null)
                        {
                            _logger.Error("Error: unable to seek bridge audio output pin");
                        }
                    }
                }
                catch
                {
                }
            }
            else
            {
                try
                {
                    if (this.Audio_RecordAudio || (this.Mode == VFVideoCaptureMode.AudioPreview))
                    {
                        // As with video, the old pin reference is released before the field is
                        // reassigned.
                        if (_audioOutputPin != null)
                        {
                            Marshal.ReleaseComObject(_audioOutputPin);
                        }

                        // seeking main output audio pin
                        _audioOutputPin = DSHelper.GetFreePinWithMediaType(bridgeVirtualCameraAudioSource.Filter, DirectShowLib.PinDirection.Output, DirectShowLib.MediaType.Audio);

                        // A null result leaves _audioOutputPin null after the old pin was
                        // released, so later users of the field see no pin.
                        if (_audioOutputPin == null)
                        {
                            _logger.Error("Error: unable to seek graph audio output pin");
                        }
                    }
                }
                catch
                {
                }
            }
        }
    }
}
