/*
 * Probes media with DirectShow and collects details about it into the instance's fields.
 * IsFilePlayable renders a file into a throwaway filter graph and maps the returned HRESULT to a
 * VFFilePlaybackError code and text. GetAspectFromResolution finds a small x:y ratio that matches
 * a resolution. ReadDVDInfoMain builds a DVD graph on Filename and copies volume, menu, audio,
 * subpicture and per-title data into iTKNyAcUuV. ReadAdditionalStreams asks a splitter's
 * IAMStreamSelect for its streams and rebuilds the three stream collections from them. Each method
 * that creates a COM object releases it with Marshal.ReleaseComObject before returning normally.
 */
namespace VisioForge.Controls.MediaInfo
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;

    using DirectShowLib;
    using DirectShowLib.Dvd;

    using VisioForge.MediaFramework.Classes;
    using VisioForge.Types;

    /// <summary>
    /// The media info.
    /// </summary>
    public partial class MediaInfoNV
    {
        /// <summary>
        /// Determines whether file can be opened via DirectShow and is playable.
        /// </summary>
        /// <param name="fileName">The source file name.</param>
        /// <param name="errorCode">The error code.</param>
        /// <param name="errorText">The error text.</param>
        /// <returns>
        /// The is file playable void.
        /// </returns>
        public static bool IsFilePlayable(string fileName, out VFFilePlaybackError errorCode, out string errorText)
        {
            var hr = 0;
            // This flag is the method's return value, so true means the graph rendered at least
            // partly. It is set only for 0 and the three partial-success codes below.
            var needToRenderStreams = false;

            try
            {
                // A new graph is built for each call. RenderFile reports its outcome as an HRESULT
                // return value, and the switch below classifies that value.
                var graph = (IFilterGraph2)new FilterGraph();

                hr = graph.RenderFile(fileName, null);

                switch (hr)
                {
                    // A full render gives Success and returns true. The three cases after it still
                    // return true but carry a partial-success code and text.
                    case 0:
                        errorCode = VFFilePlaybackError.Success;
                        errorText = "Success";
                        needToRenderStreams = true;

                        break;

                    case 0x00040258: 
                        errorCode = VFFilePlaybackError.PartialSuccess;
                        errorText = "Partial_success__the_audio_was_not_rendered";
                        needToRenderStreams = true;
                        
                        break;

                    case 0x00040257: 
                        errorCode = VFFilePlaybackError.PartialSuccessSomeStreams;
                        errorText = "Partial_success__some_of_the_streams_in_this_movie_are_in_an_unsupported_format";
                        needToRenderStreams = true;

                        break;

                    case 0x00040242: 
                        errorCode = VFFilePlaybackError.SomeStreamsAreUnsupported;
                        errorText = "Some_of_the_streams_in_this_movie_are_in_an_unsupported_format";
                        needToRenderStreams = true;

                        break;

                    // This code is positive, but it is mapped to Failure and leaves the return
                    // value false.
                    case 0x0004022D:
                        errorCode = VFFilePlaybackError.Failure;
                        errorText = "Failure";

                        break;

                    // The unchecked casts are needed because these HRESULTs are above int.MaxValue
                    // and would not compile as int case labels otherwise.
                    case unchecked((int)0x80040218): 
                        errorCode = VFFilePlaybackError.GraphIsNotConnected;
                        errorText = "No combination of filters could be found to render the stream";

                        break;

                    case unchecked((int)0x80040265): 
                        errorCode = VFFilePlaybackError.FilterError;
                        errorText = "Cannot play back the file  the format is not supported";

                        break;

                    // These four HRESULTs all share the generic Failure code and text.
                    case unchecked((int)0x80000003):
                    case unchecked((int)0x80004003):
                    case unchecked((int)0x80004004):
                    case unchecked((int)0x80040216):
                        errorCode = VFFilePlaybackError.Failure;
                        errorText = "Failure";

                        break;

                    case unchecked((int)0x80040217):
                        errorCode = VFFilePlaybackError.AccessDenied;
                        errorText = "No combination of intermediate filters could be found to make the connection";

                        break;

                    case unchecked((int)0x80040240): 
                        errorCode = VFFilePlaybackError.FileProtocolError;
                        errorText = "The media type of this file is not recognized";
                        
                        break;

                    case unchecked((int)0x8004022F): 
                        errorCode = VFFilePlaybackError.IncorrectAudioDRM;
                        errorText = "The file format is invalid";
                        
                        break;

                    case unchecked((int)0x80040241): 
                        errorCode = VFFilePlaybackError.SourceFilterIsNotLoaded;
                        errorText = "The source filter for this file could not be loaded";
                        
                        break;

                    default:
                        errorCode = VFFilePlaybackError.Unknown;
                        errorText = "Unknown error";
                        
                        break;
                }

                // The graph is released once the result has been classified. Neither the caller
                // nor any other method keeps it.
                Marshal.ReleaseComObject(graph);
                graph = null;
            }
            catch (Exception ex)
            {
                // Any exception gives Unknown and puts the full exception text, with its stack
                // trace, into errorText. The method then returns false.
                errorCode = VFFilePlaybackError.Unknown;
                errorText = ex.ToString();
            }

            return needToRenderStreams;
        }

        /// <summary>
        /// Gets video aspect ratio from video resolution.
        /// </summary>
        /// <param name="width">The width.</param>
        /// <param name="height">The height.</param>
        /// <param name="w">The w.</param>
        /// <param name="h">The h.</param>
        /// <returns>
        /// The get aspect from resolution.
        /// </returns>
        protected static string GetAspectFromResolution(int width, int height, out int w, out int h)
        {
            w = 0;
            h = 0;

            try
            {
                // With a height of zero this is infinity, or NaN if the width is also zero. No x/y
                // pair matches either value, so the method falls through to the empty result.
                var aspect = (double)width / height;

                // x is the outer loop, so the match with the smallest x wins, and for that x the
                // smallest y. For 1920x1080 the aspect is 1.7778. No x below 16 has a y that comes
                // close enough, so the result is "16:9" with w=16 and h=9.
                for (var x = 1; x <= 100; x++)
                {
                    for (var y = 1; y <= 100; y++)
                    {
                        var c = (double)x / y;
                        var diff = c / aspect;

                        // A pair is accepted only when its ratio lies within 0.02% of the real
                        // aspect. For example, 7/4 = 1.75 is about 98.4% of 1.7778 and is skipped.
                        if (!(diff * 100 >= 99.98) || !(diff * 100 <= 100.02))
                        {
                            continue;
                        }

                        w = x;
                        h = y;

                        return x + ":" + y;
                    }
                }
            }
            catch
            {
            }

            // An empty string also means w and h keep their initial 0. This happens when no pair
            // up to 100:100 is close enough.
            return string.Empty;
        }

        /// <summary>
        /// Reads DVD info
        /// </summary>
        /// <returns>
        /// The read DVD info main.
        /// </returns>
        protected bool ReadDVDInfoMain()
        {
            try
            {
                // Titles is emptied first so this call's titles are not appended to those of an
                // earlier call.
                this.iTKNyAcUuV.Titles.Clear();

                IDvdGraphBuilder dvdGraphBuilder = new DvdGraphBuilder();

                AMDvdRenderStatus iStatus;
                // VMR9Only is added only when Filter_Supported_VMR9 reports support. Both branches
                // prefer hardware decoding.
                if (this.Filter_Supported_VMR9())
                {
                    dvdGraphBuilder.RenderDvdVideoVolume(this.Filename, AMDvdGraphFlags.HWDecPrefer | AMDvdGraphFlags.DoNotClear | AMDvdGraphFlags.VMR9Only, out iStatus);
                }
                else
                {
                    dvdGraphBuilder.RenderDvdVideoVolume(this.Filename, AMDvdGraphFlags.HWDecPrefer | AMDvdGraphFlags.DoNotClear, out iStatus);
                }

                var iIDDvdControl2 = new Guid("33BC7430-EEC0-11D2-8201-00A0C9D74842");
                var iIDDvdInfo2 = new Guid("34151510-EEC0-11D2-8201-00A0C9D74842");

                object objDvdInfo;
                // The info and control interfaces are requested by IID. The as casts give null
                // when an object does not implement the interface.
                dvdGraphBuilder.GetDvdInterface(iIDDvdInfo2, out objDvdInfo);
                var iDvdInfo = objDvdInfo as IDvdInfo2;

                object objDvdControl;
                dvdGraphBuilder.GetDvdInterface(iIDDvdControl2, out objDvdControl);
                var iDvdControl = objDvdControl as IDvdControl2;

                // If either interface is missing, none of the disc fields are filled. The method
                // still returns true in that case.
                if (iDvdInfo != null && iDvdControl != null)
                {
                    // Each query writes straight into an iTKNyAcUuV field through its out
                    // parameter.
                    iDvdInfo.GetDVDVolumeInfo(
                        out this.iTKNyAcUuV.Disc_NumOfVolumes, out this.iTKNyAcUuV.Disc_Volume, out this.iTKNyAcUuV.Disc_DVD_Side, out this.iTKNyAcUuV.Disc_NumOfTitles);
                    iDvdInfo.GetDefaultMenuLanguage(out this.iTKNyAcUuV.Menu_DefaultLanguage);
                    iDvdInfo.GetVMGAttributes(out this.iTKNyAcUuV.Menu_VMG_Attributes);
                    iDvdInfo.GetAllSPRMs(out this.iTKNyAcUuV.Disc_SPRMs);
                    iDvdInfo.GetAllGPRMs(out this.iTKNyAcUuV.Disc_GPRMs);
                    iDvdInfo.GetCurrentUOPS(out this.iTKNyAcUuV.Disc_CurrentUOPS);
                    iDvdInfo.GetDiscID(this.Filename, out this.iTKNyAcUuV.Disc_ID);
                    // GetDecoderCaps fills a local copy through ref, and that copy is then written
                    // back to the field.
                    var decoderCaps = this.iTKNyAcUuV.Decoder_Caps;
                    iDvdInfo.GetDecoderCaps(ref decoderCaps);
                    this.iTKNyAcUuV.Decoder_Caps = decoderCaps;
                    iDvdInfo.GetCurrentAudio(out this.iTKNyAcUuV.Audio_StreamsCount, out this.iTKNyAcUuV.Audio_CurrentStream);
                    iDvdInfo.GetDefaultAudioLanguage(out this.iTKNyAcUuV.Audio_DefaultAudioLanguage, out this.iTKNyAcUuV.Audio_DefaultAudioLanguageExt);
                    bool pbDisabled;
                    iDvdInfo.GetCurrentSubpicture(out this.iTKNyAcUuV.Subpicture_StreamsCount, out this.iTKNyAcUuV.Subpicture_CurrentStream, out pbDisabled);
                    // The DVD call reports whether subpictures are disabled, so the flag is
                    // inverted to store Subpicture_Enabled.
                    this.iTKNyAcUuV.Subpicture_Enabled = !pbDisabled;
                    iDvdInfo.GetDefaultSubpictureLanguage(out this.iTKNyAcUuV.Subpicture_DefaultLanguage, out this.iTKNyAcUuV.Subpicture_DefaultLanguageExt);
                    iDvdInfo.GetPlayerParentalLevel(out this.iTKNyAcUuV.ParentalLevel, this.iTKNyAcUuV.Disc_CountryCode);

                    // DVD titles are numbered from 1, so the loop runs from 1 up to and including
                    // Disc_NumOfTitles.
                    for (var i = 1; i <= this.iTKNyAcUuV.Disc_NumOfTitles; i++)
                    {
                        try
                        {
                            var pparentalLevels = new VFDVDTitleInfo();

                            // GetTitleAttributes fills an existing DvdTitleAttributes object
                            // rather than returning one, so the object has to be created before
                            // the call.
                            pparentalLevels.MainAttributes = new DvdTitleAttributes();

                            iDvdInfo.GetTitleAttributes(i, out pparentalLevels.MenuAttributes, pparentalLevels.MainAttributes);
                            iDvdInfo.GetTitleParentalLevels(i, out pparentalLevels.ParentalLevel);
                            iDvdInfo.GetNumberOfChapters(i, out pparentalLevels.NumberOfChapters);

                            this.iTKNyAcUuV.Titles.Add(pparentalLevels);
                        }
                        catch
                        {
                            // A title whose query throws is left out, so Titles can hold fewer
                            // entries than Disc_NumOfTitles.
                            continue;
                        }
                    }
                }

                Marshal.ReleaseComObject(dvdGraphBuilder);
                dvdGraphBuilder = null;

                return true;
            }
            catch
            {
                // An exception returns false. Fields and titles read before the failure keep their
                // values.
                return false;
            }
        }

        /// <summary>
        /// Gets audio codec list.
        /// </summary>
        /// <returns>List with audio codecs.</returns>
        public List<string> List_AudioCodecs()
        {
            // The stored list is returned by reference, so changes made by the caller affect the
            // list this instance holds. The same holds for the other List_ getters below.
            return this.ryyNh99QCS;
        }

        /// <summary>
        /// Gets DirectShow filter list.
        /// </summary>
        /// <returns>List with DirectShow filters.</returns>
        public List<string> List_DirectShowFilters()
        {
            // Returns the jSqNolu6nI list as it stands, with no copy and no refresh.
            return this.jSqNolu6nI;
        }

        /// <summary>
        /// Returns video codec list.
        /// </summary>
        /// <returns>List with video codecs.</returns>
        public List<string> List_VideoCodecs()
        {
            return this.kvJNUB8qFJ;
        }

        /// <summary>
        /// Gets TV Tuner device list.
        /// </summary>
        /// <returns>List with TV tuners.</returns>
        public List<string> List_TVTuners()
        {
            // Returns the QmjNqoAmEY list as it stands.
            return this.QmjNqoAmEY;
        }

        /// <summary>
        /// Gets video capture device list.
        /// </summary>
        /// <returns>List with video capture devices..</returns>
        public List<string> List_VideoCaptureDevices()
        {
            return this.a6rNpnF86u;
        }

        /// <summary>
        /// Gets audio capture devices list.
        /// </summary>
        /// <returns>List with audio capture devices.</returns>
        public List<string> List_AudioCaptureDevices()
        {
            return this.A1lN0uAogY;
        }

        /// <summary>
        /// Gets audio render devices list.
        /// </summary>
        /// <returns>List with audio render devices.</returns>
        public List<string> List_AudioOutputDevices()
        {
            // Returns the rQgNvc3BnJ list as it stands.
            return this.rQgNvc3BnJ;
        }

        /// <summary>
        /// Reads additional audio and subtitles streams.
        /// </summary>
        /// <param name="filterGraph">
        /// The filter graph.
        /// </param>
        protected void ReadAdditionalStreams(IFilterGraph2 filterGraph)
        {
            // These start as null so the cleanup at the end releases only objects this method
            // created. splitter is set only on the path that builds its own graph.
            IFilterGraph2 filterGraph2 = null;
            ICaptureGraphBuilder2 graphBuilder = null;
            IAMStreamSelect aMStreamSelect = null;
            IBaseFilter splitter = null;

            try
            {
                // When a graph is passed in, the stream selector is taken from the splitter in
                // that graph, and nothing passed in is released here.
                if (filterGraph != null)
                {
                    string graphSplitterName;
                    DSHelper.FindSplitter((IGraphBuilder)filterGraph, out graphSplitterName);

                    IBaseFilter graphSplitter;
                    if (filterGraph.FindFilterByName(graphSplitterName, out graphSplitter) == 0)
                    {
                        aMStreamSelect = graphSplitter as IAMStreamSelect;
                    }
                }
                else
                {
                    // Without a graph from the caller, a private graph is rendered from
                    // this.Filename and inspected instead.
                    filterGraph2 = (IFilterGraph2)new FilterGraph();

                    graphBuilder = (ICaptureGraphBuilder2)new CaptureGraphBuilder2();

                    graphBuilder.SetFiltergraph((IGraphBuilder)filterGraph2);

                    var hr = filterGraph2.RenderFile(this.Filename, null);

                    bool rendered;
                    switch (hr)
                    {
                        // These are the same four results that make IsFilePlayable return true.
                        // Any other result leaves aMStreamSelect null and skips stream reading.
                        case 0:
                        case 0x00040242:
                        case 0x00040257:
                        case 0x00040258:
                            rendered = true;
                            break;

                        default:
                            rendered = false;
                            break;
                    }

                    if (rendered)
                    {
                        string splitterName;
                        // The splitter is looked up by name. FindFilterByName returns 0 when a
                        // filter with that name exists in the graph.
                        DSHelper.FindSplitter((IGraphBuilder)filterGraph2, out splitterName);

                        if (filterGraph2.FindFilterByName(splitterName, out splitter) == 0)
                        {
                            aMStreamSelect = splitter as IAMStreamSelect;
                        }
                    }
                }

                if (aMStreamSelect != null)
                {
                    int count;
                    aMStreamSelect.Count(out count);

                    // The splitter's list is used only if it reports more streams than the three
                    // collections already hold together. For example, with 1 video and 1 audio
                    // already known, a count of 3 triggers the rebuild, but a count of 2 does not.
                    if (count > 0 && count > this.nXMN6WTQiZ.Count + this.sXtN5wQI9u.Count + this.YylNiRHYe6.Count)
                    {
                        // The flag is set and the three collections are emptied before the loop.
                        // This way the collections are rebuilt from the splitter's entries alone.
                        this.Audio_Streams_AllInOne = true;

                        this.sXtN5wQI9u.Clear();
                        this.nXMN6WTQiZ.Clear();
                        this.YylNiRHYe6.Clear();

                        for (var i = 0; i < count; i++)
                        {
                            AMMediaType mediaType;
                            AMStreamSelectInfoFlags flags;
                            int lcid, group;
                            string name;
                            object streamObject, streamUnknown;

                            // Info returns the media type, flags, language, group and name of
                            // stream i. Only the media type is used here.
                            aMStreamSelect.Info(i, out mediaType, out flags, out lcid, out group, out name, out streamObject, out streamUnknown);

                            if (mediaType != null)
                            {
                                this.FillMediaType(mediaType, null);
                            }

                            // Each media type obtained from Info is freed after it has been read,
                            // including when FillMediaType was skipped.
                            DsUtils.FreeAMMediaType(mediaType);
                        }
                    }
                }

                // The splitter is released before the builder and graph that own it. Any exception
                // in this method is swallowed, so the caller gets no signal of failure.
                if (splitter != null)
                {
                    Marshal.ReleaseComObject(splitter);
                    splitter = null;
                }

                if (graphBuilder != null)
                {
                    Marshal.ReleaseComObject(graphBuilder);
                    graphBuilder = null;
                }

                if (filterGraph2 != null)
                {
                    Marshal.ReleaseComObject(filterGraph2);
                    filterGraph2 = null;
                }
            } 
            catch
            {
            }
        }
    }
}
