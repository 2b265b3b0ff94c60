/*
 * Builds parts of a DirectShow filter graph for a capture session. It appends user-selected extra
 * video filters after the current video output pin. It also attaches Windows Media encoders: an
 * audio-only file writer initialised on mainFilterGraph, and a streaming writer initialised on
 * filterGraph. The methods treat _videoOutputPin and _audioOutputPin as the current tail of each
 * stream: a step connects from a tail, then releases the pin and sets the field to null, or
 * replaces it with the new tail. So AddVideoFilters must run before any step that connects video
 * from _videoOutputPin, and a step that consumes the audio pin leaves null for the steps after it.
 */
namespace VisioForge.Controls.VideoCapture
{
    using System;
    using System.ComponentModel;
    using System.IO;
    using System.Runtime.InteropServices;

    using DirectShowLib;

    using VisioForge.MediaFramework.Classes;
    using VisioForge.Types;

    public sealed partial class VideoCaptureSlave : IDisposable
    {
        #region Private Methods

        /// <summary>
        /// Chains each named extra video filter after the current video output pin in list order,
        /// so every filter takes the previous one's output as input. The field _videoOutputPin always
        /// holds the tail of that chain and later steps connect from it.
        /// </summary>
        private void AddVideoFilters()
        {
            this.CheckFeature("AddVideoFilters", "Main");

            // Runs once per requested name, in list order; an empty list leaves the graph and
            // _videoOutputPin untouched.
            for (var cameraIndex = 0; cameraIndex < this.videoFilterNames.Count; cameraIndex++)
            {
                var newFilter = false;
                IBaseFilter filter = null;

                // Linear search for the first device whose trimmed name equals the trimmed
                // requested name, so surrounding spaces are ignored but case must match exactly;
                // when several devices share a name, only the first is added.
                for (var i = 0; i < this.allFilters.Length; i++)
                {
                    var device = this.allFilters[i];
 
                    if (device.Name.Trim() == this.videoFilterNames[cameraIndex].Trim())
                    {
                        // Adds the filter from the device moniker under "Custom: " plus the
                        // requested name; a name listed twice adds two instances, the second
                        // chained after the first.
                        this.filterGraph.AddSourceFilterForMoniker(
                            device.Mon, null, "Custom: " + this.videoFilterNames[cameraIndex], out filter);

                        newFilter = true;
                        break;
                    }
                }

                // A name with no matching device is skipped and the chain continues from the
                // unchanged tail pin.
                if (!newFilter)
                {
                    continue;
                }
                
                // A device matched but no filter came back, so nothing joins the chain and the old
                // tail is kept.
                if (filter == null)
                {
                    _logger.Error("Failed to add video input filter");
                    continue;
                }

                // The new filter's first input pin (index 0) receives the chain's tail.
                var inputPin = DsFindPin.ByDirection(filter, PinDirection.Input, 0);
                
                if (inputPin == null)
                {
                    _logger.Error("Failed to obtain input pin from last video input filter");
                    continue;
                }

                // IGraphBuilder.Connect may insert intermediate filters such as converters; any
                // nonzero result skips this filter and keeps the old tail, so the next filter in
                // the list attaches to that tail instead.
                var res = this.filterGraph.Connect(this._videoOutputPin, inputPin);
                if (res != 0)
                {
                    _logger.Error("Failed to connect VideoCapture filter");
                    continue;
                }

                // The old tail is released only after a successful connection, because the field
                // is about to point at the new filter's output.
                if (this._videoOutputPin != null)
                {
                    Marshal.ReleaseComObject(this._videoOutputPin);
                    this._videoOutputPin = null;
                }

                // The local input pin reference is no longer needed once the link exists in the
                // graph.
                Marshal.ReleaseComObject(inputPin);

                // The first output of the new filter becomes the tail; for names A then B the path
                // ends source→A→B and _videoOutputPin holds B's output.
                this._videoOutputPin = DsFindPin.ByDirection(filter, PinDirection.Output, 0);

                // A filter without an output pin leaves the field null, and AddWMNetwork then
                // treats video as absent.
                if (this._videoOutputPin == null)
                {
                    _logger.Error("LastvideoSource=>Video Renderer: IPin == nil");
                }
            }
        }

