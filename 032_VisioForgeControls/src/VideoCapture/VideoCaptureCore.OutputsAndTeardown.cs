// Private helpers of VideoCaptureCore that its init, graph, start, frame and device pieces and named pieces call and no piece declared:
// the output format kept for the current start, feature tracking, device and codec lists, and the outputs
// the capture graph adds (Step 12/13 of CaptureMain).
namespace VisioForge.Controls.VideoCapture
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    using DirectShowLib;

    using VisioForge.MediaFramework;
    using VisioForge.MediaFramework.Classes;
    using VisioForge.Shared;
    using VisioForge.Shared.MFP;
    using VisioForge.Types;
    using VisioForge.Types.OutputFormat;
    using VisioForge.Types.Sources;

    public partial class VideoCaptureCore
    {
        /// <summary>
        /// The output format worked out from Output_Format when the capture starts.
        /// </summary>
        private VFVideoCaptureOutputFormat GetOutputFormat() => this.outputFormatType;

        private void SetOutputFormat(VFVideoCaptureOutputFormat format) => this.outputFormatType = format;

        /// <summary>
        /// Turns usage tracking on; Start turns it off again.
        /// </summary>
        private void TrackingActivate()
        {
            this.Debug_EnableUsageTracking = true;
        }

        /// <summary>
        /// Notes a feature the capture uses, in the debug log, while usage tracking is on.
        /// </summary>
        private void TrackFeature(string feature, string category)
        {
            if (this.Debug_EnableUsageTracking)
            {
                this.logger?.Debug("Feature: " + category + " / " + feature);
            }
        }

        /// <summary>
        /// Points the filter loader and the NDI and VLC libraries at the redist folders.
        /// </summary>
        private void InitLibraries()
        {
            CustomRedist.ConfigureNDIRedist();
            CustomRedist.ConfigureVLCRedist();

            RedistStaticLoader.Enabled = CustomRedist.Enabled;
            RedistStaticLoader.Path = this.CustomRedist_Path;
        }

        /// <summary>
        /// The WMV profiles the SDK carries: names and profile texts.
        /// </summary>
        private void LoadWMInternalProfiles()
        {
            SharedResources.LoadWMInternalProfiles(ref this._wmvInternalProfileNames, ref this._wmvProfileNames);
        }

        /// <summary>
        /// The Windows Media 8 system profiles, paired by position with their IDs.
        /// </summary>
        private void LoadWMSystemProfiles()
        {
            SharedResources.WMV8Profiles(out List<string> names, out List<string> descriptions);
            if (names.Count != descriptions.Count)
            {
                return;
            }

            for (int i = 0; i < names.Count; i++)
            {
                this.wmv8Profiles.Add(new DSWMV8Profile { Name = names[i], Description = descriptions[i] });
            }

            for (int i = 0; i < this.wmv8Profiles.Count && i < WMV8ProfileIDs.Length; i++)
            {
                this.wmv8Profiles[i].ID = new Guid(WMV8ProfileIDs[i]);
            }
        }

        private static readonly string[] WMV8ProfileIDs =
        {
            "FEEDBCDF-3FAC-4c93-AC0D-47941EC72C0B", "AEE16DFA-2C14-4a2f-AD3F-A3034031784F", "D66920C4-C21F-4ec8-A0B4-95CF2BD57FC4",
            "5bdb5a0e-979e-47d3-9596-73b386392a55", "D8722C69-2419-4b36-B4E0-6E17B60564E5", "3DF678D9-1352-4186-BBF8-74F0C19B6AE2",
            "254E8A96-2612-405c-8039-F0BF725CED7D", "a2e300b4-c2d4-4fc0-b5dd-ecbd948dc0df", "bbc75500-33d2-4466-b86b-122b201cc9ae",
            "29b00c2b-09a9-48bd-ad09-cdae117d1da7", "74d01102-e71a-4820-8f0d-13d2ec1e4872", "c8c2985f-e5d9-4538-9e23-9b21bf78f745",
            "931D1BEE-617A-4bcd-9905-CCD0786683EE", "9227c692-ae62-4f72-a7ea-736062d0e21e", "ec298949-639b-45e2-96fd-4ab32d5919c2",
            "7ea3126d-e1ba-4716-89af-f65cee0c0c67", "7E4CAB5C-35DC-45bb-A7C0-19B28070D0CC", "60907F9F-B352-47e5-B210-0EF1F47E9F9D",
            "5ee06be5-492b-480a-8a8f-12f373ecf9d4", "09BB5BC4-3176-457f-8DD6-3CD919123E2D", "1fc81930-61f2-436f-9d33-349f2a1c0f10",
            "407b9450-8bdc-4ee5-88b8-6f527bd941f2", "8c45b4c7-4aeb-4f78-a5ec-88420b9dadef", "6e2a6955-81df-4943-ba50-68a986a708f6",
            "3510a862-5850-4886-835f-d78ec6a64042", "0f10d9d3-3b04-4fb0-a3d3-88d4ac854acc", "048439ba-309c-440e-9cb4-3dcca3756423",
        };

        /// <summary>
        /// Enumerates the devices (video and audio inputs, audio outputs, TV tuners), the codecs and
        /// the DirectShow filters into the name lists. Errors leave the lists as far as they got.
        /// </summary>
        private void RefreshLists(bool devices, bool codecs, bool filters)
        {
            try
            {
                if (devices)
                {
                    this.mediaDevices?.Dispose();
                    this.mediaDevices = new MediaDevices();

                    this._videoCaptureDevices.Clear();
                    this._audioCaptureDevices.Clear();
                    this._audioOutputDevices.Clear();
                    this._tvTuners.Clear();

                    foreach (var device in DsDevice.GetDevicesOfCat(FilterCategory.VideoInputDevice, true))
                    {
                        // The SDK's own screen source is no capture device.
                        if (device.Name != "VisioForge Screen Source")
                        {
                            this._videoCaptureDevices.Add(device.Name);
                        }
                    }

                    AddNames(this._audioCaptureDevices, FilterCategory.AudioInputDevice, false);
                    AddNames(this._audioOutputDevices, FilterCategory.AudioRendererCategory, false);
                    AddNames(this._tvTuners, FilterCategory.AMKSTVTuner, false);
                }

                if (codecs)
                {
                    this._audioCodecs.Clear();
                    this._videoCodecs.Clear();

                    // Codecs without a name and DMO wrappers are left out.
                    AddNames(this._audioCodecs, FilterCategory.AudioCompressorCategory, true);
                    AddNames(this._videoCodecs, FilterCategory.VideoCompressorCategory, true);
                }

                if (filters)
                {
                    this._directShowFilters.Clear();
                    foreach (var device in DsDevice.GetDevicesOfCat(FilterCategory.LegacyAmFilterCategory, true))
                    {
                        if (device.Name.IndexOf("[no name]", StringComparison.Ordinal) == -1)
                        {
                            this._directShowFilters.Add(device.Name);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                this.logger?.Error(ex.Message, ex);
            }
        }

        private static void AddNames(List<string> names, Guid category, bool codecs)
        {
            foreach (var device in DsDevice.GetDevicesOfCat(category, true))
            {
                if (codecs && (device.Name.IndexOf("[no name]", StringComparison.Ordinal) != -1 || device.Name.IndexOf("DMO", StringComparison.Ordinal) != -1))
                {
                    continue;
                }

                names.Add(device.Name);
            }

            if (codecs)
            {
                names.Sort();
            }
        }

        /// <summary>
        /// Serialises Stop calls.
        /// </summary>
        private readonly object stopLock = new object();

        /// <summary>
        /// Gets a value indicating whether the SDK runs from a redist folder (a NuGet or custom redist
        /// installation) rather than from its installer.
        /// </summary>
        private static bool IsRedistInstallation() => CustomRedist.Enabled;

        /// <summary>
        /// The IP camera sent no frame for its disconnect interval: the disconnect is reported as an
        /// error.
        /// </summary>
        private void FrameWatcher_OnDisconnect(object sender, EventArgs e)
        {
            string message = "IP camera source disconnected: no frames for " + this.IP_Camera_Source?.DisconnectEventInterval + ".";
            this.logger?.Error(message);
            this.onError?.Invoke(this, new ErrorsEventArgs(DebugLevel.Error, message));
        }

        /// <summary>
        /// A channel found while scanning the digital TV source is handed to the user.
        /// </summary>
        private void BDASource_OnChannelFound(object sender, BDAChannelEventArgs e)
        {
            this.onBDAChannelChange?.Invoke(this, e);
        }

        /// <summary>
        /// Sets the digital TV (BDA) tuning parameters; a running BDA source takes them at once.
        /// </summary>
        /// <param name="bdaTuningParameters">The tuning parameters.</param>
        public void BDA_SetParameters(VFBDATuningParameters bdaTuningParameters)
        {
            this.bdaTuningParameters = bdaTuningParameters;
            if (this.bdaSource != null)
            {
                this.bdaSource.TuningParameters = bdaTuningParameters;
            }
        }

        /// <summary>
        /// The related input and output of a crossbar route (the audio pins that go with video pins,
        /// and the other way round), by name.
        /// </summary>
        private void VideoCaptureDeviceCrossBarGetRelatedMain(string inputPin, string outputPin, out string relatedInputPin, out string relatedOutputPin)
        {
            int outID = this.outputPinNames.IndexOf(outputPin);
            int inID = this.crossbarInputPins.FindIndex(p => p.Name == inputPin);

            relatedOutputPin = this.crossbarOutputPins[this.crossbarOutputPins[outID].RelatedPinIndex].Name;
            relatedInputPin = this.crossbarInputPins[this.crossbarInputPins[inID].RelatedPinIndex].Name;
        }

        /// <summary>
        /// Keeps the video in step with the host control: on resize and move the renderer takes the
        /// new size, on paint it repaints.
        /// </summary>
        private void AddVideoHandlers()
        {
            if (this.parentControl == null)
            {
                return;
            }

            // Removed first, so a second graph start does not subscribe twice.
            this.parentControl.Resize -= this.ParentControl_ResizeMove;
            this.parentControl.Move -= this.ParentControl_ResizeMove;
            this.parentControl.Paint -= this.ParentControl_Paint;

            this.parentControl.Resize += this.ParentControl_ResizeMove;
            this.parentControl.Move += this.ParentControl_ResizeMove;
            this.parentControl.Paint += this.ParentControl_Paint;
        }

        private void ParentControl_ResizeMove(object sender, EventArgs e)
        {
            if (this.Status == VFVideoCaptureStatus.Work && this.dsMainScreen != null)
            {
                this.Video_Renderer_Update(0, 0);
            }
        }

        private void ParentControl_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            if (this.Status == VFVideoCaptureStatus.Work)
            {
                this.dsMainScreen?.Update(this.filterGraph);
            }
        }

        /// <summary>
        /// Stops the outputs that run outside the graph, then the graph, releases everything the
        /// start built and raises OnStop. While it runs, Stop refuses further calls.
        /// </summary>
        private void StopIntl()
        {
            this.isStopping = true;

            try
            {
                this.frameWatcher?.Dispose();
                this.frameWatcher = null;

                foreach (var output in new DSFFMPEGEXEOutput[] { this.ffmpegExeOutput, this.ffmpegExeStreamingOutput })
                {
                    try
                    {
                        output?.Stop();
                    }
                    catch (Exception ex)
                    {
                        this.logger?.Error(ex.Message, ex);
                    }
                }

                foreach (var output in new DSFFMPEGEXEPipeOutput[] { this.ffmpegExePipeOutput, this.ffmpegExePipeStreamingOutput })
                {
                    try
                    {
                        output?.Stop();
                    }
                    catch (Exception ex)
                    {
                        this.logger?.Error(ex.Message, ex);
                    }
                }

                foreach (var output in new DSVLCEXEOutput[] { this.vlcExeOutput, this.vlcExeStreamingOutput })
                {
                    try
                    {
                        output?.Stop();
                    }
                    catch (Exception ex)
                    {
                        this.logger?.Error(ex.Message, ex);
                    }
                }

                if (this.mediaControl != null)
                {
                    // Only a running or paused graph is stopped.
                    this.mediaControl.GetState(0, out FilterState state);
                    if (state == FilterState.Running || state == FilterState.Paused)
                    {
                        this.mediaControl.Stop();
                    }
                }

                this.Clear();
            }
            catch (Exception ex)
            {
                this.logger?.Error(ex.Message, ex);
            }

            this.Status = VFVideoCaptureStatus.Free;
            this.isStarted = false;
            this.isStopping = false;

            this.onStop?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Releases what the last start built: the graph with its filters, the sources, tees,
        /// renderers and outputs, and the pins between them. Safe to call when nothing was built.
        /// </summary>
        private void Clear()
        {
            this.eventWorker?.Clear();

            if (this.filterGraph != null)
            {
                try
                {
                    VisioForge.Shared.MFP.MFP.DSRemoveAllFilters(this.filterGraph);
                }
                catch (Exception ex)
                {
                    this.logger?.Error(ex.Message, ex);
                }
            }

            foreach (var pin in new[] { this.videoPin, this.videoPreviewPin, this.audioOutputPin })
            {
                if (pin != null && Marshal.IsComObject(pin))
                {
                    Marshal.ReleaseComObject(pin);
                }
            }

            this.videoPin = null;
            this.videoPreviewPin = null;
            this.audioOutputPin = null;

            this.dsMainScreen?.Clear();
            foreach (var renderer in this.multiscreenRenderers)
            {
                renderer.Clear();
            }

            foreach (var filter in new DSSimpleBaseFilter[] { this.screenSource, this.networkSourceWMV, this.networkSourceFFMPEG, this.vlcSource, this.audioInput, this.asioInput, this.videoInfTee, this.audioInfTee, this._custom_filter, this.pipSource, this.pushVideoSource })
            {
                filter?.Clear(null);
            }

            this.videoCaptureSource?.Clear();
            this.decklinkSource?.Clear();
            this.bdaSource?.Clear();

            // The GIF writer finishes its file when it is released.
            this.gifEncoder?.Dispose();
            this.gifEncoder = null;

            this.screenSource = null;
            this.networkSourceWMV = null;
            this.networkSourceFFMPEG = null;
            this.vlcSource = null;
            this.audioInput = null;
            this.asioInput = null;
            this.videoInfTee = null;
            this.audioInfTee = null;
            this._custom_filter = null;
            this.pipSource = null;
            this.pushVideoSource = null;
            this.decklinkSource = null;
            this.bdaSource = null;
            this.ffmpegExeOutput = null;
            this.ffmpegExeStreamingOutput = null;
            this.ffmpegExePipeOutput = null;
            this.ffmpegExePipeStreamingOutput = null;
            this.vlcExeOutput = null;
            this.vlcExeStreamingOutput = null;

            this.rotEntry?.Dispose();
            this.rotEntry = null;

            foreach (var com in new object[] { this.captureGraphBuilder, this.filterGraph })
            {
                if (com != null && Marshal.IsComObject(com))
                {
                    Marshal.ReleaseComObject(com);
                }
            }

            // Separate capture's graph stops, so that its writer finishes the file, and goes too.
            this.bridgeCaptureMediaControl?.Stop();
            this.bridgeCaptureGraph = null;
            this.bridgeCaptureMediaControl = null;

            this.captureGraphBuilder = null;
            this.filterGraph = null;
            this.activeFilterGraph = null;
            this.mediaControl = null;
            this.mediaSeeking = null;
            this.mediaEvent = null;
        }

        /// <summary>
        /// Message boxes the component shows, owned by its host control when it has one.
        /// </summary>
        private static class MessageBoxHelper
        {
            public static void Show(Control owner, string text)
            {
                if (owner != null)
                {
                    MessageBox.Show(owner, text);
                }
                else
                {
                    MessageBox.Show(text);
                }
            }
        }

        /// <summary>
        /// The debug files Start writes into Debug_Dir in debug mode.
        /// </summary>
        private static class DebugHelper
        {
            /// <summary>
            /// The operating system, runtime, processor count and memory of this machine.
            /// </summary>
            public static void WriteSystemInfo(string fileName)
            {
                var text = new System.Text.StringBuilder();
                text.AppendLine("OS: " + Environment.OSVersion);
                text.AppendLine("64-bit OS: " + Environment.Is64BitOperatingSystem + ", 64-bit process: " + Environment.Is64BitProcess);
                text.AppendLine("CLR: " + Environment.Version);
                text.AppendLine("Processors: " + Environment.ProcessorCount);
                text.AppendLine("Working set: " + Environment.WorkingSet);
                System.IO.File.WriteAllText(fileName, text.ToString());
            }

            /// <summary>
            /// The DirectShow devices (video and audio inputs, audio outputs) and filters of this
            /// machine, one name a line.
            /// </summary>
            public static void WriteDirectShowInfo(bool devices, bool filters, string devicesFileName, string filtersFileName)
            {
                if (devices)
                {
                    var names = new List<string>();
                    foreach (var category in new[] { FilterCategory.VideoInputDevice, FilterCategory.AudioInputDevice, FilterCategory.AudioRendererCategory })
                    {
                        AddNames(names, category, false);
                    }

                    System.IO.File.WriteAllLines(devicesFileName, names);
                }

                if (filters)
                {
                    var names = new List<string>();
                    AddNames(names, FilterCategory.LegacyAmFilterCategory, false);
                    System.IO.File.WriteAllLines(filtersFileName, names);
                }
            }
        }

        /// <summary>
        /// Renderer helpers of the multiscreen output.
        /// </summary>
        private static class DSUtils
        {
            /// <summary>
            /// Has a renderer apply its current settings to its window.
            /// </summary>
            public static void UpdateRendererSettings(DSVideoRendererBase renderer)
            {
                try
                {
                    renderer.Update(null);
                }
                catch (Exception)
                {
                    // A renderer without a graph has nothing to update.
                }
            }
        }

        /// <summary>
        /// Fills <paramref name="list"/> with the filters of a special kind: the devices of the
        /// matching category, or, for decoders and demultiplexers, the DirectShow filters (of
        /// <paramref name="filters"/>) whose names say so.
        /// </summary>
        private void FillSpecialFilters(VFSpecialFilterType filterType, List<string> filters, ref List<string> list)
        {
            if (list == null)
            {
                list = new List<string>();
            }

            list.Clear();

            switch (filterType)
            {
                case VFSpecialFilterType.AudioInput:
                    AddNames(list, FilterCategory.AudioInputDevice, false);
                    break;
                case VFSpecialFilterType.AudioOutput:
                    AddNames(list, FilterCategory.AudioRendererCategory, false);
                    break;
                case VFSpecialFilterType.VideoInput:
                    AddNames(list, FilterCategory.VideoInputDevice, false);
                    break;
                case VFSpecialFilterType.AudioCompressor:
                    AddNames(list, FilterCategory.AudioCompressorCategory, true);
                    break;
                case VFSpecialFilterType.AudioDecompressor:
                    list.AddRange(filters.FindAll(f => f.IndexOf("Audio", StringComparison.OrdinalIgnoreCase) >= 0 && f.IndexOf("Decoder", StringComparison.OrdinalIgnoreCase) >= 0));
                    break;
                case VFSpecialFilterType.VideoDecompress:
                    list.AddRange(filters.FindAll(f => f.IndexOf("Video", StringComparison.OrdinalIgnoreCase) >= 0 && f.IndexOf("Decoder", StringComparison.OrdinalIgnoreCase) >= 0));
                    break;
                case VFSpecialFilterType.MKV_DEMUX:
                    list.AddRange(filters.FindAll(f => (f.IndexOf("Matroska", StringComparison.OrdinalIgnoreCase) >= 0 || f.IndexOf("MKV", StringComparison.OrdinalIgnoreCase) >= 0)
                                                        && (f.IndexOf("Splitter", StringComparison.OrdinalIgnoreCase) >= 0 || f.IndexOf("Demux", StringComparison.OrdinalIgnoreCase) >= 0)));
                    break;
            }
        }

        #region Outputs (CaptureMain Steps 7, 12 and 13)

        /// <summary>
        /// Releases a pin an output has taken over and clears the field that held it.
        /// </summary>
        private static void ReleasePin(ref IPin pin)
        {
            global::VisioForge.Shared.ComHelper.ReleaseComObject(pin);
            pin = null;
        }

        /// <summary>
        /// The audio pin of a capture that records audio; null otherwise.
        /// </summary>
        private bool AudioRecorded => this.Audio_RecordAudio && this.audioOutputPin != null;

        private void FFMPEGInfo(object sender, FFMPEGInfoEventArgs e)
        {
            this.onFFMPEGInfo?.Invoke(this, e);
        }

        /// <summary>
        /// AVI (or MKV with <paramref name="matroska"/>) writer: the video pin goes to the muxer,
        /// compressed or not as the output says; audio joins in <see cref="AddAVIOutputAudio"/>, and
        /// without audio the file is built here.
        /// </summary>
        private void AddAVIOutputVideo(bool matroska)
        {
            var output = this.Output_Format as VFAVIOutput;

            this.aviEncoder = new DSAVIEncoder(this.logger)
            {
                Filename = this.Output_Filename,
                Matroska = matroska,
                AudioEnabled = this.AudioRecorded,
                VideoUseCompression = output != null && output.Video_UseCompression,
                VideoUseCompressionDecodeUncompressedToRGB = output != null && output.Video_UseCompression_DecodeUncompressedToRGB,
            };

            if (output?.ACM != null)
            {
                this.aviEncoder.AudioCodec = output.ACM.Name;
            }

            if (output?.MP3 != null)
            {
                this.aviEncoder.AudioUseLame = true;
                this.aviEncoder.AudioLameForceMono = output.MP3.ForceMono;
                this.aviEncoder.AudioLameKeepAllFrequencies = output.MP3.KeepAllFrequencies;
                this.aviEncoder.AudioLameVbrMaxBitrate = output.MP3.VBR_MaxBitrate;
                this.aviEncoder.AudioLameVbrMinBitrate = output.MP3.VBR_MinBitrate;
                this.aviEncoder.AudioLameVoiceEncodingMode = output.MP3.VoiceEncodingMode;
            }

            if (!this.aviEncoder.Init(this.WriterGraph))
            {
                this.logger?.Error("Unable to init AVI / MKV writer.");
                return;
            }

            this.aviEncoder.InitIntf();

            if (this.aviEncoder.ConnectVideoIn(this.WriterGraph, this.videoPin) != 0)
            {
                this.logger?.Error(Resources.Resources.Unable_to_connect_AVI_output__video);
                return;
            }

            ReleasePin(ref this.videoPin);

            if (!this.AudioRecorded)
            {
                this.aviEncoder.Build(this.WriterGraph);
            }
        }

        private void AddAVIOutputAudio()
        {
            if (this.aviEncoder == null)
            {
                // Audio-only AVI: a writer without video.
                this.aviEncoder = new DSAVIEncoder(this.logger) { Filename = this.Output_Filename, AudioEnabled = true };
                if (!this.aviEncoder.Init(this.WriterGraph))
                {
                    this.logger?.Error("Unable to init AVI writer.");
                    return;
                }

                this.aviEncoder.InitIntf();
            }

            if (this.aviEncoder.ConnectAudioIn(this.WriterGraph, this.audioOutputPin) != 0)
            {
                this.logger?.Error("Unable to connect AVI output: audio.");
            }

            ReleasePin(ref this.audioOutputPin);
            this.aviEncoder.Build(this.WriterGraph);
        }

        /// <summary>
        /// MP4 (H264 / AAC) writer: video and audio pins both go in here.
        /// </summary>
        private void AddMP4OutputVideo()
        {
            var output = (VFMP4Output)this.Output_Format;

            this.mp4Encoder = new DSMP4Encoder(false, this.logger)
            {
                Filename = this.Output_Filename,
                AudioEnabled = this.AudioRecorded,
                VideoEnabled = this.videoPin != null,
                H264 = output.Video,
                AAC = output.Audio_AAC,
                AudioStreamEnabled1 = this.AudioRecorded,
            };

            if (output.Encryption)
            {
                this.mp4Encoder.Encryption_Enabled = true;
                this.mp4Encoder.Encryption_Key = output.Encryption_Key;
                this.mp4Encoder.Encryption_KeyType = output.Encryption_KeyType;
                this.mp4Encoder.Encryption_Mode = output.Encryption_Mode;
            }

            if (this.mp4Encoder.Init(this.filterGraph, this.videoPin, this.AudioRecorded ? this.audioOutputPin : null))
            {
                ReleasePin(ref this.videoPin);
                if (this.Audio_RecordAudio)
                {
                    ReleasePin(ref this.audioOutputPin);
                }
            }
            else
            {
                this.logger?.Error("Unable to init MP4 writer.");
            }
        }

        /// <summary>
        /// M4A (AAC audio in MP4) writer.
        /// </summary>
        private void AddM4AOutput()
        {
            this.mp4Encoder = new DSMP4Encoder(false, this.logger)
            {
                Filename = this.Output_Filename,
                AudioEnabled = true,
                VideoEnabled = false,
                AAC = (VFM4AOutput)this.Output_Format,
                AudioStreamEnabled1 = this.audioOutputPin != null,
            };

            if (this.mp4Encoder.Init(this.filterGraph, null, this.audioOutputPin))
            {
                ReleasePin(ref this.audioOutputPin);
            }
            else
            {
                this.logger?.Error("Unable to init M4A writer.");
            }
        }

        /// <summary>
        /// MP4 through the NVIDIA CUDA H264 encoder: video here, audio in
        /// <see cref="AddCUDAOutputAudio"/>, the file built there or here without audio.
        /// </summary>
        private void AddCUDAOutputVideo()
        {
            var output = (VFMP4CUDAOutput)this.Output_Format;

            this.mp4CudaEncoder = new DSMP4CUDAEncoder(this.logger)
            {
                Filename = this.Output_Filename,
                AudioEnabled = this.AudioRecorded,
                Video_Encoder = output.Video_Encoder,
                Video_Deblocking = output.Video_H264_Deblocking,
                Video_GOP = output.Video_H264_GOP,
                Video_Level = output.Video_H264_Level,
                Video_MBEncoding = output.Video_H264_MBEncoding,
                Video_P_Period = output.Video_H264_P_Period,
                Video_Peak_Bitrate = output.Video_H264_PeakBitrate,
                Video_QPLevel_InterP = output.Video_H264_QPLevel_InterP,
                Video_RateControl = output.Video_H264_RateControl,
                Video_InputWidth = this.inputVideoWidth,
                Video_InputHeight = this.inputVideoHeight,
                Encryption_Enabled = output.Encryption,
                Encryption_KeyType = output.Encryption_KeyType,
                Encryption_Mode = output.Encryption_Mode,
            };

            if (!this.mp4CudaEncoder.Init(this.filterGraph))
            {
                this.logger?.Error("Unable to init CUDA MP4 writer.");
                return;
            }

            this.mp4CudaEncoder.InitIntf();
            this.mp4CudaEncoder.Apply();

            if (this.mp4CudaEncoder.ConnectVideoIn(this.filterGraph, this.captureGraphBuilder, this.videoPin) != 0)
            {
                this.logger?.Error("Unable to connect CUDA MP4 output: video.");
                return;
            }

            ReleasePin(ref this.videoPin);

            if (!this.AudioRecorded)
            {
                this.mp4CudaEncoder.Build(this.filterGraph, this.captureGraphBuilder);
            }
        }

        private void AddCUDAOutputAudio()
        {
            if (this.mp4CudaEncoder == null)
            {
                return;
            }

            if (this.mp4CudaEncoder.ConnectAudioIn(this.filterGraph, this.audioOutputPin) != 0)
            {
                this.logger?.Error("Unable to connect CUDA MP4 output: audio.");
            }

            ReleasePin(ref this.audioOutputPin);
            this.mp4CudaEncoder.Build(this.filterGraph, this.captureGraphBuilder);
        }

        /// <summary>
        /// WebM (VP8 / Vorbis) writer: video here, audio in <see cref="AddWebMOutputAudio"/>.
        /// </summary>
        private void AddWebMOutputVideo()
        {
            var output = (VFWebMOutput)this.Output_Format;

            this.webMEncoder = new DSWebMEncoder(this.logger)
            {
                Filename = this.Output_Filename,
                AudioEnabled = this.AudioRecorded,
                AudioQuality = output.Audio_Quality,
                VideoEndUsage = output.Video_EndUsage,
                VideoAutoAltRef = output.Video_AutoAltRef,
                VideoFixedKeyframeInterval = output.Video_Keyframe_MaxInterval,
                VideoLagInFrames = output.Video_LagInFrames,
                VideoSpatialResamplingAllowed = output.Video_SpatialResampling_Allowed,
                VideoSpatialResamplingUpThreshold = output.Video_SpatialResampling_UpThreshold,
            };

            if (!this.webMEncoder.Init(this.filterGraph))
            {
                this.logger?.Error("Unable to init WebM writer.");
                return;
            }

            this.webMEncoder.InitIntf();
            this.webMEncoder.ConnectVideoIn(this.filterGraph, this.videoPin);
            ReleasePin(ref this.videoPin);

            if (!this.AudioRecorded)
            {
                this.webMEncoder.Build(this.filterGraph);
            }
        }

        private void AddWebMOutputAudio()
        {
            if (this.webMEncoder == null)
            {
                return;
            }

            this.webMEncoder.ConnectAudioIn(this.filterGraph, this.audioOutputPin);
            ReleasePin(ref this.audioOutputPin);
            this.webMEncoder.Build(this.filterGraph);
        }

        /// <summary>
        /// The Windows Media writer with the profile of <paramref name="format"/> (internal, external or custom).
        /// </summary>
        private DSWMVEncoder CreateWMVEncoder(object format, bool audioPresent)
        {
            var encoder = new DSWMVEncoder(this.logger)
            {
                Filename = this.Output_Filename,
                AudioPresent = audioPresent,
                WMVInternalProfilesNames = this._wmvInternalProfileNames,
                WMVInternalProfilesData = this._wmvProfileNames,
                WMV8Profiles = this.wmv8Profiles,
            };

            if (format is VFWMVOutput wmv)
            {
                encoder.Mode = wmv.Mode;
                encoder.Internal_Profile_Name = wmv.Internal_Profile_Name;
                encoder.External_Profile_File_Name = wmv.External_Profile_FileName;
                encoder.External_Profile_Text = wmv.External_Profile_Text;
                encoder.Custom_Profile_Name = wmv.Custom_Profile_Name;
                encoder.Custom_Profile_Description = wmv.Custom_Profile_Description;
                encoder.Custom_Profile_Language = wmv.Custom_Profile_Language;
                encoder.Custom_Audio_Format = wmv.Custom_Audio_Format;
                encoder.Custom_Audio_Mode = wmv.Custom_Audio_Mode;
                encoder.Custom_Audio_PeakBitrate = wmv.Custom_Audio_PeakBitrate;
                encoder.Custom_Audio_PeakBufferSize = wmv.Custom_Audio_PeakBufferSize;
                encoder.Custom_Audio_StreamPresent = wmv.Custom_Audio_StreamPresent;
                encoder.Custom_Video_Bitrate = wmv.Custom_Video_Bitrate;
                encoder.Custom_Video_PeakBitRate = wmv.Custom_Video_Peak_BitRate;
                encoder.Custom_Video_Buffer_UseDefault = wmv.Custom_Video_Buffer_UseDefault;
                encoder.Custom_Video_Smoothness = wmv.Custom_Video_Smoothness;
                encoder.Custom_Video_FrameRate = wmv.Custom_Video_FrameRate;
                encoder.Custom_Video_Width = wmv.Custom_Video_Width;
                encoder.Custom_Video_Height = wmv.Custom_Video_Height;
                encoder.Custom_Video_SizeSameAsInput = wmv.Custom_Video_SizeSameAsInput;
                encoder.Custom_Video_KeyFrameInterval = wmv.Custom_Video_KeyFrameInterval;
                encoder.Custom_Video_Mode = wmv.Custom_Video_Mode;
                encoder.Custom_Video_Quality = wmv.Custom_Video_Quality;
                encoder.Custom_Video_TVSystem = wmv.Custom_Video_TVSystem;
                encoder.InputVideoWidth = this.inputVideoWidth;
                encoder.InputVideoHeight = this.inputVideoHeight;
            }
            else if (format is VFWMAOutput wma)
            {
                encoder.Mode = wma.Mode;
                encoder.VideoPresent = false;
                encoder.Internal_Profile_Name = wma.Internal_Profile_Name;
                encoder.External_Profile_File_Name = wma.External_Profile_FileName;
                encoder.Custom_Profile_Name = wma.Custom_Profile_Name;
                encoder.Custom_Profile_Language = wma.Custom_Profile_Language;
                encoder.Custom_Audio_Format = wma.Custom_Audio_Format;
                encoder.Custom_Audio_PeakBitrate = wma.Custom_Audio_PeakBitrate;
                encoder.Custom_Audio_rfc1766langid = wma.Custom_Audio_LanguageID;
                encoder.Custom_Audio_StreamPresent = wma.Custom_Audio_StreamPresent;
            }

            return encoder;
        }

        private void AddWMVOutputVideo()
        {
            this.wmvEncoder = this.CreateWMVEncoder(this.Output_Format, this.AudioRecorded);
            if (!this.wmvEncoder.Init(this.filterGraph))
            {
                this.logger?.Error("Unable to init Windows Media encoder.");
                return;
            }

            this.wmvEncoder.ApplyParameters();
            if (this.wmvEncoder.ConnectVideoIn(this.filterGraph, this.videoPin) != 0)
            {
                this.logger?.Error("Unable to connect WMV encoder to video source.");
                return;
            }

            ReleasePin(ref this.videoPin);
        }

        private void AddWMVOutputAudio()
        {
            if (this.wmvEncoder == null)
            {
                return;
            }

            if (this.wmvEncoder.ConnectAudioIn(this.filterGraph, this.audioOutputPin) != 0)
            {
                this.logger?.Error("Unable to connect WMV encoder to audio source.");
                return;
            }

            ReleasePin(ref this.audioOutputPin);
        }

        private void AddWMAOutput()
        {
            this.wmvEncoder = this.CreateWMVEncoder(this.Output_Format, this.audioOutputPin != null);
            if (!this.wmvEncoder.Init(this.filterGraph))
            {
                this.logger?.Error("Unable to init Windows Media encoder.");
                return;
            }

            this.wmvEncoder.ApplyParameters();
            this.wmvEncoder.ConnectAudioIn(this.filterGraph, this.audioOutputPin);
            ReleasePin(ref this.audioOutputPin);
        }

        /// <summary>
        /// A Media Foundation encoder (MP4 with hardware H264, MPEG-TS, MOV, MKV); it takes both pins.
        /// </summary>
        private void AddMFOutputVideo(VFVideoCaptureOutputFormat format)
        {
            this.mfEncoder = new DSMFEncoder(this.logger)
            {
                Filename = this.Output_Filename,
                AudioEnabled = this.AudioRecorded,
                VideoEnabled = this.videoPin != null,
                Name = "MF output",
            };

            switch (format)
            {
                case VFVideoCaptureOutputFormat.MPEGTS:
                    this.mfEncoder.CustomMuxer = VFMFMuxer.MPEGTS;
                    break;
                case VFVideoCaptureOutputFormat.MOV:
                    this.mfEncoder.CustomMuxer = VFMFMuxer.MOV;
                    break;
                case VFVideoCaptureOutputFormat.MKV_HW:
                    this.mfEncoder.CustomMuxer = VFMFMuxer.MKV;
                    break;
                default:
                    this.mfEncoder.CustomMuxer = VFMFMuxer.MP4;
                    break;
            }

            if (this.mfEncoder.Init(this.filterGraph, this.videoPin, this.AudioRecorded ? this.audioOutputPin : null, this.SeparateCapture_Enabled, this.SeparateCapture_AutostartCapture))
            {
                ReleasePin(ref this.videoPin);
                if (this.Audio_RecordAudio)
                {
                    ReleasePin(ref this.audioOutputPin);
                }
            }
            else
            {
                this.logger?.Error("Unable to init Media Foundation writer.");
            }
        }

        /// <summary>
        /// Animated GIF writer.
        /// </summary>
        private void AddGIFOutput()
        {
            var output = this.Output_Format as VFAnimatedGIFOutput;

            this.gifEncoder = new DSGIFEncoder(this.logger)
            {
                Filename = this.Output_Filename,
                OriginalVideoFrameRate = this.inputVideoFrameRate,
                VideoFrameRate = output?.FrameRate ?? 0,
                VideoWidth = output != null && output.ForcedVideoWidth > 0 ? output.ForcedVideoWidth : this.inputVideoWidth,
                VideoHeight = output != null && output.ForcedVideoHeight > 0 ? output.ForcedVideoHeight : this.inputVideoHeight,
            };

            if (!this.gifEncoder.Init(this.filterGraph))
            {
                this.logger?.Error("Unable to init GIF writer.");
                return;
            }

            if (this.gifEncoder.ConnectVideoIn(this.filterGraph, this.videoPin) == 0)
            {
                ReleasePin(ref this.videoPin);
            }

            this.gifEncoder.Build(this.filterGraph);
        }

        /// <summary>
        /// The settings every FFMPEG.exe output takes from its output format.
        /// </summary>
        private void ApplyFFMPEGEXESettings(DSFFMPEGEXEOutputBase output, VFFFMPEGEXEOutput settings, bool video, bool audio)
        {
            output.DebugMode = this.Debug_Mode;
            output.CustomAdditionalVideoArgs = settings.Custom_AdditionalVideoArgs;
            output.CustomAdditionalAudioArgs = settings.Custom_AdditionalAudioArgs;
            output.CustomAdditionalCommonArgs = settings.Custom_AdditionalCommonArgs;
            output.CustomAllFFMPEGArgs = settings.Custom_AllFFMPEGArgs;
            output.Custom_InputString = settings.Custom_InputString;
            output.VideoAvailable = video;
            output.AudioAvailable = audio;
            output.Settings = settings;
            output.VideoInWidth = this.inputVideoWidth;
            output.VideoInHeight = this.inputVideoHeight;
            output.VideoInFrameRate = this.inputVideoFrameRate;
        }

        /// <summary>
        /// With network streaming to FFMPEG.exe in an encoder mode, the same encoder writes the stream
        /// as its second output.
        /// </summary>
        private void AddFFMPEGEXEStreamingTarget(DSFFMPEGEXEOutputBase output, VFFFMPEGEXEOutput settings)
        {
            if (this.Network_Streaming_Enabled && this.Network_Streaming_Output is VFFFMPEGEXEOutput streaming)
            {
                output.OutputFiles.Add(this.Network_Streaming_URL);
                output.OutputMuxers.Add(streaming.OutputMuxer);
            }
        }

        private void AddFFMPEGEXEVideo(string filename, VFFFMPEGEXEOutput settings)
        {
            this.ffmpegExeOutput = new DSFFMPEGEXEOutput(this.logger);
            this.ApplyFFMPEGEXESettings(this.ffmpegExeOutput, settings, true, this.AudioRecorded);
            this.ffmpegExeOutput.OutputFiles.Add(filename);
            this.ffmpegExeOutput.OutputMuxers.Add(settings.OutputMuxer);
            this.AddFFMPEGEXEStreamingTarget(this.ffmpegExeOutput, settings);
            this.ffmpegExeOutput.OnFFMPEGInfo += this.FFMPEGInfo;

            if (!this.ffmpegExeOutput.Init(this.filterGraph))
            {
                return;
            }

            if (this.ffmpegExeOutput.ConnectVideoIn(this.filterGraph, this.videoPin) != 0)
            {
                this.logger?.Error("Unable to connect FFMPEG.exe sink.");
                return;
            }

            ReleasePin(ref this.videoPin);

            if (!this.AudioRecorded)
            {
                this.ffmpegExeOutput.Build(this.filterGraph);
            }
        }

        private void AddFFMPEGEXEAudio()
        {
            if (this.ffmpegExeOutput == null)
            {
                return;
            }

            this.ffmpegExeOutput.ConnectAudioIn(this.filterGraph, this.audioOutputPin);
            ReleasePin(ref this.audioOutputPin);
            this.ffmpegExeOutput.Build(this.filterGraph);
        }

        private void AddFFMPEGEXEAudioOnly(string filename, VFFFMPEGEXEOutput settings)
        {
            this.ffmpegExeOutput = new DSFFMPEGEXEOutput(this.logger);
            this.ApplyFFMPEGEXESettings(this.ffmpegExeOutput, settings, false, true);
            this.ffmpegExeOutput.OutputFiles.Add(filename);
            this.ffmpegExeOutput.OutputMuxers.Add(settings.OutputMuxer);
            this.ffmpegExeOutput.OnFFMPEGInfo += this.FFMPEGInfo;

            if (this.ffmpegExeOutput.Init(this.filterGraph))
            {
                this.ffmpegExeOutput.ConnectAudioIn(this.filterGraph, this.audioOutputPin);
                ReleasePin(ref this.audioOutputPin);
                this.ffmpegExeOutput.Build(this.filterGraph);
            }
        }

        private void AddFFMPEGEXEVideoPipe(string filename, VFFFMPEGEXEOutput settings)
        {
            this.ffmpegExePipeOutput = new DSFFMPEGEXEPipeOutput(this.logger);
            this.ApplyFFMPEGEXESettings(this.ffmpegExePipeOutput, settings, true, this.AudioRecorded);
            this.ffmpegExePipeOutput.OutputFiles.Add(filename);
            this.ffmpegExePipeOutput.OutputMuxers.Add(settings.OutputMuxer);
            this.AddFFMPEGEXEStreamingTarget(this.ffmpegExePipeOutput, settings);
            this.ffmpegExePipeOutput.OnFFMPEGInfo += this.FFMPEGInfo;

            if (!this.ffmpegExePipeOutput.Init(this.filterGraph, true))
            {
                return;
            }

            if (this.ffmpegExePipeOutput.ConnectVideoIn(this.filterGraph, this.videoPin) != 0)
            {
                this.logger?.Error("Unable to connect FFMPEG.exe sink.");
                return;
            }

            ReleasePin(ref this.videoPin);

            if (!this.AudioRecorded)
            {
                this.ffmpegExePipeOutput.Build(this.filterGraph);
            }
        }

        private void AddFFMPEGEXEAudioPipe()
        {
            if (this.ffmpegExePipeOutput == null)
            {
                return;
            }

            this.ffmpegExePipeOutput.ConnectAudioIn(this.filterGraph, this.audioOutputPin, true);
            ReleasePin(ref this.audioOutputPin);
            this.ffmpegExePipeOutput.Build(this.filterGraph);
        }

        private void AddFFMPEGEXEAudioOnlyPipe(string filename, VFFFMPEGEXEOutput settings)
        {
            this.ffmpegExePipeOutput = new DSFFMPEGEXEPipeOutput(this.logger);
            this.ApplyFFMPEGEXESettings(this.ffmpegExePipeOutput, settings, false, true);
            this.ffmpegExePipeOutput.OutputFiles.Add(filename);
            this.ffmpegExePipeOutput.OutputMuxers.Add(settings.OutputMuxer);
            this.ffmpegExePipeOutput.OnFFMPEGInfo += this.FFMPEGInfo;

            if (this.ffmpegExePipeOutput.Init(this.filterGraph, false))
            {
                this.ffmpegExePipeOutput.ConnectAudioIn(this.filterGraph, this.audioOutputPin, true);
                ReleasePin(ref this.audioOutputPin);
                this.ffmpegExePipeOutput.Build(this.filterGraph);
            }
        }

        /// <summary>
        /// The settings the VLC.exe output takes from its output format.
        /// </summary>
        private DSVLCEXEOutput CreateVLCEXEOutput(VFVLCEXEOutput settings, bool video, bool audio)
        {
            var output = new DSVLCEXEOutput(this.logger)
            {
                DebugMode = this.Debug_Mode,
                CustomAdditionalVideoArgs = settings.Custom_AdditionalVideoArgs,
                CustomAdditionalAudioArgs = settings.Custom_AdditionalAudioArgs,
                CustomAdditionalCommonArgs = settings.Custom_AdditionalCommonArgs,
                CustomAllFFMPEGArgs = settings.Custom_AllFFMPEGArgs,
                VideoAvailable = video,
                AudioAvailable = audio,
                AudioBitrate = settings.Audio_Bitrate,
                AudioChannels = settings.Audio_Channels,
                AudioSampleRate = settings.Audio_SampleRate,
                VideoBitrate = settings.Video_Bitrate,
                VideoMinRate = settings.Video_MinBitrate,
                VideoHeight = settings.Video_Height,
                VideoGOPSize = settings.Video_GOPSize,
                VideoInterlace = settings.Video_Interlace,
                RtBufferSize = settings.RtBufferSize,
                VideoInWidth = this.inputVideoWidth,
                VideoInHeight = this.inputVideoHeight,
                VideoInFrameRate = this.inputVideoFrameRate,
            };

            output.OnFFMPEGInfo += this.FFMPEGInfo;
            return output;
        }

        private void AddVLCEXEVideo(string filename, VFVLCEXEOutput settings)
        {
            this.vlcExeOutput = this.CreateVLCEXEOutput(settings, true, this.AudioRecorded);
            this.vlcExeOutput.OutputFiles.Add(filename);

            if (!this.vlcExeOutput.Init(this.filterGraph))
            {
                return;
            }

            if (this.vlcExeOutput.ConnectVideoIn(this.filterGraph, this.videoPin) != 0)
            {
                this.logger?.Error("Unable to connect VLC.exe sink.");
                return;
            }

            ReleasePin(ref this.videoPin);

            if (!this.AudioRecorded)
            {
                this.vlcExeOutput.Build(this.filterGraph);
            }
        }

        private void AddVLCEXEAudio()
        {
            if (this.vlcExeOutput == null)
            {
                return;
            }

            this.vlcExeOutput.ConnectAudioIn(this.filterGraph, this.audioOutputPin);
            ReleasePin(ref this.audioOutputPin);
            this.vlcExeOutput.Build(this.filterGraph);
        }

        private void AddVLCEXEAudioOnly(string filename, VFVLCEXEOutput settings)
        {
            this.vlcExeOutput = this.CreateVLCEXEOutput(settings, false, true);
            this.vlcExeOutput.OutputFiles.Add(filename);

            if (this.vlcExeOutput.Init(this.filterGraph))
            {
                this.vlcExeOutput.ConnectAudioIn(this.filterGraph, this.audioOutputPin);
                ReleasePin(ref this.audioOutputPin);
                this.vlcExeOutput.Build(this.filterGraph);
            }
        }

        /// <summary>
        /// DV (type 2 AVI) writer: video here, audio in <see cref="AddDVOutputAudio"/>.
        /// </summary>
        private void AddDVOutputVideo()
        {
            var output = this.Output_Format as VFDVOutput;

            this.dvEncoder = new DSDVEncoder(this.logger)
            {
                Filename = this.Output_Filename,
                AudioEnabled = this.AudioRecorded,
                AudioSampleRate = output?.Audio_SampleRate ?? 48000,
                VideoFormat = output?.Video_Format ?? default(VFDVVideoFormat),
            };

            if (!this.dvEncoder.Init(this.filterGraph))
            {
                this.logger?.Error("Unable to init DV writer.");
                return;
            }

            if (this.dvEncoder.ConnectVideoIn(this.filterGraph, this.videoPin) == 0)
            {
                ReleasePin(ref this.videoPin);
            }

            if (!this.AudioRecorded)
            {
                this.dvEncoder.Build(this.filterGraph);
            }
        }

        private void AddDVOutputAudio()
        {
            if (this.dvEncoder == null)
            {
                return;
            }

            this.dvEncoder.ConnectAudioIn(this.filterGraph, this.audioOutputPin);
            ReleasePin(ref this.audioOutputPin);
            this.dvEncoder.Build(this.filterGraph);
        }

        /// <summary>
        /// A writer of the user's filters: the video and audio codecs, the muxer and, when asked, a
        /// special file writer.
        /// </summary>
        private void AddCustomVideoOutputVideo()
        {
            var output = (VFCustomOutput)this.Output_Format;

            this.customEncoder = new DSCustomEncoder(this.logger)
            {
                Filename = this.Output_Filename,
                AudioEnabled = this.AudioRecorded,
                VideoCodec = output.Video_Codec,
                VideoDS = output.Video_Codec_UseFiltersCategory,
                AudioCodec = output.Audio_Codec,
                AudioDS = output.Audio_Codec_UseFiltersCategory,
                AudioBPS = output.Audio_BPS,
                MuxFilterIsEncoder = output.MuxFilter_IsEncoder,
                SpecialFileWriterNeeded = output.SpecialFileWriter_Needed,
                SpecialFileWriterFilterName = output.SpecialFileWriter_FilterName,
            };

            if (!this.customEncoder.Init(this.filterGraph))
            {
                this.logger?.Error("Unable to init custom output.");
                return;
            }

            if (this.customEncoder.ConnectVideoIn(this.filterGraph, this.videoPin) == 0)
            {
                ReleasePin(ref this.videoPin);
            }

            if (!this.AudioRecorded)
            {
                this.customEncoder.Build(this.graphBuilder);
            }
        }

        private void AddCustomVideoOutputAudio()
        {
            if (this.customEncoder == null)
            {
                var output = (VFCustomOutput)this.Output_Format;
                this.customEncoder = new DSCustomEncoder(this.logger)
                {
                    Filename = this.Output_Filename,
                    AudioEnabled = true,
                    AudioCodec = output.Audio_Codec,
                    AudioUseCompression = !string.IsNullOrEmpty(output.Audio_Codec),
                    AudioDS = output.Audio_Codec_UseFiltersCategory,
                    AudioBPS = output.Audio_BPS,
                    MuxFilterIsEncoder = output.MuxFilter_IsEncoder,
                    SpecialFileWriterNeeded = output.SpecialFileWriter_Needed,
                    SpecialFileWriterFilterName = output.SpecialFileWriter_FilterName,
                };

                if (!this.customEncoder.Init(this.filterGraph))
                {
                    this.logger?.Error("Unable to init custom output.");
                    return;
                }
            }

            this.customEncoder.ConnectAudioIn(this.filterGraph, this.audioOutputPin);
            ReleasePin(ref this.audioOutputPin);
            this.customEncoder.Build(this.graphBuilder);
        }

        /// <summary>
        /// The FFMPEG encoder filter writing <paramref name="filename"/> (also used by separate
        /// capture for each new file).
        /// </summary>
        private void AddFFMPEGVideo(string filename)
        {
            this.ffmpegEncoder = new DSFFMPEGEncoder(this.logger)
            {
                Filename = filename,
                Settings = this.Output_Format as VFFFMPEGOutput,
                AudioAvailable = this.AudioRecorded,
            };

            if (!this.ffmpegEncoder.Init(this.filterGraph) || !this.ffmpegEncoder.InitIntf())
            {
                this.logger?.Error("Unable to init FFMPEG encoder.");
                return;
            }

            this.ffmpegEncoder.Update();
            if (this.ffmpegEncoder.ConnectIn(this.filterGraph, this.videoPin, true) == 0)
            {
                ReleasePin(ref this.videoPin);
            }
        }

        private void AddFFMPEGAudio()
        {
            if (this.ffmpegEncoder == null)
            {
                this.AddFFMPEGVideo(this.Output_Filename);
            }

            this.ffmpegEncoder?.ConnectIn(this.filterGraph, this.audioOutputPin, true);
            ReleasePin(ref this.audioOutputPin);
        }

        /// <summary>
        /// MP3 writer (LAME). With <paramref name="dump"/> the encoded stream is written to the file;
        /// without, it stays on the encoder's output pin for a muxer.
        /// </summary>
        private void AddLAMEOutput(bool dump)
        {
            var output = (VFMP3Output)this.Output_Format;

            this.lameEncoder = new DSLameEncoder(this.logger)
            {
                CBRBitrate = output.CBR_Bitrate,
                ChannelsMode = output.ChannelsMode,
                Copyright = output.Copyright,
                CrcProtected = output.CRCProtected,
                DisableShortBlocks = output.DisableShortBlocks,
                EnableXingVBRTag = output.EnableXingVBRTag,
                EncodingQuality = output.EncodingQuality,
                ForceMono = output.ForceMono,
                KeepAllFrequencies = output.KeepAllFrequencies,
                ModeFixed = output.ModeFixed,
                Original = output.Original,
                SampleRate = output.SampleRate,
                StrictlyEnforceVBRMinBitrate = output.StrictlyEnforceVBRMinBitrate,
                StrictIsoCompliance = output.StrictISOCompliance,
                VBRMaxBitrate = output.VBR_MaxBitrate,
                VBRMinBitrate = output.VBR_MinBitrate,
                VBRMode = output.VBR_Mode,
                VBRQuality = output.VBR_Quality,
                VoiceEncodingMode = output.VoiceEncodingMode,
                AddDump = dump,
            };

            if (!this.lameEncoder.Init(this.filterGraph))
            {
                this.logger?.Error("Unable to init LAME encoder.");
                return;
            }

            this.lameEncoder.Apply();
            this.lameEncoder.ConnectIn(this.filterGraph, this.audioOutputPin);
            ReleasePin(ref this.audioOutputPin);

            if (dump)
            {
                this.lameFileWriter = this.AddFileWriterAfter(this.lameEncoder);
            }
            else
            {
                this.lameEncoder.GetOut(out this.audioOutputPin);
            }
        }

        /// <summary>
        /// Writes the output of <paramref name="filter"/> to Output_Filename through a file writer,
        /// which is returned (separate capture moves it to the next file).
        /// </summary>
        private DSFileWriter AddFileWriterAfter(DSSimpleBaseFilter filter)
        {
            var writer = new DSFileWriter(this.logger);
            if (!writer.Init(this.filterGraph, this.Output_Filename) || writer.ConnectIn(this.filterGraph, filter) != 0)
            {
                this.logger?.Error(Resources.Resources.Unable_to_create_output_file);
            }

            return writer;
        }

        private void AddOggVorbisOutput()
        {
            this.oggVorbisEncoder = new DSOggVorbisEncoder(this.logger) { FileName = this.Output_Filename };
            if (!this.oggVorbisEncoder.Init(this.filterGraph))
            {
                this.logger?.Error("Unable to init OGG Vorbis encoder.");
                return;
            }

            this.oggVorbisEncoder.ConnectIn(this.filterGraph, this.audioOutputPin);
            ReleasePin(ref this.audioOutputPin);
            this.oggVorbisEncoder.Build(this.filterGraph);
        }

        private void AddSpeexOutput()
        {
            var output = (VFSpeexOutput)this.Output_Format;

            this.speexEncoder = new DSSpeexEncoder(this.logger)
            {
                FileName = this.Output_Filename,
                BitRate = output.BitRate,
                UseAGC = output.UseAGC,
                UseDenoise = output.UseDenoise,
            };

            if (!this.speexEncoder.Init(this.filterGraph))
            {
                this.logger?.Error("Unable to init Speex encoder.");
                return;
            }

            this.speexEncoder.ConnectIn(this.filterGraph, this.audioOutputPin);
            ReleasePin(ref this.audioOutputPin);
            this.speexEncoder.Build(this.filterGraph);
        }

        private void AddFLACOutput()
        {
            var output = (VFFLACOutput)this.Output_Format;

            this.flacEncoder = new DSFLACEncoder(this.logger)
            {
                Filename = this.Output_Filename,
                AdaptiveMidSideCoding = output.AdaptiveMidSideCoding,
                LPCOrder = output.LPCOrder,
                MidSideCoding = output.MidSideCoding,
                RiceMin = output.RiceMin,
                RiceMax = output.RiceMax,
            };

            if (!this.flacEncoder.Init(this.filterGraph))
            {
                this.logger?.Error("Unable to init FLAC encoder.");
                return;
            }

            this.flacEncoder.ConnectIn(this.filterGraph, this.audioOutputPin);
            ReleasePin(ref this.audioOutputPin);
            this.flacEncoder.Build(this.filterGraph);
        }

        /// <summary>
        /// WAV writer: the audio (through the ACM encoder the output names, if any) into a WAV file.
        /// </summary>
        private void AddPCMOutput()
        {
            var output = this.Output_Format as VFACMOutput;

            this.acmEncoder = new DSACMEncoder(this.logger)
            {
                CodecName = output?.Name,
                Channels = output?.Channels ?? 0,
                FileName = this.Output_Filename,
                AddFileWriter = true,
            };

            if (!this.acmEncoder.Init(this.filterGraph))
            {
                this.logger?.Error("Unable to init PCM encoder.");
                return;
            }

            this.acmEncoder.ConnectIn(this.filterGraph, this.audioOutputPin);
            ReleasePin(ref this.audioOutputPin);
            this.acmEncoder.Build(this.filterGraph);
        }


        /// <summary>
        /// The video (and, with network audio, the audio) pin taken by a streaming output.
        /// </summary>
        private void ReleaseStreamingPins(bool audio)
        {
            ReleasePin(ref this.videoPin);
            if (audio)
            {
                ReleasePin(ref this.audioOutputPin);
            }
        }

        private bool StreamingAudio => this.Network_Streaming_Audio_Enabled && this.audioOutputPin != null;

        /// <summary>
        /// Windows Media network streaming: the WM writer with a network sink on the streaming port.
        /// </summary>
        private void AddNetworkStreamingWMV()
        {
            this.wmvStreamingEncoder = this.CreateWMVEncoder(this.Network_Streaming_Output, this.StreamingAudio);
            this.wmvStreamingEncoder.Name = "WM Writer (NS)";
            this.wmvStreamingEncoder.Filename = string.Empty;
            this.wmvStreamingEncoder.Network_Streaming_Network_Port = this.Network_Streaming_Network_Port;
            this.wmvStreamingEncoder.Network_Streaming_WMV_Maximum_Clients = this.Network_Streaming_WMV_Maximum_Clients;

            if (!this.wmvStreamingEncoder.Init(this.filterGraph))
            {
                this.logger?.Error("Unable to init Windows Media network streamer.");
                return;
            }

            this.wmvStreamingEncoder.ApplyParameters();
            if (this.wmvStreamingEncoder.ApplyNetwork())
            {
                this.Network_Streaming_URL = this.wmvStreamingEncoder.Network_Streaming_URL;
            }

            if (this.wmvStreamingEncoder.ConnectVideoIn(this.filterGraph, this.videoPin) != 0)
            {
                this.logger?.Error("Unable to connect network streamer to video output pin.");
            }

            if (this.StreamingAudio && this.wmvStreamingEncoder.ConnectAudioIn(this.filterGraph, this.audioOutputPin) != 0)
            {
                this.logger?.Error(Resources.Resources.Network_streaming__Unable_to_connect_writer_to_source__audio___NS);
            }

            this.ReleaseStreamingPins(this.StreamingAudio);
        }

        /// <summary>
        /// Streaming through an external streamer: the network streamer sink that other programs read.
        /// </summary>
        private void AddNetworkStreamingExternal()
        {
            bool audio = this.StreamingAudio;
            this.virtualCameraSink = new DSVirtualCameraSink(this.logger)
            {
                Name = "Network Streamer Sink",
                NetworkStreamer = true,
                AudioEnabled = audio,
            };

            if (!this.virtualCameraSink.Init(this.filterGraph) || !this.virtualCameraSink.InitIntf())
            {
                this.logger?.Error("Unable to init network streamer sink.");
                return;
            }

            if (this.virtualCameraSink.ConnectVideoIn(this.filterGraph, this.videoPin) != 0)
            {
                this.logger?.Error("Unable to connect network streamer to video output pin.");
            }

            if (audio && this.virtualCameraSink.ConnectAudioIn(this.filterGraph, this.audioOutputPin) != 0)
            {
                this.logger?.Error("Unable to connect network streamer to audio output pin.");
            }

            this.ReleaseStreamingPins(audio);
        }

        /// <summary>
        /// RTSP / Smooth Streaming with the software H264 / AAC encoders.
        /// </summary>
        private void AddNetworkStreamingSW()
        {
            var output = this.Network_Streaming_Output as VFMP4Output ?? new VFMP4Output();
            bool audio = this.StreamingAudio;

            this.mp4EncoderSecondary = new DSMP4Encoder(true, this.logger)
            {
                AudioEnabled = audio,
                VideoEnabled = this.videoPin != null,
                H264 = output.Video,
                AAC = output.Audio_AAC,
                AudioStreamEnabled1 = audio,
                NetworkStreaming_Enabled = true,
                NetworkStreaming_URL = this.Network_Streaming_URL,
                NetworkStreaming_Format = this.Network_Streaming_Format,
            };

            if (this.mp4EncoderSecondary.Init(this.filterGraph, this.videoPin, audio ? this.audioOutputPin : null))
            {
                this.ReleaseStreamingPins(audio);
            }
            else
            {
                this.logger?.Error("Unable to init network streamer (H264 / AAC).");
            }
        }

        /// <summary>
        /// RTSP streaming with the NVIDIA CUDA H264 encoder.
        /// </summary>
        private void AddNetworkStreamingCUDA()
        {
            var output = this.Network_Streaming_Output as VFMP4CUDAOutput ?? new VFMP4CUDAOutput();
            bool audio = this.StreamingAudio;

            this.mp4CudaEncoderSecondary = new DSMP4CUDAEncoder(this.logger)
            {
                AudioEnabled = audio,
                Video_Encoder = output.Video_Encoder,
                Video_Deblocking = output.Video_H264_Deblocking,
                Video_GOP = output.Video_H264_GOP,
                Video_Level = output.Video_H264_Level,
                Video_MBEncoding = output.Video_H264_MBEncoding,
                Video_P_Period = output.Video_H264_P_Period,
                Video_RateControl = output.Video_H264_RateControl,
                Video_InputWidth = this.inputVideoWidth,
                Video_InputHeight = this.inputVideoHeight,
                NetworkStreaming_Enabled = true,
                NetworkStreaming_URL = this.Network_Streaming_URL,
                NetworkStreaming_Format = this.Network_Streaming_Format,
            };

            if (!this.mp4CudaEncoderSecondary.Init(this.filterGraph))
            {
                this.logger?.Error("Unable to init network streamer (CUDA).");
                return;
            }

            this.mp4CudaEncoderSecondary.InitIntf();
            this.mp4CudaEncoderSecondary.Apply();

            if (this.mp4CudaEncoderSecondary.ConnectVideoIn(this.filterGraph, this.captureGraphBuilder, this.videoPin) != 0)
            {
                this.logger?.Error("Unable to connect network streamer CUDA output: video.");
            }

            if (audio && this.mp4CudaEncoderSecondary.ConnectAudioIn(this.filterGraph, this.audioOutputPin) != 0)
            {
                this.logger?.Error("Unable to connect network streamer CUDA output: audio.");
            }

            this.ReleaseStreamingPins(audio);

            if (!this.mp4CudaEncoderSecondary.Build(this.filterGraph, this.captureGraphBuilder))
            {
                this.logger?.Error("Unable to build network streamer CUDA graph.");
            }
        }

        /// <summary>
        /// Streaming through FFMPEG.exe (RTSP, RTMP, UDP and the like) to Network_Streaming_URL.
        /// </summary>
        private void AddNetworkStreamingFFMPEG()
        {
            var settings = (VFFFMPEGEXEOutput)this.Network_Streaming_Output;
            bool audio = this.StreamingAudio;

            this.ffmpegExeStreamingOutput = new DSFFMPEGEXEOutput(this.logger);
            this.ApplyFFMPEGEXESettings(this.ffmpegExeStreamingOutput, settings, true, audio);
            this.ffmpegExeStreamingOutput.OutputFiles.Add(this.Network_Streaming_URL);
            this.ffmpegExeStreamingOutput.OutputMuxers.Add(settings.OutputMuxer);
            this.ffmpegExeStreamingOutput.OnFFMPEGInfo += this.FFMPEGInfo;

            if (!this.ffmpegExeStreamingOutput.Init(this.filterGraph))
            {
                return;
            }

            this.ffmpegExeStreamingOutput.ConnectVideoIn(this.filterGraph, this.videoPin);
            if (audio)
            {
                this.ffmpegExeStreamingOutput.ConnectAudioIn(this.filterGraph, this.audioOutputPin);
            }

            this.ReleaseStreamingPins(audio);
            this.ffmpegExeStreamingOutput.Build(this.filterGraph);
        }

        /// <summary>
        /// Streaming through FFMPEG.exe fed by pipes.
        /// </summary>
        private void AddNetworkStreamingFFMPEGPipe()
        {
            var settings = (VFFFMPEGEXEOutput)this.Network_Streaming_Output;
            bool audio = this.StreamingAudio;

            this.ffmpegExePipeStreamingOutput = new DSFFMPEGEXEPipeOutput(this.logger);
            this.ApplyFFMPEGEXESettings(this.ffmpegExePipeStreamingOutput, settings, true, audio);
            this.ffmpegExePipeStreamingOutput.OutputFiles.Add(this.Network_Streaming_URL);
            this.ffmpegExePipeStreamingOutput.OutputMuxers.Add(settings.OutputMuxer);
            this.ffmpegExePipeStreamingOutput.OnFFMPEGInfo += this.FFMPEGInfo;

            if (!this.ffmpegExePipeStreamingOutput.Init(this.filterGraph, true))
            {
                return;
            }

            this.ffmpegExePipeStreamingOutput.ConnectVideoIn(this.filterGraph, this.videoPin);
            if (audio)
            {
                this.ffmpegExePipeStreamingOutput.ConnectAudioIn(this.filterGraph, this.audioOutputPin, true);
            }

            this.ReleaseStreamingPins(audio);
            this.ffmpegExePipeStreamingOutput.Build(this.filterGraph);
        }

        /// <summary>
        /// Streaming through VLC.exe.
        /// </summary>
        private void AddNetworkStreamingVLC()
        {
            var settings = this.Network_Streaming_Output as VFVLCEXEOutput ?? new VFVLCEXEOutput();
            bool audio = this.StreamingAudio;

            this.vlcExeStreamingOutput = this.CreateVLCEXEOutput(settings, true, audio);
            this.vlcExeStreamingOutput.OutputFiles.Add(this.Network_Streaming_URL);

            if (!this.vlcExeStreamingOutput.Init(this.filterGraph))
            {
                return;
            }

            this.vlcExeStreamingOutput.ConnectVideoIn(this.filterGraph, this.videoPin);
            if (audio)
            {
                this.vlcExeStreamingOutput.ConnectAudioIn(this.filterGraph, this.audioOutputPin);
            }

            this.ReleaseStreamingPins(audio);
            this.vlcExeStreamingOutput.Build(this.filterGraph);
        }

        /// <summary>
        /// HLS: the Media Foundation encoder writes the playlist and segments into the output folder;
        /// with the custom HTTP server on, the folder is served on its port.
        /// </summary>
        private void AddNetworkStreamingHLS()
        {
            var output = (VFHLSOutput)this.Network_Streaming_Output;
            bool audio = this.StreamingAudio;

            if (string.IsNullOrEmpty(output.HLS.OutputFolder))
            {
                output.HLS.OutputFolder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "HLS");
            }

            System.IO.Directory.CreateDirectory(output.HLS.OutputFolder);

            this.mfStreamingEncoder = new DSMFEncoder(this.logger)
            {
                Filename = System.IO.Path.Combine(output.HLS.OutputFolder, "index.m3u8"),
                AudioEnabled = audio,
                VideoEnabled = this.videoPin != null,
                VideoSettings = output.Video,
                AudioSettings = output.Audio,
                HLS = output.HLS,
                CustomMuxer = VFMFMuxer.HLS,
            };

            if (this.mfStreamingEncoder.Init(this.filterGraph, this.videoPin, audio ? this.audioOutputPin : null, false, false))
            {
                this.ReleaseStreamingPins(audio);
            }
            else
            {
                this.logger?.Error("Unable to init HLS encoder.");
                return;
            }

            if (output.HLS.Custom_HTTP_Server_Enabled)
            {
                this.httpServer = new SimpleHTTPServer(output.HLS.OutputFolder, output.HLS.Custom_HTTP_Server_Port);
            }
        }

        /// <summary>
        /// NDI: the video (and audio) go out as an NDI source named in the output.
        /// </summary>
        private void AddNetworkStreamingNDI()
        {
            var output = (VFNDIOutput)this.Network_Streaming_Output;
            bool audio = this.StreamingAudio;

            this.ndiSender = new DSNDISender(this.logger, output.Name);
            if (!this.ndiSender.Init(this.filterGraph))
            {
                this.logger?.Error("Unable to init NDI sender.");
                return;
            }

            this.ndiSender.ConnectVideoInStart(this.filterGraph, this.videoPin);
            this.ndiSender.ConnectVideoInFinish(this.filterGraph);

            if (audio)
            {
                this.ndiSender.ConnectAudioInStart(this.filterGraph, this.audioOutputPin);
                this.ndiSender.ConnectAudioInFinish(this.filterGraph);
            }

            this.ReleaseStreamingPins(audio);
        }

        /// <summary>
        /// A sample grabber on the preview path, so video effects on several streams reach the
        /// preview too; the pin is replaced by the grabber's output.
        /// </summary>
        private void AddVideoSampleGrabberPreview(ref IPin pin)
        {
            this.TrackFeature("AddVideoSampleGrabberPreview.Video", "Main");

            this.videoEffectsPreview = new DSVideoEffectsPro(this.logger) { Name = "Video Sample Grabber (Preview)" };
            if (!this.videoEffectsPreview.Init(this.filterGraph))
            {
                this.logger?.Error("Unable to create video sample grabber (Preview).");
                return;
            }

            this.mfpVideoEffectsProcessor2 = new MFPVideoEffectsProcessor(this.logger);

            this.videoEffectsPreview.SetEnabled(false, false, false, true, false);
            this.videoEffectsPreview.OnBufferEvent24SG -= this.VideoFrameBufferCB24SG;
            this.videoEffectsPreview.OnBufferEvent24SG += this.VideoFrameBufferCB24SG;
            this.videoEffectsPreview.SampleGrabberStreamType = VFVideoStreamType.All;

            if (this.videoEffectsPreview.ConnectIn(this.filterGraph, pin, false, false, null) != 0)
            {
                this.logger?.Error("Unable to connect video sample grabber (Preview).");
                return;
            }

            ReleasePin(ref pin);
            this.videoEffectsPreview.GetOut(out pin);
        }

        private DSVideoEffectsPro videoEffectsPreview;

        /// <summary>
        /// Direct capture of a UVC H264 camera's stream into the output file.
        /// </summary>
        private void AddDirectCaptureVidCapH264()
        {
            var output = this.Output_Format as VFDirectCaptureMP4Output;
            this.videoCaptureSource.H264DirectCapture(this.filterGraph, this.videoPin, this.Output_Filename, this.Audio_RecordAudio, null, output != null && output.Muxer == VFDirectCaptureMP4Muxer.Monogram);
            ReleasePin(ref this.videoPin);
        }

        /// <summary>
        /// Direct capture of a Sensoray card's H264 stream (with its audio when recorded).
        /// </summary>
        private void AddDirectCaptureVidCapH264Sensoray()
        {
            this.videoCaptureSource.H264Sensoray(this.filterGraph, this.Audio_RecordAudio && this.audioOutputPin != null);
            ReleasePin(ref this.videoPin);
        }

        /// <summary>
        /// Adds an IP camera source through the LAV splitter for settings.URL. On success it returns
        /// the video pin, the optional audio pin and the video size and rate.
        /// </summary>
        private bool AddIPCameraSourceLAV(IPCameraSourceSettings settings, IFilterGraph2 graph, out DSLAVSource source, out IPin videoPin, out IPin audioOutputPin, out int videoWidth, out int videoHeight, out double videoFrameRate)
        {
            source = null;
            videoPin = null;
            audioOutputPin = null;
            videoWidth = 0;
            videoHeight = 0;
            videoFrameRate = 0;

            if (settings == null || string.IsNullOrEmpty(settings.URL))
            {
                this.logger?.Error(Resources.Resources.IP_Camera_URL_is_incorrect);
                return false;
            }

            if (settings.ONVIF_Source && !this.ONVIFUpdate(ref settings))
            {
                return false;
            }

            source = new DSLAVSource(this.logger)
            {
                URL = settings.URL,
                Username = settings.Login,
                Password = settings.Password,
                AudioCapture = settings.AudioCapture,
                VideoCapture = true,
                DebugEnabled = settings.Debug_Enabled,
                DebugFilename = settings.Debug_Filename,
                ForcedFrameRate = settings.ForcedFramerate,
                IndependentGraph = settings.ForcedFramerate > 0,
                ForceFrameInstanceID = settings.ForcedFramerate_InstanceID,
            };

            if (!source.Init(graph))
            {
                this.logger?.Error("Unable to open IP camera stream. Please check URL. Remember, you're need direct video URL, not just IP address.");
                return false;
            }

            source.Apply(true, graph);

            videoPin = source.GetFreePinByMediaType(PinDirection.Output, MediaType.Video);
            if (settings.AudioCapture)
            {
                audioOutputPin = source.GetFreePinByMediaType(PinDirection.Output, MediaType.Audio);
            }

            PinHelper.GetPinVideoInfo(videoPin, out videoWidth, out videoHeight, out videoFrameRate);
            return videoPin != null || audioOutputPin != null;
        }
        #endregion

        /// <summary>
        /// Raised when separate capture starts writing a file (the public form of the handler the
        /// separate capture code raises; c2 adds it here, it was declared nowhere).
        /// </summary>
        public event EventHandler<SeparateCaptureFileEventArgs> OnSeparateCaptureStarted
        {
            add => this._separateCaptureStarted += value;
            remove => this._separateCaptureStarted -= value;
        }

        /// <summary>
        /// Raised when separate capture has finished a file (as above).
        /// </summary>
        public event EventHandler<SeparateCaptureFileEventArgs> OnSeparateCaptureStopped
        {
            add => this._separateCaptureStopped += value;
            remove => this._separateCaptureStopped -= value;
        }

        /// <summary>
        /// Queues <paramref name="method"/> with <paramref name="argument"/> on the thread of
        /// <paramref name="control"/> and returns at once.
        /// </summary>
        private static IAsyncResult EventWorkerTask(Control control, Delegate method, object argument)
        {
            return control.BeginInvoke(method, argument);
        }
    }

    /// <summary>
    /// The custom video source filling a frame the graph hands over.
    /// </summary>
    internal static class CustomVideoSourceExtensions
    {
        /// <summary>
        /// Has the source fill a buffer of the frame's size and copies it into the frame.
        /// </summary>
        public static void VideoFillBuffer(this ICustomVideoSource source, RAWImage frame)
        {
            if (frame == null || frame.Data == IntPtr.Zero || frame.DataSize <= 0)
            {
                return;
            }

            var buffer = new byte[frame.DataSize];
            source.VideoFillBuffer(buffer);
            Marshal.Copy(buffer, 0, frame.Data, buffer.Length);
        }
    }
}
