/*
 * Fills the reader's audio and video stream lists for the file in Filename, picking one of several
 * paths. ReadFileInfo clears the lists, returns early for empty names and network URLs, and
 * measures common image types directly with a Bitmap. It sends ".bdmv" to ReadBluRayInfo, which
 * builds a DirectShow graph with the LAV splitter and decoders and reads formats from their pins.
 * Encrypted files go to ReadInfoMainEncrypted, which only counts the decryptor's audio and video
 * outputs. Other files use the MediaInfo wrapper in ReadFileInfoUsingMediaLib, which falls back to
 * ReadInfoMain when the wrapper reports no info.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using VisioForge.MediaFramework.Interfaces;
using VisioForge.MediaFramework.MediaInfo.MediaInfoNET;
using VisioForge.Shared;
using VisioForge.MediaFramework.Classes;
using DirectShowLib;
using VisioForge.Shared.Helpers;
using VisioForge.MediaFramework.Helpers;
using VisioForge.Shared.SerilogAdds;
using VisioForge.Types;

namespace VisioForge.MediaFramework.MediaInfo
{
    /// <summary>
    /// This class allows you to get information about audio/video files (DirectShow and AviSynth are supported)
    /// </summary>
    public partial class VFMediaInfoReader : SimpleLogger
    {
        /// <summary>
        /// Reads Blu-Ray info using fastest method.
        /// </summary>
        [Localizable(false)]
        public void ReadBluRayInfo()
        {
            // COM references are declared outside the try so the finally block can release
            // whichever of them were created before a failure.
            IBaseFilter source = null, decoder = null, newdecoder = null;
            IPin audio = null, audio1dec = null, video = null, videodec = null, videoout = null;
            IAMStreamSelect selectStreams = null;
            IFilterGraph2 graph = null;
            try
            {
                graph = new FilterGraph() as IFilterGraph2;

                // get video file info

                source = FilterGraphTools.AddFilterFromClsid(graph, DSFilterInitInfoConsts.LAVSplitterSource, null);
                // All formats are enabled on the splitter before the file is loaded.
                LAVHelper.EnableAllFormats(source);

                // The file is loaded only when the splitter exposes IFileSourceFilter; otherwise
                // the code goes on to look for pins without loading it.
                if (source is IFileSourceFilter fileSourceFilter)
                {
                    // Any nonzero HRESULT is treated as failure, including success codes such as
                    // S_FALSE (1).
                    if (fileSourceFilter.Load(Filename, null) != 0)
                    {
                        Logger?.Error("Blu-Ray: Unable to load source file or stream: " + Filename);

                        // Source and graph are released here and set to null, so the finally block
                        // neither removes filters nor releases them a second time.
                        Marshal.ReleaseComObject(source);
                        source = null;

                        Marshal.ReleaseComObject(graph);
                        graph = null;

                        return;
                    }

                    // The splitter object also serves as the stream selector used further down to
                    // enumerate every audio stream, not just the connected one.
                    selectStreams = source as IAMStreamSelect;
                }

                // GetFreePinWithMediaType is called once for video, so at most one video entry
                // comes from this method.
                video = FilterHelper.GetFreePinWithMediaType(source, PinDirection.Output, MediaType.Video, Logger);

                if (video != null)
                {
                    decoder = FilterGraphTools.AddFilterFromClsid(graph, DSFilterInitInfoConsts.LAVVideoDecoder, null);

                    FilterHelper.GetPin(decoder, PinDirection.Input, 1, out videodec);

                    // Width, height and frame rate are read from the decoder's output pin once its
                    // input is connected to the splitter. A failed connect only logs, and the
                    // method goes on to audio.
                    if (graph.Connect(video, videodec) != 0)
                    {
                        Logger?.Error("Blu-Ray: Unable to connect LAV Video Decoder to LAV Splitter.");
                    }
                    else
                    {
                        videoout = FilterHelper.GetFreePinWithMediaType(decoder, PinDirection.Output, MediaType.Video, Logger);

                        if (videoout != null)
                        {
                            var frameWidth = 0;
                            var frameHeight = 0;
                            double frameRate = 0;

                            // Only size and frame rate are filled; every other field of the video
                            // entry keeps its default.
                            PinHelper.GetPinVideoInfo(videoout, out frameWidth, out frameHeight, out frameRate);

                            var vinfo = new VFVideoStreamInfo
                            {
                                Width = frameWidth
                            };
                            vinfo.Height = frameHeight;
                            vinfo.FrameRate = frameRate;

                            videoStreamList.Add(vinfo);

                            Marshal.ReleaseComObject(videoout);
                        }
                    }

                    // The pin is released here, while the decoder filter itself is released in the
                    // finally block.
                    Marshal.ReleaseComObject(video);
                }

                // add audio decoder

                audio = FilterHelper.GetFreePinWithMediaType(source, PinDirection.Output, MediaType.Audio, Logger);

                // With no audio pin the method returns, and the finally block still removes the
                // filters and releases the COM objects.
                if (audio == null)
                {
                    return;
                }

                newdecoder = FilterGraphTools.AddFilterFromClsid(graph, DSFilterInitInfoConsts.LAVAudioDecoder, null);

                FilterHelper.GetPin(newdecoder, PinDirection.Input, 1, out audio1dec);

                if (graph.Connect(audio, audio1dec) != 0)
                {
                    Logger?.Error("Blu-Ray: Unable to connect LAV Video Decoder to LAV Splitter.");
                }
                else if (selectStreams != null)
                {
                    // count audio streams

                    int count = 0;

                    // Count covers every stream the splitter offers, not only audio. The loop
                    // keeps entries whose major type is audio and passes each of them to
                    // AddMediaType.
                    selectStreams.Count(out count);

                    for (int i = 0; i < count; i++)
                    {
                        AMMediaType mType;
                        AMStreamSelectInfoFlags pdwFlags;
                        int plcid;
                        int pdwGroup;
                        string ppszName;
                        object ppObject;
                        object ppUnk;

                        selectStreams.Info(i, out mType, out pdwFlags, out plcid, out pdwGroup, out ppszName, out ppObject, out ppUnk);

                        if (mType.majorType == MediaType.Audio)
                        {
                            AddMediaType(mType, null);
                        }

                        // Each media type returned by Info is freed after inspection, whether or
                        // not it was audio, so its format block is not kept.
                        DsUtils.FreeAMMediaType(mType);
                    }
                }

                Marshal.ReleaseComObject(audio);
            }
            catch
            {
                // ignored
            }
            finally
            {
                // Filters are removed from the graph before the objects are released, so the graph
                // drops its own references first.
                if (graph != null) FilterGraphTools.RemoveAllFilters(graph);
                if (source != null) Marshal.ReleaseComObject(source);
                if (decoder != null) Marshal.ReleaseComObject(decoder);
                if (newdecoder != null) Marshal.ReleaseComObject(newdecoder);
                if (graph != null) Marshal.ReleaseComObject(graph);
            }
        }

        /// <summary>
        /// Reads per-stream details through the MediaInfo wrapper. When InfoAvailable is false it
        /// delegates to ReadInfoMain, and the lists stay empty unless that call fills them.
        /// </summary>
        private void ReadFileInfoUsingMediaLib()
        {
            var info = new MediaFile(Filename);

            if (info.InfoAvailable)
            {
                foreach (var stream in info.Video)
                {
                    try
                    {
                        // DurationRef is in 100-ns units: 2500 ms × 10000 = 25,000,000.
                        var video = new VFVideoStreamInfo
                        {
                            Bitrate = stream.Bitrate,
                            Codec = stream.Codec,
                            Duration = stream.DurationString,
                            DurationMSec = stream.DurationMillis,
                            DurationRef = stream.DurationMillis * 10000,
                            FourCC = stream.CodecID,
                            FrameRate = stream.FrameRate
                        };

                        video.Width = stream.Width;
                        video.Height = stream.Height;
                        // The frame count is estimated from duration and rate and truncated: 2500
                        // ms at 25 fps gives 2.5 × 25 = 62.5, stored as 62.
                        video.FramesCount = (int)(stream.DurationMillis / 1000.0 * stream.FrameRate);
                        video.AspectW = (int) stream.AspectW;
                        video.SetAspectH(stream.AspectH);

                        if (stream.Properties.ContainsKey("Rotation"))
                        {
                            // The degree sign is stripped and the text trimmed, so "90°" parses as
                            // 90. If parsing fails, no rotation is set.
                            if (int.TryParse(stream.Properties["Rotation"].Replace("°", string.Empty).Trim(), out int rotation))
                            {
                                video.SetRotation(rotation);
                            }
                        }

                        videoStreamList.Add(video);
                    }
                    catch (Exception e)
                    {
                        // Each stream has its own try, so one stream that throws is logged and
                        // skipped while the others are still added.
                        Logger?.Error("MediaInfoNet: Unable to add video stream: " + e.Message);
                    }
                }

                foreach (var stream in info.Audio)
                {
                    try
                    {
                        var audio = new VFAudioStreamInfo();

                        audio.Bitrate = stream.Bitrate;
                        audio.Channels = (byte) stream.Channels;
                        // This path never learns bits per sample, so BPS is set to 0.
                        audio.BPS = 0;
                        audio.SetCodec(stream.FormatID);
                        audio.Duration = stream.DurationString;
                        audio.DurationMSec = stream.DurationMillis;
                        // The same conversion from milliseconds to 100-ns units as for video.
                        audio.SetDurationRef(stream.DurationMillis * 10000);
                        audio.SampleRate = stream.SamplingRate;

                        audioStreamList.Add(audio);
                    }
                    catch (Exception e)
                    {
                        Logger?.Error("MediaInfoNet: Unable to add audio stream: " + e.Message);
                    }
                }

                // FileFormat is set only on this path, when the wrapper reports info.
                FileFormat = info.General.Format;
            }
            else
            {
                ReadInfoMain();
            }
        }

        /// <summary>
        /// Read information about audio/video file/stream.
        /// </summary>
        /// <param name="allowLibMediaInfoUsage">If you want to read images info, set library usage to false.</param>
        public void ReadFileInfo(bool allowLibMediaInfoUsage)
        {
            // Convenience overload for unencrypted files: the encryption key is null, and the key
            // type is not used on this path.
            ReadFileInfo(false, null, VFEncryptionKeyType.Password, allowLibMediaInfoUsage);
        }

        /// <summary>
        /// Read information about audio/video file/stream.
        /// </summary>
        public void ReadFileInfo(bool encryptedFile, object encryptionKey, VFEncryptionKeyType encryptionKeyType, bool allowLibMediaInfoUsage)
        {
            try
            {
                // The lists are cleared before any early return, so results from an earlier call
                // never remain.
                audioStreamList.Clear();
                textStreamList.Clear();
                videoStreamList.Clear();

                Audio_Streams_AllInOne = false;

                if (string.IsNullOrEmpty(Filename))
                {
                    return;
                }

                // The check lowercases the name and matches the scheme anywhere in it. Network
                // sources return with all stream lists empty.
                if (Filename.ToLower(CultureInfo.InvariantCulture).Contains("http://") ||
                    Filename.ToLower(CultureInfo.InvariantCulture).Contains("https://") ||
                    Filename.ToLower(CultureInfo.InvariantCulture).Contains("rtmp://") ||
                    Filename.ToLower(CultureInfo.InvariantCulture).Contains("rtsp://"))
                {
                    return;
                }

                // The extension is lowercased and its dot removed, so "CLIP.JPG" yields "jpg".
                var extension = System.IO.Path.GetExtension(Filename)?.ToLower(CultureInfo.InvariantCulture).Replace(".", "");

                switch (extension)
                {
                    case "jpg":
                    case "jpeg":
                    case "png":
                    case "gif":
                    case "bmp":
                    case "tga":
                        var file_info = new System.IO.FileInfo(Filename);

                        // An empty image file breaks out of this switch instead of returning. The
                        // second switch then handles it through the default media path.
                        if (file_info.Length <= 0)
                        {
                            break;
                        }

                        // Only the bitmap's width and height are kept; it is disposed right after.
                        Bitmap screenshot = new Bitmap(Filename);
                        if (screenshot.Width > 0)
                        {
                            var vinfo = new VFVideoStreamInfo
                            {
                                Width = screenshot.Width
                            };

                            vinfo.Height = screenshot.Height;

                            videoStreamList.Add(vinfo);
                        }

                        screenshot.Dispose();

                        // Returning here skips the second switch, so images never reach the
                        // DirectShow or MediaInfo readers.
                        return;
                }

                switch (extension)
                {
                    case "bdmv":
                        ReadBluRayInfo();
                        break;
                    default:
                        // The encryption flag takes priority over allowLibMediaInfoUsage.
                        if (encryptedFile)
                        {
                            ReadInfoMainEncrypted(encryptionKey, encryptionKeyType);
                        }
                        else
                        {
                            // Callers pass false to skip the MediaInfo wrapper and read through
                            // ReadInfoMain instead.
                            if (allowLibMediaInfoUsage &&
                                (Filename.IndexOf("http://", StringComparison.Ordinal) == -1) &&
                                (Filename.IndexOf("rtsp://", StringComparison.Ordinal) == -1))
                            {
                                ReadFileInfoUsingMediaLib();
                            }
                            else
                            {
                                ReadInfoMain();
                            }
                        }
                        break;
                }
            }
            catch (Exception e)
            {
                // Any exception is logged, and the lists keep whatever entries were added before
                // it.
                Logger?.Error("Unable to read file info: " + e.Message);
            }
        }

        /// <summary>
        /// Forwards the key to CryptoHelper only when the decryptor exposes IVFCryptoConfig.
        /// Otherwise it logs, and the graph continues without a key.
        /// </summary>
        private void ApplyCryptoConfig(IVFCryptoConfig cryptoConfig, object key, VFEncryptionKeyType keyType)
        {
            if (cryptoConfig == null)
            {
                Logger?.Error("Unable to find encryptor filter interface.");

                return;
            }

            CryptoHelper.ApplyCryptoConfig(cryptoConfig, Logger, keyType, key);
        }
    
        /// <summary>
        /// Name lists are initialized empty and can be replaced by callers.
        /// </summary>
        public System.Collections.Generic.List<string> AudioOutputDeviceNames { get; set; } = new System.Collections.Generic.List<string>();

        public System.Collections.Generic.List<string> AudioCaptureDeviceNames { get; set; } = new System.Collections.Generic.List<string>();

        public System.Collections.Generic.List<string> VideoCaptureDeviceNames { get; set; } = new System.Collections.Generic.List<string>();

        public System.Collections.Generic.List<string> TVTunerNames { get; set; } = new System.Collections.Generic.List<string>();

        public System.Collections.Generic.List<string> VideoCodecNames { get; set; } = new System.Collections.Generic.List<string>();

        public System.Collections.Generic.List<string> DirectShowFilterNames { get; set; } = new System.Collections.Generic.List<string>();

        public System.Collections.Generic.List<string> AudioCodecNames { get; set; } = new System.Collections.Generic.List<string>();

        /// <summary>
        /// For encrypted files only the number of audio and video outputs of the decryptor is
        /// known, so one empty stream entry is added per output. Nothing is added when the
        /// decryptor cannot be created or connected.
        /// </summary>
        public void ReadInfoMainEncrypted(object encryptionKey, VisioForge.Types.VFEncryptionKeyType encryptionKeyType)
        {
            try
            {
                // The capture graph builder is attached to this graph so RenderStream can link the
                // source to the decryptor inside it.
                IFilterGraph2 graph = (IFilterGraph2)new FilterGraph();
                var graphBuilder = (ICaptureGraphBuilder2)new CaptureGraphBuilder2();
                graphBuilder.SetFiltergraph(graph);

                // AddSourceFilter creates a source filter for the file and adds it to the graph
                // under the name "SRC".
                graph.AddSourceFilter(Filename, "SRC", out IBaseFilter sourceFilter);

                // The v8 decryptor is used when installed, else v9.
                var decryptor = FilterGraphTools.IsThisComObjectInstalled(DSFilterInitInfoConsts.VFVideoDecryptor8.CLSID)
                    ? DSFilterInitInfoConsts.VFVideoDecryptor8
                    : DSFilterInitInfoConsts.VFVideoDecryptor9;
                // If no decryptor can be created, the method logs and returns with no entries
                // added.
                IBaseFilter dec = FilterGraphTools.AddFilterFromClsid(graph, decryptor, null);
                if (dec == null)
                {
                    Logger?.Error("Unable to create decryptor filter.");
                    return;
                }

                // The key is applied before connecting.
                ApplyCryptoConfig(dec as IVFCryptoConfig, encryptionKey, encryptionKeyType);

                // Only a negative HRESULT counts as failure here, so success codes such as S_FALSE
                // are accepted.
                if (graphBuilder.RenderStream(null, null, sourceFilter, null, dec) < 0)
                {
                    Logger?.Error("Unable to connect source filter to decryptor filter.");
                    return;
                }

                // Every decryptor pin is checked. An audio-typed pin adds an empty audio entry, a
                // video-typed pin adds an empty video entry, and pins of any other type are
                // ignored.
                var pinList = new VFPinList(dec);
                int c = pinList.Count();
                for (int i = 0; i < c; i++)
                {
                    if (VisioForge.MediaFramework.PinHelper.PinHaveThisType(pinList[i], MediaType.Audio))
                    {
                        audioStreamList.Add(new VFAudioStreamInfo());
                    }
                    else if (VisioForge.MediaFramework.PinHelper.PinHaveThisType(pinList[i], MediaType.Video))
                    {
                        videoStreamList.Add(new VFVideoStreamInfo());
                    }
                }

                // The pin list is cleared before the filters are removed and the decryptor,
                // source, builder and graph are released.
                pinList.Clear();

                VisioForge.Shared.MFP.MFP.DSRemoveAllFilters(graph);
                Marshal.ReleaseComObject(dec);
                Marshal.ReleaseComObject(sourceFilter);
                Marshal.ReleaseComObject(graphBuilder);
                Marshal.ReleaseComObject(graph);
            }
            catch (Exception e)
            {
                // The exception is logged, and any entries added before it remain in the lists.
                Logger?.Error("Unable to read encrypted file info: " + e.Message);
            }
        }
}
}