        /// <summary>
        /// Adds a Windows Media file writer that records audio only; VideoPresent is fixed to
        /// false.
        /// </summary>
        private void AddWMArchive()
        {
            this.CheckFeature("WMA", "AudioCapture");

            // The previous file writer is cleared and disposed first, and exceptions from that
            // teardown are swallowed so that the new writer is still built.
            try
            {
                if (this.wmvFileWriter != null)
                {
                    this.wmvFileWriter.Clear();
                    this.wmvFileWriter.Dispose();
                    this.wmvFileWriter = null;
                }
            }
            catch (Exception)
            {
            }

            // Copies the WMV profile settings and custom audio settings into a fresh encoder.
            // Audio is enabled only when an audio tail pin exists and Audio_RecordAudio is set. No
            // custom video settings are copied.
            var p = new DSWMVEncoder
            {
                Filename = this.Output_Filename, 
                WMV_Custom_Audio_Codec = this.WMV_Custom_Audio_Codec, 
                WMV_Custom_Audio_Format = this.WMV_Custom_Audio_Format, 
                WMV_Custom_Audio_Mode = this.WMV_Custom_Audio_Mode, 
                WMV_Custom_Audio_PeakBitrate = this.WMV_Custom_Audio_PeakBitrate, 
                WMV_Custom_Audio_PeakBufferSize = this.WMV_Custom_Audio_PeakBufferSize, 
                WMV_Custom_Audio_LanguageID = this.WMV_Custom_Audio_LanguageID, 
                WMV_Custom_Audio_StreamPresent = this.WMV_Custom_Audio_StreamPresent, 
                WMV_Custom_Profile_Description = this.WMV_Custom_Profile_Description, 
                WMV_Custom_Profile_Language = this.WMV_Custom_Profile_Language, 
                WMV_Custom_Profile_Name = this.WMV_Custom_Profile_Name, 
                WMV_External_Profile_File_Name = this.WMV_External_Profile_File_Name, 
                WMV_Internal_Profile_Name = this.WMV_Internal_Profile_Name, 
                WMV_Mode = this.WMV_Mode, 
                WMV_V8_Profile_Name = this.WMV_V8_Profile_Name, 
                WMVProfile = this.wmvProfile, 
                WMVInternalProfilesData = this.wmInternalProfileData, 
                WMVInternalProfilesNames = this.wmInternalProfileNames, 
                WMV8Profiles = this.wmv8ProfileList, 
                AudioPresent = this._audioOutputPin != null && this.Audio_RecordAudio, 
                VideoPresent = false
            };

            this.wmvFileWriter = p;

            // This encoder is attached to the mainFilterGraph graph, not the main graph filterGraph used
            // by the network encoder. If Init fails the method returns with the encoder still
            // stored and the audio pin not released.
            if (!this.wmvFileWriter.Init(this.mainFilterGraph))
            {
                return;
            }

            // Runs in the order Init, ApplyParameters, connect, the same order AddWMNetwork uses.
            this.wmvFileWriter.ApplyParameters();
            // The result of ConnectAudioIn is not checked; the audio pin is released below whether
            // or not the connection succeeded.
            this.wmvFileWriter.ConnectAudioIn(this.mainFilterGraph, this._audioOutputPin);

            // Releasing and clearing the audio tail means that later steps in the same build see
            // no audio pin.
            if (this._audioOutputPin != null)
            {
                Marshal.ReleaseComObject(this._audioOutputPin);
                this._audioOutputPin = null;
            }
        }

