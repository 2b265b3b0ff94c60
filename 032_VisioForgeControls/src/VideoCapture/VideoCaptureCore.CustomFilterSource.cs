/*
 * Adds user-chosen DirectShow source filters to filterGraph and leaves their output pins in
 * videoPin and audioOutputPin for the rest of the graph. The video filter is found by CLSID or by
 * category and name; it may be given a file or URL through IFileSourceFilter, and its pin is set
 * up either with a full AM media type or with a format picked by name. Audio comes from a separate
 * filter when one is named, otherwise from a spare audio pin on the video filter. An optional PCM
 * converter can be inserted after it, and audioOutputPin then moves to the converter's output.
 * AddCustomFilterSource returns false only when no video or audio filter is identified at all;
 * every later failure is logged and the method still returns true.
 * AddIPCameraSourceDirectCaptureV7 checks the platform and the IP camera settings, and adds login
 * and password to the URL.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DirectShowLib;
using VisioForge.Types;
using System.Linq;

using VisioForge.Shared;
using VisioForge.MediaFramework;
using VisioForge.MediaFramework.Classes;
using VisioForge.Shared.Helpers;
using Serilog;
using VisioForge.Types.Sources;

namespace VisioForge.Controls.VideoCapture
{
    public partial class VideoCaptureCore : IVideoCaptureCore
    {
        /// <summary>
        /// Needs filterGraph to exist already, because each DSCatFilter is initialised into it. It
        /// writes customSourceVideoFilter, videoPin, customSourceAudioFilter, audioOutputPin and
        /// customSourcePCMConverter, so its callers read these fields afterwards rather than a
        /// return value.
        /// </summary>
        private bool AddCustomFilterSource()
        {
            #region Video Source
            IFileSourceFilter vsrc = null;
            IAMStreamConfig vsc = null;

            // A source set only by AudioFilterName or only by AudioFilterCLSID goes on.
            if (string.IsNullOrEmpty(Custom_Source.VideoFilterName) &&
                Custom_Source.VideoFilterCLSID == Guid.Empty &&
                string.IsNullOrEmpty(Custom_Source.AudioFilterName) &&
                Custom_Source.AudioFilterCLSID == Guid.Empty)
            {
                if (logger != null)
                {
                    logger.Error("Custom video source name and custom audio source name are not specified.");
                }

                return false;
            }

            if (Custom_Source.VideoFilterCLSID != Guid.Empty || !string.IsNullOrEmpty(Custom_Source.VideoFilterName))
            {
                bool videoSourceAdded;

                if (Custom_Source.VideoFilterCLSID != Guid.Empty)
                {
                    this.customSourceVideoFilter = new DSCatFilter(logger) { Name = "Custom Video Source" };
                    this.customSourceVideoFilter.OnFilterAdded += filterAddedHandler;
                    videoSourceAdded = this.customSourceVideoFilter.InitCLSID(this.filterGraph, Custom_Source.VideoFilterCLSID);
                }
                else
                {
                    // Name lookup searches only the category converted from VideoFilterCategory,
                    // so the name must belong to a filter registered in that category.
                    this.customSourceVideoFilter = new DSCatFilter(logger) { FilterCategory = DSHelper.ConvertFilterCategory(Custom_Source.VideoFilterCategory), Name = Custom_Source.GetActualVideoFilterName() };
                    this.customSourceVideoFilter.OnFilterAdded += filterAddedHandler;
                    videoSourceAdded = this.customSourceVideoFilter.Init(this.filterGraph);
                }

                // If the video filter could not be added, videoPin is not touched and format setup
                // is skipped. Audio setup still runs.
                if (!videoSourceAdded)
                {
                    if (logger != null)
                    {
                        logger.Error("Unable to add custom video source: " + Custom_Source.GetActualVideoFilterName());
                    }
                }
                else
                {
                    if (!string.IsNullOrEmpty(Custom_Source.VideoFilenameOrURL))
                    {
                        // Only filters that implement IFileSourceFilter take a file or URL. For
                        // any other filter the as-cast gives null and VideoFilenameOrURL is
                        // silently ignored.
                        vsrc = ((DSSimpleBaseFilter)this.customSourceVideoFilter).Filter as IFileSourceFilter;

                        if (vsrc != null)
                        {
                            // Load returns an HRESULT, and anything other than 0 (S_OK) is logged.
                            // Setup still continues with whatever pin the filter exposes.
                            if (vsrc.Load(Custom_Source.VideoFilenameOrURL, null) != 0)
                            {
                                if (logger != null)
                                {
                                    logger.Error("Unable to set file name for custom video source filter.");
                                }
                            }
                        }
                    }

                    // Takes the first free output pin that offers video. It may be null, in which
                    // case both as-casts below yield null and no format is set.
                    this.videoPin =
                        this.customSourceVideoFilter.GetFreePinByMediaType(PinDirection.Output, MediaType.Video);
            #endregion

            #region Video format
                    // A complete AM media type wins over the named-format route, and
                    // VideoFilterFormat and VideoFilterFrameRate are then unused.
                    if (Custom_Source.VideoFilterAMMediaType != null)
                    {
                        vsc = this.videoPin as IAMStreamConfig;

                        if (vsc != null)
                        {
                            if (vsc.SetFormat(Custom_Source.VideoFilterAMMediaType) != 0)
                            {
                                if (logger != null)
                                {
                                    logger.Error("Unable to set video format for Custom Video Source");
                                }
                            }
                        }
                    }
                    else if (!string.IsNullOrEmpty(Custom_Source.VideoFilterFormat) || !(Custom_Source.VideoFilterFrameRate > 0.1))
                    {
                        List<VFVideoCaptureFormat> formats;
                        PinHelper.GetVideoFilterOutputFormats(this.videoPin, MediaType.Video, out formats, logger);

                        if (formats != null)
                        {
                            VFVideoCaptureFormat formatr = null;

                            // The first format whose Name equals VideoFilterFormat exactly is
                            // chosen. If none matches, formatr stays null and the pin keeps its
                            // default format.
                            for (int i = 0; i < formats.Count; i++)
                            {
                                if (formats[i].Name == Custom_Source.VideoFilterFormat)
                                {
                                    formatr = formats[i];
                                    break;
                                }
                            }

                            if (formatr != null)
                            {
                                IAMStreamConfig audioStreamConfig = this.videoPin as IAMStreamConfig;

                                if (audioStreamConfig != null)
                                {
                                    // Applies the matched format together with
                                    // VideoFilterFrameRate to the video pin's IAMStreamConfig.
                                    ApplyVideoFormat(logger, audioStreamConfig, formatr, Custom_Source.VideoFilterFrameRate);
                                }
                            }
                        }
                    }
                }
            }
            #endregion

            #region Audio Source
            // With audio neither played nor recorded, the method ends here with the video part
            // already in the graph.
            if (!this.Audio_PlayAudio && !this.Audio_RecordAudio)
            {
                return true;
            }

            // Without a separate audio filter, a source that supplies both streams gives its audio
            // pin here. If the video filter has no audio output, audioOutputPin stays null.
            if (this.customSourceVideoFilter != null &&
                Custom_Source.AudioFilterCLSID == Guid.Empty &&
                string.IsNullOrEmpty(Custom_Source.AudioFilterName))
            {
                this.audioOutputPin =
                    this.customSourceVideoFilter.GetFreePinByMediaType(PinDirection.Output, MediaType.Audio);
            }

            // As for video, a CLSID is preferred over AudioFilterName when both are set.
            if (!string.IsNullOrEmpty(Custom_Source.AudioFilterName) ||
                Custom_Source.AudioFilterCLSID != Guid.Empty)
            {
                bool audioSourceAdded;

                if (Custom_Source.AudioFilterCLSID != Guid.Empty)
                {
                    this.customSourceAudioFilter = new DSCatFilter(logger) { Name = "Custom Audio Source" };
                    this.customSourceAudioFilter.OnFilterAdded += filterAddedHandler;
                    audioSourceAdded = this.customSourceAudioFilter.InitCLSID(this.filterGraph, Custom_Source.AudioFilterCLSID);
                }
                else
                {
                    this.customSourceAudioFilter = new DSCatFilter(logger)
                    {
                        Name = Custom_Source.AudioFilterName,
                        FilterCategory = DSHelper.ConvertFilterCategory(Custom_Source.AudioFilterCategory)
                    };
                    this.customSourceAudioFilter.OnFilterAdded += filterAddedHandler;
                    audioSourceAdded = this.customSourceAudioFilter.Init(this.filterGraph);
                }

                if (!audioSourceAdded)
                {
                    if (logger != null)
                    {
                        logger.Error("Unable to add custom video source: " +
                                         Custom_Source.VideoFilterName);
                    }
                }
                else
                {
                    if (!string.IsNullOrEmpty(Custom_Source.AudioFilenameOrURL))
                    {
                        // Same IFileSourceFilter pattern as for video. Audio filters without that
                        // interface ignore AudioFilenameOrURL.
                        IFileSourceFilter filter = ((DSSimpleBaseFilter)this.customSourceAudioFilter).Filter as IFileSourceFilter;

                        if (filter != null)
                        {
                            if (filter.Load(Custom_Source.AudioFilenameOrURL, null) != 0)
                            {
                                if (logger != null)
                                {
                                    logger.Error("Unable to set file name for custom audio source filter.");
                                }
                            }
                        }
                    }

                    // Takes the first free audio output pin of the separate filter, replacing any
                    // pin taken from the video filter earlier.
                    this.audioOutputPin = this.customSourceAudioFilter.GetFreePinByMediaType(PinDirection.Output,
                        MediaType.Audio);
                }
            }

            // A missing audio pin is logged but does not fail the method. Returning true lets a
            // video-only graph proceed.
            if (this.audioOutputPin == null)
            {
                if (logger != null)
                {
                    logger.Error("Unable to add audio source or get audio output pin.");
                }

                return true;
            }

            #region Format setup
            IAMStreamConfig asc = null;

            // Same priority as for video: a full AM media type first, otherwise a format name
            // handed to PinHelper.ApplyAudioFormat.
            if (Custom_Source.AudioFilterAMMediaType != null)
            {
                asc = this.audioOutputPin as IAMStreamConfig;

                if (asc != null)
                {
                    if (asc.SetFormat(Custom_Source.AudioFilterAMMediaType) != 0)
                    {
                        if (logger != null)
                        {
                            logger.Error("Unable to set audio format for Custom Audio Source");
                        }
                    }
                }
            }
            else if (!string.IsNullOrEmpty(Custom_Source.AudioFilterFormat))
            {
                PinHelper.ApplyAudioFormat(this.audioOutputPin, Custom_Source.AudioFilterFormat, false, 0, logger);
            }
            #endregion

            // The PCM converter is inserted only when its target media type is supplied.
            if (Custom_Source.AudioFilterPCMConverterAMMediaType == null)
            {
                return true;
            }

            // The converter is looked up by the name "PCM" in the audio compressor category, so a
            // filter with that name must be registered there.
            this.customSourcePCMConverter = new DSCatFilter(logger)
            {
                Name = "PCM",
                FilterCategory = FilterCategory.AudioCompressorCategory
            };
            this.customSourcePCMConverter.OnFilterAdded += filterAddedHandler;

            // If Init fails, audioOutputPin still points at the source's audio pin and the
            // converter is left out.
            if (this.customSourcePCMConverter.Init(this.filterGraph))
            {
                // We got the right filter for this format, connect it
                int hr = this.customSourcePCMConverter.ConnectIn(this.filterGraph, this.audioOutputPin, false, false, null);

                // On success audioOutputPin is released and replaced by the converter's output pin, so
                // everything later connects after the converter. If ConnectIn fails, audioOutputPin
                // still holds the source's own audio pin.
                if (hr == 0)
                {
                    // Release the input pin for this filter
                    Marshal.ReleaseComObject(this.audioOutputPin);
                    // Cleared before GetOut so that, if GetOut provides no pin, the field is null
                    // rather than the released pin.
                    this.audioOutputPin = null;
                    this.customSourcePCMConverter.GetOut(out this.audioOutputPin);

                    // Set audio format for PCM filter
                    IAMStreamConfig audio_PCM_converter =
                        this.audioOutputPin as IAMStreamConfig;

                    // The converter's output format is set only if its output pin exposes
                    // IAMStreamConfig. Otherwise it keeps its default output.
                    if (audio_PCM_converter != null)
                    {
                        int sw = audio_PCM_converter.SetFormat(Custom_Source.AudioFilterPCMConverterAMMediaType);

                        if (sw != 0)
                        {
                            if (logger != null)
                            {
                                logger.Error("Unable to set audio format for Custom Audio Source PCM filter");
                            }
                        }
                    }
                }
                else
                {
                    if (logger != null)
                    {
                        logger.Error("Unable to connect Custom Audio Source PCM filter.");
                    }
                }
            }
            else
            {
                if (logger != null)
                {
                    logger.Error("Unable to create Custom Audio Source PCM filter.");
                }
            }
            #endregion

            return true;
        }

        /// <summary>
        /// Reports IPCapture/DirectCapture usage, then rejects x64 processes, a null
        /// IP_Camera_Source and an empty URL, logging an error for each and returning false.
        /// </summary>
        private bool AddIPCameraSourceDirectCaptureV7()
        {
            this.TrackFeature("IPCapture", "DirectCapture");

            // The message states that this FFMPEG-based IP capture cannot run in a 64-bit process.
            if (DSHelper.IsX64App())
            {
                if (logger != null)
                {
                    logger.Error("IP capture using FFMPEG engine not available for x64 build. Please use x86 build or another engine.");
                }

                return false;
            }

            if (IP_Camera_Source == null)
            {
                if (logger != null)
                {
                    logger.Error("IP_Camera_Source is null! Please configure IP capture settings!");
                }

                return false;
            }

            if (string.IsNullOrEmpty(this.IP_Camera_Source.URL))
            {
                if (logger != null)
                {
                    logger.Error(Yvhy1V9XS29b4gJpIB.VjWYK5HMXtJ94eJJQv.IP_Camera_URL_is_incorrect);
                }

                return false;
            }

            // Credentials are added only when both Login and Password are non-blank after
            // trimming. Because the URL itself is rewritten, the change persists on
            // IP_Camera_Source.
            if (!string.IsNullOrEmpty(this.IP_Camera_Source.Login.Trim()) &&
                !string.IsNullOrEmpty(this.IP_Camera_Source.Password.Trim()))
            {
                // A URL that already contains "@" is taken to carry credentials and is left
                // unchanged, which also stops repeated calls from inserting them twice.
                if (!this.IP_Camera_Source.URL.Contains("@"))
                {
                    int pos = this.IP_Camera_Source.URL.IndexOf("//", StringComparison.Ordinal) + 2;

                    this.IP_Camera_Source.URL = this.IP_Camera_Source.URL.Insert(pos,
                        this.IP_Camera_Source.Login.Trim() + ":" + IP_Camera_Source.Password.Trim() + "@").Trim();
                }
            }

            if (string.IsNullOrEmpty(this.IP_Camera_Source.URL))
            {
                if (logger != null)
                {
                    logger.Error(Yvhy1V9XS29b4gJpIB.VjWYK5HMXtJ94eJJQv.IP_Camera_URL_is_incorrect);
                }

                return false;
            }

            return false;
        }
    }
}
