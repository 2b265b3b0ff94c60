/*
 * Builds the memory-stream source stage of the player graph and the audio-effect stage that
 * follows it. One of the two source builders creates the source filter (either the async reader or
 * the FFMPEG memory filter), feeds it Source_Stream, and sets _sourceBaseFilter,
 * _sourceOutputFilter, _hasAudio and _hasVideo. AddAudioEffects then reads _sourceBaseFilter and
 * _audioStreamCount to insert up to four effect filters. The stream and the graph objects must
 * therefore exist before a builder runs, and a builder must succeed before effects are added.
 */
using System;
using DirectShowLib;
using VisioForge.MediaFramework.Classes;
using VisioForge.Types;
using VisioForge.MediaFramework;
using VisioForge.MediaFramework.Interfaces;

namespace VisioForge.Controls.MediaPlayer
{
    /// <summary>
    /// Class for MediaPlayer slave mode.
    /// </summary>
    public sealed partial class MediaPlayerSlave : IDisposable
    {
        /// <summary>
        /// Limits the input to the range -100 to 100 and then multiplies by 100, so the result lies
        /// between -10000 and 10000. For example, 37 gives 3700, 150 is clamped to 100 and gives
        /// 10000, and -250 gives -10000. The catch returns 0 if any exception is thrown.
        /// </summary>
        private static int ClampAndScale(int value)
        {
            try
            {
                if (value < -100)
                {
                    value = -100;
                }

                if (value > 100)
                {
                    value = 100;
                }

                return value * 100;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Returns false, and logs an error, when the filter cannot be created or does not expose
        /// IAsyncExControl. Both _sourceBaseFilter and _asyncExControl keep whatever value was
        /// assigned before the failure.
        /// </summary>
        private bool AddAsyncExSourceFilter()
        {
            try
            {
                var iid = new Guid(0xB173D0A0, 0xF669, 0x4F7A, 0x8C, 0x40, 0xCF, 0x46, 0xA1, 0xED, 0x04, 0xC6);

                // A CLSID that cannot be instantiated makes CreateInstance throw, and the outer
                // catch handles it.
                var filterType = Type.GetTypeFromCLSID(iid);
                _sourceBaseFilter = (IBaseFilter)Activator.CreateInstance(filterType);
                if (_sourceBaseFilter == null)
                {
                    ClassLogger.Error(uMPX0SnN8gITAX5tGdh());
                    ClassLogger.Error(AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.ud3fnjhBRI());
                    return false;
                }

                _asyncExControl = _sourceBaseFilter as IAsyncExControl;
                if (_asyncExControl == null)
                {
                    ClassLogger.Error(FVj3ucnxQPhtDLcrgEv());
                    return false;
                }

                // This call needs _asyncExControl, which is set just above, so it must stay after
                // that cast. Its failures are only logged, so this method still returns true when
                // the stream could not be attached.
                SetAsyncExStream();

                _playerGraph.AddFilter(_sourceBaseFilter, "AsyncEx filter");

                if (!string.IsNullOrEmpty(Custom_Splitter))
                {
                    // Passed by ref and may replace _sourceBaseFilter, so _sourceOutputFilter is assigned only
                    // afterwards.
                    AddCustomSplitter(ref _sourceBaseFilter);
                }

                _sourceOutputFilter = _sourceBaseFilter;

                // The audio and video flags come from the caller's Source_Stream_* settings, not
                // from inspecting the stream itself.
                _hasAudio = Source_Stream_AudioPresent;

                _hasVideo = Source_Stream_VideoPresent;

                return true;
            }
            catch
            {
                ClassLogger.Error(SbOE7pnYBCjV8KeEqqq());
                return false;
            }
        }

        /// <summary>
        /// Adds the filter to _playerGraph under the name "SRC". The filter must expose
        /// IVFRegisterInt or the method returns false. If it lacks IVFPushConfig, the method still
        /// succeeds but no stream is attached.
        /// </summary>
        private bool AddFFMPEGMemorySourceFilter()
        {
            try
            {
                var iid = new Guid("F15FF9D9-F69A-43E6-92F7-13268D10F938");

                _sourceBaseFilter = FilterGraphTools.AddFilterFromClsid(_playerGraph, iid, "SRC");

                if (_sourceBaseFilter != null)
                {
                    var ffmpeginput = _sourceBaseFilter as IVFRegisterInt;

                    if (ffmpeginput == null)
                    {
                        return false;
                    }

                    SetRegistered(ffmpeginput);

                    var pushConfig = _sourceBaseFilter as IVFPushConfig;

                    if (pushConfig != null)
                    {
                        // Sets a vertical-flip video filter and then hands over Source_Stream,
                        // with ".avi" passed as the extension argument.
                        pushConfig.SetVideoFFMPEGFilters("vflip");

                        pushConfig.SetMemorySourceStream(Source_Stream, ".avi");
                    }

                    _sourceOutputFilter = _sourceBaseFilter;

                    _hasAudio = Source_Stream_AudioPresent;

                    _hasVideo = Source_Stream_VideoPresent;
                }
                else
                {
                    ClassLogger.Error("Unable to add FFMPEG source filter.");
                    return false;
                }
            }
            catch
            {
                ClassLogger.Error(AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.NHDKQjq1bm());
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns without logging when _asyncExControl is null. It logs and returns when
        /// Source_Stream is null, so SetLoadFromStream is never called with a null stream.
        /// </summary>
        private void SetAsyncExStream()
        {
            if (_asyncExControl == null)
            {
                return;
            }

            if (Source_Stream == null)
            {
                ClassLogger.Error(AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.W5UfgRF6me());
                return;
            }

            var result = SetLoadFromStream(_asyncExControl, Source_Stream, Source_Stream_Size);
            // Any nonzero result from SetLoadFromStream is treated as a failure. It is only logged
            // and not reported to the caller.
            if (result != 0)
            {
                ClassLogger.Error(gRB2Upn1nRL8Erbnp3O());
            }
        }

        /// <summary>
        /// Copies the current Barcode_Reader_Enabled and Barcode_Reader_Type values at the moment
        /// of the call, so later changes to those properties do not reach this reader. The handler
        /// is attached after the field is assigned.
        /// </summary>
        private void InitBarcodeReader()
        {
            var barcodereader = new BarcodeReaderVF();

            barcodereader.Enabled = Barcode_Reader_Enabled;
            barcodereader.BarcodeType = Barcode_Reader_Type;
            _barcodeReaderVF = barcodereader;
            _barcodeReaderVF.OnBarcode += _onBarcodeDetected;
        }

        /// <summary>
        /// Adds up to _audioStreamCount effect filters, at most four. Each slot fails on its own: an error
        /// is logged and the next slot is still tried.
        /// </summary>
        private void AddAudioEffects()
        {
            // The method does nothing unless this check passes.
            if (!Afxh57ORCk2mm46rjt.lb5JcSkILaLw4eC37E.D9MTB6cc7v(160))
            {
                return;
            }

            if (IsX64App())
            {
                ClassLogger.Error("Audio effects not available for x64 build. Please use x86 build, it will work on x64 OS too without any problems or limitations.");
                return;
            }

            // In the four listed modes only one effect slot is ever connected to the source, even
            // when more slots are created. With _audioStreamCount = 3 in Memory_FFMPEG mode, slots
            // 0–2 are created and filled, but only slot 0 is rendered.
            int renderCount;
            if (Source_Mode == VFMediaPlayerSource.Memory_FFMPEG || Source_Mode == VFMediaPlayerSource.LAV
                || Source_Mode == VFMediaPlayerSource.Memory_DS || Source_Mode == VFMediaPlayerSource.File_FFMPEG)
            {
                renderCount = 1;
            }
            else
            {
                renderCount = _audioStreamCount;
            }

            if (_audioStreamCount > 0)
            {
                _audioEffects0.Name = "Audio Effects 1";

                Guid effectguid;
                // Slot i uses the i-th custom CLSID when the list has that many entries, and the
                // built-in effect CLSID otherwise. For example, with two custom CLSIDs and four
                // streams, slots 0 and 1 are custom and slots 2 and 3 use the default.
                if (_customAudioEffectClsids.Count > 0) { effectguid = _customAudioEffectClsids[0]; }
                else { effectguid = new Guid("E90165B8-8E1C-4c96-AC89-266A20BB3EBD"); }

                if (!_audioEffects0.InitCLSID(_playerGraph, effectguid))
                {
                    ClassLogger.Error(ufAgUgn5HewQWrUqswb());
                }
                else if (_audioEffects0.InitIntf())
                {
                    _audioEffects0.Filters_Fill();
                    if (renderCount > 0)
                    {
                        // Connects the audio output of _sourceBaseFilter to the effect filter's
                        // input, using no pin category and no intermediate filter.
                        _captureBuilder.RenderStream(null, MediaType.Audio, _sourceBaseFilter, null, _audioEffects0.Filter);
                    }
                }
            }

            if (_audioStreamCount > 1)
            {
                _audioEffects1.Name = "Audio Effects 2";

                Guid effectguid2;
                if (_customAudioEffectClsids.Count > 1) { effectguid2 = _customAudioEffectClsids[1]; }
                else { effectguid2 = new Guid("E90165B8-8E1C-4c96-AC89-266A20BB3EBD"); }

                if (!_audioEffects1.InitCLSID(_playerGraph, effectguid2))
                {
                    ClassLogger.Error(AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.r9wfoLnY4M());
                }
                else if (_audioEffects1.InitIntf())
                {
                    _audioEffects1.Filters_Fill();
                    if (renderCount > 1)
                    {
                        _captureBuilder.RenderStream(null, MediaType.Audio, _sourceBaseFilter, null, _audioEffects1.Filter);
                    }
                }
            }

            if (_audioStreamCount > 2)
            {
                // Slots 2 and 3 follow the same pattern as slot 0, using list index 2 or 3 and the
                // counters renderCount > 2 or renderCount > 3.
                _audioEffects2.Name = "Audio Effects 3";

                Guid effectguid3;
                if (_customAudioEffectClsids.Count > 2) { effectguid3 = _customAudioEffectClsids[2]; }
                else { effectguid3 = new Guid("E90165B8-8E1C-4c96-AC89-266A20BB3EBD"); }

                if (!_audioEffects2.InitCLSID(_playerGraph, effectguid3))
                {
                    ClassLogger.Error(AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.r9wfoLnY4M());
                }
                else if (_audioEffects2.InitIntf())
                {
                    _audioEffects2.Filters_Fill();
                    if (renderCount > 2)
                    {
                        _captureBuilder.RenderStream(null, MediaType.Audio, _sourceBaseFilter, null, _audioEffects2.Filter);
                    }
                }
            }

            if (_audioStreamCount > 3)
            {
                _audioEffects3.Name = "Audio Effects 4";

                Guid effectguid4;
                if (_customAudioEffectClsids.Count > 3) { effectguid4 = _customAudioEffectClsids[3]; }
                else { effectguid4 = new Guid("E90165B8-8E1C-4c96-AC89-266A20BB3EBD"); }

                if (!_audioEffects3.InitCLSID(_playerGraph, effectguid4))
                {
                    ClassLogger.Error(ufAgUgn5HewQWrUqswb());
                }
                else if (_audioEffects3.InitIntf())
                {
                    _audioEffects3.Filters_Fill();
                    if (renderCount > 3)
                    {
                        // Each RenderStream call starts again from _sourceBaseFilter, so every
                        // connected slot takes another audio output of the same source.
                        _captureBuilder.RenderStream(null, MediaType.Audio, _sourceBaseFilter, null, _audioEffects3.Filter);
                    }
                }
            }
        }
    }
}
