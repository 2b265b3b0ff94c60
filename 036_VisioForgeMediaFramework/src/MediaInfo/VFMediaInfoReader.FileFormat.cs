/*
 * Derives a display label for a media file's container format from its file extension, and checks
 * whether a DirectShow filter created from a fixed CLSID, named "EVR" here, can be added to a
 * fresh filter graph. FillFileFormat reads Filename and writes FileFormat. Both are thin wrappers
 * over public auto-properties, so the label can also be set through FileFormatStorage. The EVR
 * check is static and uses no instance state. The class also holds per-kind lists of DirectShow
 * pins and a flag for treating audio streams as one.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using VisioForge.MediaFramework.MediaInfo.MediaInfoNET;
using DirectShowLib;
using VisioForge.Shared.Helpers;
using VisioForge.Shared.MFP;
using Serilog;
using VisioForge.Shared.SerilogAdds;
using VisioForge.Types;
using VisioForge.MediaFramework.Interfaces;
using VisioForge.MediaFramework.Classes;

namespace VisioForge.MediaFramework.MediaInfo
{
    public partial class VFMediaInfoReader : SimpleLogger
    {
        public void FillFileFormat()
        {
            // With no filename set, FileFormat keeps whatever value it already had.
            if (this.Filename != null)
            {
                try // extension check
                {
                    // Case is normalised with the invariant culture and the dot removed, so
                    // "clip.Mkv" becomes "MKV" and maps to "Matroska". A name without an extension
                    // gives an empty string, which matches no case.
                    string text_lower = Path.GetExtension(this.Filename).ToUpper(CultureInfo.InvariantCulture).Replace(".", string.Empty);
                    // There is no default branch, so an extension not listed here leaves
                    // FileFormat unchanged rather than clearing it.
                    switch (text_lower)
                    {
                        case "MP4":
                            FileFormat = "MPEG 4";
                            break;
                        case "WAV":
                            FileFormat = "WAV";
                            break;
                        case "AVI":
                            FileFormat = "AVI";
                            break;
                        case "AAC":
                            FileFormat = "AAC";
                            break;
                        case "VOB":
                            FileFormat = "VOB";
                            break;
                        case "RM":
                            FileFormat = "RealMedia";
                            break;
                        case "OGG":
                            FileFormat = "OGG Vorbis";
                            break;
                        case "OGM":
                            FileFormat = "OGG Media";
                            break;
                        case "M4A":
                            FileFormat = "MPEG-4 Audio";
                            break;
                        case "M4V":
                            FileFormat = "MPEG-4 Video";
                            break;
                        case "MPG":
                        // "MPG" and "MPEG" fall through to the same label.
                        case "MPEG":
                            FileFormat = "MPEG 1/2";
                            break;
                        case "MPS":
                            FileFormat = "MPS";
                            break;
                        case "3GP":
                            FileFormat = "QuickTime 3GP";
                            break;
                        case "3G2":
                            FileFormat = "QuickTime 3GP2";
                            break;
                        case "WMA":
                            FileFormat = "Windows Media Audio";
                            break;
                        case "MKV":
                            FileFormat = "Matroska";
                            break;
                        case "WMV":
                            FileFormat = "Windows Media Video";
                            break;
                        case "MOV":
                            FileFormat = "QuickTime MOV";
                            break;
                        case "MP3":
                            FileFormat = "MP3";
                            break;
                        case "MP2":
                            FileFormat = "MPEG-1 layer 2";
                            break;
                        case "ASF":
                            FileFormat = "Windows Media Video (ASF)";
                            break;
                    }
                }
                catch
                {
                    // If extracting the extension throws, FileFormat is set to empty instead of
                    // letting the exception escape.
                    this.FileFormat = string.Empty;
                }
            }
        }

        /// <summary>
        /// Returns true only when a filter built from this CLSID can be created and added to a new
        /// graph. Any exception during graph or filter creation yields false.
        /// </summary>
        public static bool Filter_Supported_EVR()
        {
            bool result = false;

            Guid clsidEvr = new Guid("FA10746C-9B63-4b6c-BC49-FC300EA5F256");

            try
            {
                var filterGraph = (IFilterGraph2) new FilterGraph();

                // The filter is added under the name "EVR". A null result means it could not be
                // created, and the method then returns false.
                IBaseFilter filterEvr = FilterGraphTools.AddFilterFromClsid(filterGraph, new DSFilterInitInfo(clsidEvr, "EVR"), null);

                if (filterEvr != null)
                {
                    result = true;

                    // The probe filter and graph are released straight away, because they are only
                    // needed to test creatability.
                    Marshal.ReleaseComObject(filterEvr);
                }

                Marshal.ReleaseComObject(filterGraph);
            }
            catch
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Public accessor over AudioStreamsAllInOneStorage. It adds no logic of its own.
        /// </summary>
        public bool Audio_Streams_AllInOne { get => AudioStreamsAllInOneStorage; set => AudioStreamsAllInOneStorage = value; }

        // Pins of the streams found per kind; the stream selector's list replaces them when longer.
        private readonly System.Collections.Generic.List<IPin> Video_Pins = new System.Collections.Generic.List<IPin>();

        private readonly System.Collections.Generic.List<IPin> Audio_Pins = new System.Collections.Generic.List<IPin>();

        private readonly System.Collections.Generic.List<IPin> Texts_Pins = new System.Collections.Generic.List<IPin>();

        /// <summary>
        /// Marked non-localizable so the label text is not treated as a translatable resource.
        /// </summary>
        [Localizable(false)]
        public string FileFormat { get => FileFormatStorage; private set => FileFormatStorage = value; }

        /// <summary>
        /// Read by FillFileFormat. It may be null, in which case format detection is skipped.
        /// </summary>
        public string Filename { get => FilenameStorage; set => FilenameStorage = value; }
    
        public string FilenameStorage { get; set; }

        public string FileFormatStorage { get; set; }

        public bool AudioStreamsAllInOneStorage { get; set; }
}
}