        [Localizable(false)]
        private void AddWMNetwork()
        {
            this.CheckFeature("WMV", "NetworkStreaming");

            // Same teardown as for the file writer: the previous network writer is cleared and
            // disposed, and errors are ignored.
            try
            {
                if (this.wmvNetworkWriter != null)
                {
                    this.wmvNetworkWriter.Clear();
                    this.wmvNetworkWriter.Dispose();
                    this.wmvNetworkWriter = null;
                }
            }
            catch (Exception)
            {
            }

            // Gets a fixed filter name and, unlike the file writer, is initialised on filterGraph.
            this.wmvNetworkWriter = new DSWMVEncoder { Name = "WM Writer (NS)" };

            // When the main settings are shared, the writer receives both the audio and the video
            // custom settings, which AddWMArchive does not copy in full. Otherwise it uses only
            // the external profile file named by Network_Streaming_WMV_Profile_FileName.
            if (this.Network_Streaming_WMV_UseMain_WMV_Settings)
            {
                this.wmvNetworkWriter.WMV_Custom_Audio_Codec = this.WMV_Custom_Audio_Codec;
                this.wmvNetworkWriter.WMV_Custom_Audio_Format = this.WMV_Custom_Audio_Format;
                this.wmvNetworkWriter.WMV_Custom_Audio_Mode = this.WMV_Custom_Audio_Mode;
                this.wmvNetworkWriter.WMV_Custom_Audio_PeakBitrate = this.WMV_Custom_Audio_PeakBitrate;
                this.wmvNetworkWriter.WMV_Custom_Audio_PeakBufferSize = this.WMV_Custom_Audio_PeakBufferSize;
                this.wmvNetworkWriter.WMV_Custom_Audio_LanguageID = this.WMV_Custom_Audio_LanguageID;
                this.wmvNetworkWriter.WMV_Custom_Audio_StreamPresent = this.WMV_Custom_Audio_StreamPresent;
                this.wmvNetworkWriter.WMV_Custom_Profile_Description = this.WMV_Custom_Profile_Description;
                this.wmvNetworkWriter.WMV_Custom_Profile_Language = this.WMV_Custom_Profile_Language;
                this.wmvNetworkWriter.WMV_Custom_Profile_Name = this.WMV_Custom_Profile_Name;
                this.wmvNetworkWriter.WMV_Custom_Video_Buffer_Size = this.WMV_Custom_Video_Buffer_Size;
                this.wmvNetworkWriter.WMV_Custom_Video_Buffer_UseDefault = this.WMV_Custom_Video_Buffer_UseDefault;
                this.wmvNetworkWriter.WMV_Custom_Video_Codec = this.WMV_Custom_Video_Codec;
                this.wmvNetworkWriter.WMV_Custom_Video_Bitrate = this.WMV_Custom_Video_Bitrate;
                this.wmvNetworkWriter.WMV_Custom_Video_FrameRate = this.WMV_Custom_Video_FrameRate;
                this.wmvNetworkWriter.WMV_Custom_Video_Height = this.WMV_Custom_Video_Height;
                this.wmvNetworkWriter.WMV_Custom_Video_KeyFrameInterval = this.WMV_Custom_Video_KeyFrameInterval;
                this.wmvNetworkWriter.WMV_Custom_Video_Mode = this.WMV_Custom_Video_Mode;
                this.wmvNetworkWriter.WMV_Custom_Video_PeakBitRate = this.WMV_Custom_Video_PeakBitRate;
                this.wmvNetworkWriter.WMV_Custom_Video_PeakBufferSizeSeconds = this.WMV_Custom_Video_PeakBufferSizeSeconds;
                this.wmvNetworkWriter.WMV_Custom_Video_Quality = this.WMV_Custom_Video_Quality;
                this.wmvNetworkWriter.WMV_Custom_Video_SizeSameAsInput = this.WMV_Custom_Video_SizeSameAsInput;
                this.wmvNetworkWriter.WMV_Custom_Video_Smoothness = this.WMV_Custom_Video_Smoothness;
                this.wmvNetworkWriter.WMV_Custom_Video_StreamPresent = this.WMV_Custom_Video_StreamPresent;
                this.wmvNetworkWriter.WMV_Custom_Video_TVSystem = this.WMV_Custom_Video_TVSystem;
                this.wmvNetworkWriter.WMV_Custom_Video_Width = this.WMV_Custom_Video_Width;
                this.wmvNetworkWriter.WMV_External_Profile_File_Name = this.WMV_External_Profile_File_Name;
                this.wmvNetworkWriter.WMV_Internal_Profile_Name = this.WMV_Internal_Profile_Name;
                this.wmvNetworkWriter.WMV_Mode = this.WMV_Mode;
                this.wmvNetworkWriter.WMV_V8_Profile_Name = this.WMV_V8_Profile_Name;
                this.wmvNetworkWriter.WMVProfile = this.wmvProfile;
                this.wmvNetworkWriter.WMVInternalProfilesData = this.wmInternalProfileData;
                this.wmvNetworkWriter.WMVInternalProfilesNames = this.wmInternalProfileNames;
                this.wmvNetworkWriter.WMV8Profiles = this.wmv8ProfileList;
            }
            else
            {
                this.wmvNetworkWriter.WMV_Mode = VFWMVMode.ExternalProfile;
                this.wmvNetworkWriter.WMV_External_Profile_File_Name = this.Network_Streaming_WMV_Profile_FileName;
            }

            // The client limit and port are set in both branches, before Init and ApplyNetwork.
            this.wmvNetworkWriter.Network_Streaming_WMV_Maximum_Clients = this.Network_Streaming_WMV_Maximum_Clients;
            this.wmvNetworkWriter.Network_Streaming_Network_Port = this.Network_Streaming_Network_Port;

            // A fixed file in the system temp folder becomes the writer's Filename. If the temp
            // path is empty, the method stops before Init and Network_Streaming_URL keeps its old
            // value.
            var tempFilename = Path.GetTempPath();
            if (string.IsNullOrEmpty(tempFilename))
            {
                _logger.Error("Failed to get temporary folder for network streaming");
                return;
            }

            // GetTempPath returns a path that ends in a directory separator, so the name is
            // appended directly; every session uses the same path.
            tempFilename += "vf_tmp_wmv.wmv";

            this.wmvNetworkWriter.Filename = tempFilename;
            // Audio is streamed only while an audio tail pin remains and streaming audio is
            // enabled; if AddWMArchive ran first, it already released that pin, so this is false.
            this.wmvNetworkWriter.AudioPresent = this._audioOutputPin != null && this.Network_Streaming_Audio_Enabled;
            // Video needs a tail pin and a mode other than the two audio-only modes.
            this.wmvNetworkWriter.VideoPresent = this._videoOutputPin != null
                                           && this.Mode != VFVideoCaptureMode.AudioPreview
                                           && this.Mode != VFVideoCaptureMode.AudioCapture;
            this.wmvNetworkWriter.InputVideoWidth = this.VideoInWidth;
            this.wmvNetworkWriter.InputVideoHeight = this.VideoInHeight;

            // If Init fails, the method returns with the writer still in its field and
            // Network_Streaming_URL not updated.
            if (!this.wmvNetworkWriter.Init(this.filterGraph))
            {
                return;
            }

            this.wmvNetworkWriter.ApplyParameters();
            // ApplyNetwork follows ApplyParameters and comes before any pin is connected.
            this.wmvNetworkWriter.ApplyNetwork();

            // The video tail is released only when the connection succeeds; on failure it stays in
            // _videoOutputPin for later steps.
            if (this.wmvNetworkWriter.VideoPresent)
            {
                if (this.wmvNetworkWriter.ConnectVideoIn(this.filterGraph, this._videoOutputPin) != 0)
                {
                    _logger.Error("Failed to connect video to network encoder");
                }
                else if (this._videoOutputPin != null)
                {
                    Marshal.ReleaseComObject(this._videoOutputPin);
                    this._videoOutputPin = null;
                }
            }

            if (this.wmvNetworkWriter.AudioPresent)
            {
                if (this.wmvNetworkWriter.ConnectAudioIn(this.filterGraph, this._audioOutputPin) != 0)
                {
                    _logger.Error("Failed to connect audio to network encoder");
                }

                // Unlike the video branch, the audio tail is released whether or not the
                // connection succeeded.
                if (this._audioOutputPin != null)
                {
                    Marshal.ReleaseComObject(this._audioOutputPin);
                    this._audioOutputPin = null;
                }

                // Extra audio sources are connected only when the main audio stream is present.
                // Each one goes to a free audio input on the encoder filter.
                if (this.additionalAudioInputList.Count > 0)
                {
                    // In WMV preview modes each extra audio source is routed through an infinite
                    // tee. Each tee is kept in wmNetworkAudioTees so it stays alive with the graph, and
                    // presumably so its other outputs can still feed other parts of the graph.
                    if (this.Output_Format == VFVideoCaptureOutputFormat.WMV
                        && (this.Mode == VFVideoCaptureMode.BDAPreview
                            || this.Mode == VFVideoCaptureMode.IPPreview
                            || this.Mode == VFVideoCaptureMode.ScreenPreview
                            || this.Mode == VFVideoCaptureMode.VideoPreview))
                    {
                        foreach (var ai in this.additionalAudioInputList)
                        {
                            IPin on;
                            // GetOut gives the extra source's output pin, which feeds the new
                            // tee's input.
                            ai.GetOut(out on);

                            var screenInf = new DSInfTee { Name = "WM Network Inf Tee" };

                            var inf = screenInf;
                            inf.Init(this.filterGraph);

                            // After the tee is connected, the local reference to the source pin is
                            // released and the variable is reused for the tee's output.
                            inf.ConnectIn(this.filterGraph, on);
                
                            if (on != null)
                            {
                                Marshal.ReleaseComObject(on);
                                on = null;
                            }

                            inf.GetOut(out on);

                            // The tee is kept in wmNetworkAudioTees whether or not the following
                            // connection succeeds.
                            this.wmNetworkAudioTees.Add(inf);

                            // Asked again for each source, so each extra stream should land on a
                            // different unconnected audio input of the encoder.
                            var inPin = DSHelper.GetFreePinWithMediaType(this.wmvNetworkWriter.Filter, PinDirection.Input, MediaType.Audio);

                            // A failed connection is logged and the loop moves to the next source.
                            var res = this.filterGraph.Connect(on, inPin);
                            if (res != 0)
                            {
                                _logger.Error(@"Failed to connect network encoder.");
                            }

                            // Both pin references are released after each attempt, successful or
                            // not.
                            if (on != null)
                            {
                                Marshal.ReleaseComObject(on);
                                on = null;
                            }

                            if (inPin != null)
                            {
                                Marshal.ReleaseComObject(inPin);
                                inPin = null;
                            }
                        }
                    }
                    else
                    {
                        // Outside WMV preview modes, each extra source connects straight to the
                        // encoder without a tee.
                        foreach (var audioInput in this.additionalAudioInputList)
                        {
                            IPin outPin;
                            audioInput.FindOutput(out outPin);

                            var inPin = DSHelper.GetFreePinWithMediaType(this.wmvNetworkWriter.Filter, PinDirection.Input, MediaType.Audio);

                            // A failure is logged with the source's name, and the remaining
                            // sources are still tried.
                            var res = this.filterGraph.Connect(outPin, inPin);
                            if (res != 0)
                            {
                                _logger.Error("Failed to connect audio input to network encoder: " + audioInput.Name);
                            }

                            if (outPin != null)
                            {
                                Marshal.ReleaseComObject(outPin);
                                outPin = null;
                            }

                            if (inPin != null)
                            {
                                Marshal.ReleaseComObject(inPin);
                                inPin = null;
                            }
                        }
                    }
                }
            }

            // Network_Streaming_URL is copied from the writer only when setup got past Init; the
            // early returns leave its previous value.
            this.Network_Streaming_URL = this.wmvNetworkWriter.Network_Streaming_URL;
        }

        #endregion
    }
}
