/*
 * Turns a four-character codec code, passed as a string, into a readable English description of
 * the codec or pixel format it stands for. The single static method lowercases the code with the
 * invariant culture and looks it up in a switch over lowercase keys, returning the text of the
 * matching case. A null or empty code and a code with no matching key both produce the same
 * "Unknown Codec" text. The method reads and changes no fields, so its result depends only on its
 * argument and calls can come in any order. Because it is static and protected in a partial class,
 * other parts of the class and derived classes can call it without an instance.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace VisioForge.Controls.MediaInfo
{
    public partial class MediaInfoNV
    {
        #region Codecs Lists

        /// <summary>
        /// Asks the runtime never to inline this lookup into its callers, so it keeps its own stack
        /// frame. The Localizable(false) attribute below declares the member non-localizable to
        /// tools that read that attribute, which fits the fixed English strings it returns. Given a
        /// code such as "YUY2", the method returns its description; given null, empty or unlisted
        /// input, it returns the fallback text.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Localizable(false)]
        protected static string EvalFourCC(string srcFourCC)
        {
            // This check has to come before ToLowerInvariant, because calling an instance method
            // on a null string throws a NullReferenceException. A string made only of spaces is
            // neither null nor empty, so it passes this test, matches no key and reaches the final
            // return.
            if (string.IsNullOrEmpty(srcFourCC))
            {
                // This is the same literal as the final fallback, so a caller cannot tell a
                // missing code from one that is present but unrecognised.
                return "Unknown Codec";
            }

            // Lowercasing with the invariant culture makes the match case-insensitive without
            // depending on the current culture. For example, "MJPG" and "mjpg" both become "mjpg"
            // and return "Motion JPEG". Nothing is trimmed or padded, so the length of the input
            // must equal the length of a key. Every key below is written in lowercase, and any new
            // key must be too: a label with an uppercase letter could never match a lowered input.
            switch (srcFourCC.ToLowerInvariant())
            {
                // C# rejects duplicate case labels at compile time, so each key appears exactly
                // once. The order of the cases has no effect on which one matches. The list is
                // mostly alphabetical but not strictly so; for example, "elk0" comes before "ekq0"
                // and "ilvr" comes after "imc4". A new key can therefore go anywhere, but a key
                // already present elsewhere will not compile.
                case "3iv1": return "MPEG4-based codec 3ivx V1";
                case "3iv2": return "MPEG4-based codec 3ivx V2";
                // An empty case label falls through to the next label's return, so "3iv0" and
                // "3ivx" share one result. Separating them needs a return on the first label.
                case "3iv0":
                case "3ivx": return "MPEG4-based codec 3ivx";
                case "3ivd": return "FFmpeg DivX ;-) (MS MPEG-4 v3)";
                // "aasc" and "aas4" each have their own return with identical text, so editing one
                // of them leaves the other unchanged.
                case "aasc": return "Autodesk Animator RLE";
                case "aas4": return "Autodesk Animator RLE";
                case "abyr": return "Kensington codec";
                case "adv1": return "Loronix WaveCodec (used in various CCTV products)";
                case "advj": return "Avid M-JPEG Avid Technology Also known as AVRn";
                case "aem1": return "Array VideoONE MPEG1-I Capture";
                case "afl1": return "Autodesk Animator FLI (256 color)";
                case "aflc": return "Autodesk Animator FLC (256 color)";
                case "ampg": return "Array VideoONE MPEG";
                case "anim": return "Intel RDX";
                case "ap41": return "AngelPotion Definitive (hack MS MP43)";
                case "asv1": return "ASUS Video";
                case "asv2": return "ASUS Video 2";
                case "asvx": return "ASUS Video 2.0";
                case "aur2": return "Aura 2 - YUV 422";
                case "aura": return "Aura 1 - YUV 411";
                case "avrn": return "Avid M-JPEG";
                case "azpr": return "Quicktime Apple Video";
                case "bink": return "Bink Video (RAD Game Tools)";
                case "bitm": return "Microsoft H.261";
                case "blz0": return "FFmpeg MPEG-4";
                case "bt20": return "Conexant ProSummer MediaStream";
                case "btcv": return "Conexant Composite Video";
                case "btvc": return "Conexant Composite Video";
                case "bw10": return "Data Translation Broadway MPEG Capture/Compression";
                case "cc12": return "Intel YUV12";
                case "cdvc": return "Canopus DV Codec";
                case "cfcc": return "Conkrete DPS Perception Motion JPEG";
                case "cgdi": return "Camcorder Video (MS Office 97)";
                case "cham": return "WinNow Caviara Champagne";
                case "cjpg": return "Creative Video Blaster Webcam Go JPEG";
                case "cljr": return "Cirrus Logic YUV 4:1:1";
                case "clpl": return "Format similar to YV12 but including a level of indirection";
                case "cmyk": return "Uncompressed CMYK";
                // "col0", "col1" and "3ivd" return equal text through three separate literals.
                // Keeping them in step means editing all three.
                case "col0": return "FFmpeg DivX ;-) (MS MPEG-4 v3)";
                case "col1": return "FFmpeg DivX ;-) (MS MPEG-4 v3)";
                case "cpla": return "Weitek YUV 4:2:0 Planar";
                // "cram" falls through to the "msvc" return and gets the same string. "wham",
                // further down, has its own, different literal.
                case "cram":
                case "msvc": return "Microsoft Video 1";
                case "cvid": return "Cinepak by Radius YUV 4:2:2";
                case "cwlt": return "Microsoft Color WLT DIB";
                case "cyuv": return "Creative Labs YUV 4:2:2";
                case "cyuy": return "ATI Technologies YUV";
                case "d261": return "Intel H.261";
                case "d263": return "Intel H.263";
                case "dcam": return "Pinnacle DV25 Codec";
                // This key has only three characters, so it matches only an input that lowercases
                // to exactly "dib". A space-padded four-character "DIB " reaches the fallback
                // instead. The same rule holds for "dvc", "ian", "raw" and "rgb".
                case "dib": return "Full Frames (Uncompressed)";
                case "div1": return "FFmpeg-4 V1 (hacked MS MPEG-4 V1)";
                case "div2": return "MS MPEG-4 V2";
                case "div3": return "DivX Low Motion";
                case "div4": return "DivX Fast Motion";
                case "div5": return "DivX 5";
                case "div6": return "DivX 6";
                case "divx": return "DivX";
                case "dmb1": return "Matrox Rainbow Runner hardware compression (Motion JPEG)";
                case "dmb2": return "Motion JPEG codec used by Paradigm";
                case "dp02": return "DynaPel MPEG-4";
                case "dps0": return "DPS Reality Motion JPEG";
                case "dpsc": return "DPS PAR Motion JPEG";
                case "drwx": return "Pinnacle DV25 Codec";
                case "dsvd": return "Microsoft DirectShow DV";
                case "duck": return "True Motion";
                case "dv25": return "Matrox DVCPRO codec";
                case "dv50": return "Matrox DVCPRO50 codec";
                // "dvc" and "dvcs" are distinct keys. A four-character "DVCS" matches only the
                // second one, because matching is exact and never by prefix.
                case "dvc": return "MainConcept DV Codec";
                case "dvcp": return "Sony Digital Video (DV)";
                case "dvcs": return "MainConcept DV Codec";
                case "dve2": return "InSoft DVE-2 Videoconferencing Codec";
                case "dvhd": return "HD DV";
                case "dvma": return "Darim Vision DVMPEG (dummy for MPEG compressor)";
                case "dvsd": return "Sony Digital Video";
                case "dvsl": return "DV compressed in SD (SDL)";
                case "dvx1": return "Lucent DVX1000SP Video Decoder";
                case "dvx2": return "Lucent DVX2000S Video Decoder";
                case "dvx3": return "Lucent DVX3000S Video Decoder";
                case "dx50": return "DivX 5.0 codec";
                case "dxtn": return "DirectX Texture";
                // Each "dxt" key has its own return. "dxt2" and "dxt4" happen to share the same
                // text, while the others differ.
                case "dxt1": return "DirectX Compressed Texture (1bit alpha channel)";
                case "dxt2": return "DirectX Compressed Texture";
                case "dxt3": return "DirectX Compressed Texture (4bit alpha channel)";
                case "dxt4": return "DirectX Compressed Texture";
                case "dxt5": return "DirectX Compressed Texture (3bit alpha channel with interpolation)";
                case "dxtc": return "DirectX Texture Compression";
                case "elk0": return "Elsa graphics card codec";
                case "ekq0": return "Elsa graphics card quick codec";
                case "em2v": return "Etymonix MPEG-2 I-frame";
                case "escp": return "Eidos Technologies Escape codec";
                case "etv1": return "eTreppid Video Codec";
                case "etv2": return "eTreppid Video Codec";
                case "etvc": return "eTreppid Video Codec";
                case "flic": return "Autodesk FLI/FLC Animation";
                case "fljp": return "Field Encoded M-JPEG";
                case "frwa": return "Darim Vision Forward Motion JPEG with Alpha-channel";
                case "frwd": return "Darim Vision Forward Motion JPEG";
                case "frwt": return "Darim Vision Forward Motion JPEG";
                case "frwu": return "Darim Vision Forward Uncompressed";
                case "fvf1": return "Iterated Systems Fractal Video Frame";
                case "fvfw": return "ff MPEG-4 based on XviD codec";
                case "gepj": return "White Pine (ex Paradigm Matrix) Motion JPEG Codec";
                case "glzw": return "Motion LZW by gabest";
                case "gpeg": return "Motion JPEG by gabest";
                case "gpjm": return "Microsoft Grayscale WLT DIB";
                case "grey": return "Apparently a duplicate of Y800";
                case "gwlt": return "Microsoft Grayscale WLT DIB";
                // "h260" through "h269" each have their own case. The first nine differ only in
                // the number they repeat, and "h269" returns a longer description.
                case "h260": return "Intel ITU H.260";
                case "h261": return "Intel ITU H.261";
                case "h262": return "Intel ITU H.262";
                case "h263": return "Intel ITU H.263";
                case "h264": return "Intel ITU H.264";
                case "h265": return "Intel ITU H.265";
                case "h266": return "Intel ITU H.266";
                case "h267": return "Intel ITU H.267";
                case "h268": return "Intel ITU H.268";
                case "h269": return "Intel ITU H.263 for POTS-based videoconferencing";
                case "hfyu": return "Huffman YUV/RGB Lossless";
                case "hmcr": return "Rendition Motion Compensation Format";
                case "hmrr": return "Rendition Motion Compensation Format";
                case "i263": return "Intel H.263";
                case "i420": return "Intel Indeo 4 H.263";
                // "ian" is one of the three-character keys and needs an input of exactly that
                // length.
                case "ian": return "Indeo 4 (RDX) Codec";
                case "iclb": return "InSoft CellB Videoconferencing Codec";
                case "if09": return "Microsoft H.261";
                case "igor": return "Power DVD";
                case "ijpg": return "Intergraph JPEG";
                case "ilvc": return "Intel Layered Video";
                case "imc1": return "As YV12, except the U and V planes each have the same stride as the Y plane";
                case "imc2": return "Similar to IMC1, except that the U and V lines are interleaved at half stride boundaries";
                case "imc3": return "As IMC1, except that U and V are swapped";
                case "imc4": return "As IMC2, except that U and V are swapped";
                case "ilvr": return "ITU H.263+ Codec";
                case "ipdv": return "Giga AVI DV Codec";
                case "ir21": return "Intel Indeo 2.1";
                case "iraw": return "Intel Uncompressed UYUV";
                case "iuyv": return "Interlaced version of UYVY (line order 0,2,4) 1,3,5 etc)";
                // The "iv30" to "iv50" range is spelled out as twenty-one separate cases. A code
                // such as "IV51" has no label, so it returns "Unknown Codec" rather than a nearby
                // entry.
                case "iv30": return "Intel Indeo 3";
                case "iv31": return "Intel Indeo 3.1";
                case "iv32": return "Intel Indeo 3.2";
                case "iv33": return "Intel Indeo 3.3";
                case "iv34": return "Intel Indeo 3.4";
                case "iv35": return "Intel Indeo 3.5";
                case "iv36": return "Intel Indeo 3.6";
                case "iv37": return "Intel Indeo 3.7";
                case "iv38": return "Intel Indeo 3.8";
                case "iv39": return "Intel Indeo 3.9";
                case "iv40": return "Intel Indeo 4.0 Interactive";
                case "iv41": return "Intel Indeo 4.1 Interactive";
                case "iv42": return "Intel Indeo 4.2 Interactive";
                case "iv43": return "Intel Indeo 4.3 Interactive";
                case "iv44": return "Intel Indeo 4.4 Interactive";
                case "iv45": return "Intel Indeo 4.5 Interactive";
                case "iv46": return "Intel Indeo 4.6 Interactive";
                case "iv47": return "Intel Indeo 4.7 Interactive";
                case "iv48": return "Intel Indeo 4.8 Interactive";
                case "iv49": return "Intel Indeo 4.9 Interactive";
                case "iv50": return "Intel Indeo 5.0 Interactive";
                case "jbyr": return "Kensington Video Codec";
                case "jfif": return "Motion JPEG (FFmpeg)";
                case "jpeg": return "MS Jpeg Still";
                case "jpgl": return "DIVIO JPEG Light for WebCams (Pegasus Lossless JPEG)";
                case "kmvc": return "Karl Morton Video Codec";
                case "l261": return "Lead Technologies H.261";
                case "l263": return "Lead Technologies H.263";
                case "lcmw": return "Lead Technologies Motion CMW Codec";
                case "lead": return "Lead Video Codec";
                case "lgry": return "Lead Technologies Grayscale Image";
                case "ljpg": return "LEAD Motion JPEG Codec";
                case "lsvm": return "Vianet Lighting Strike Vmail (Streaming)";
                case "lzo1": return "LZO compressed (lossless codec)";
                case "m261": return "MS H.261";
                case "m263": return "MS H.263";
                case "m4s2": return "MS ISO MPEG4 V2";
                case "mc12": return "ATI Motion Compensation";
                case "mc24": return "MainConcept Motion JPEG Codec";
                case "mcam": return "ATI Motion Compensation";
                case "mdvd": return "Alex MicroDVD Video (hacked MS MPEG-4)";
                case "mj2c": return "Morgan Multimedia JPEG2000 Compression";
                case "mjpa": return "Pinnacle Motion JPEG with Alpha-channel";
                case "mjpb": return "Motion JPEG codec";
                case "mjpg": return "Motion JPEG";
                case "mmes": return "Matrox MPEG-2 ES";
                case "mp2a": return "MPEG2 Audio";
                case "mp2t": return "MPEG2 Transport";
                case "mp2v": return "MPEG2 Video";
                case "mp42": return "MS MPEG-4";
                case "mp43": return "MS MPEG-4";
                case "mp4a": return "MPEG4 Audio";
                case "mp4t": return "MPEG4 Transport";
                case "mp4v": return "MPEG4 Video";
                case "mp4s": return "MS MPEG-4";
                case "mpeg": return "MPEG";
                case "mpg4": return "MS MPEG-4";
                case "mpgi": return "Sigma Designs Editable MPEG";
                case "mpng": return "Motion PNG codec";
                case "mrca": return "FAST Multimedia MR Codec";
                case "mrle": return "Microsoft Run Length Encoding";
                case "mss1": return "Windows Screen Video";
                case "mss2": return "Windows Media 9";
                case "mszh": return "Lossless codec (ZIP compression)";
                case "mtga": return "Motion TGA images (24, 32 bpp)";
                // These nine "mtx" keys each repeat the same literal rather than sharing one
                // through fall-through labels.
                case "mtx1": return "Matrox MJPEG Codec";
                case "mtx2": return "Matrox MJPEG Codec";
                case "mtx3": return "Matrox MJPEG Codec";
                case "mtx4": return "Matrox MJPEG Codec";
                case "mtx5": return "Matrox MJPEG Codec";
                case "mtx6": return "Matrox MJPEG Codec";
                case "mtx7": return "Matrox MJPEG Codec";
                case "mtx8": return "Matrox MJPEG Codec";
                case "mtx9": return "Matrox MJPEG Codec";
                case "mwv1": return "Aware Motion Wavelets";
                case "navi": return "nAVI video codec (hacked MS MPEG-4)";
                case "ntn1": return "Nogatech Video Compression 1";
                case "nhvu": return "NVidia Texture Format (GEForce 3)";
                case "nt00": return "NewTek LigtWave HDTV YUV with Alpha-channel";
                case "nuv1": return "NuppelVideo";
                case "nv12": return "8-bit Y plane followed by an interleaved U/V plane with 2x2 subsampling";
                case "nv21": return "As NV12 with U and V reversed in the interleaved plane";
                case "nvds": return "Nvidia Texture Format";
                case "nvhs": return "NVidia Texture Format (GEForce 3)";
                // "nvvu" falls through to the "nvs0" return. The following group of eleven labels
                // shares a separate return whose text differs in capitalisation, so comparing
                // results for equality treats the two groups as distinct.
                case "nvvu":
                case "nvs0": return "nVidia Texture Compression Format";
                // "nvs1" to "nvs5" and "nvt0" to "nvt5" are stacked labels with one return at the
                // end of the group. Adding a key to this group means inserting a label above that
                // return.
                case "nvs1":
                case "nvs2":
                case "nvs3":
                case "nvs4":
                case "nvs5":
                case "nvt0":
                case "nvt1":
                case "nvt2":
                case "nvt3":
                case "nvt4":
                case "nvt5": return "Nvidia Texture Compression Format";
                case "pdvc": return "Panasonic DV codec";
                case "pgvv": return "Radius Video Vision Telecast (adaptive JPEG)";
                case "phmo": return "IBM Photomotion";
                case "pim1": return "Pegasus Imaging MPEG-1 codec";
                case "pim2": return "Pegasus Imaging Codec";
                case "pimj": return "Pegasus Imaging PICvideo Lossless JPEG";
                case "pixl": return "MiroVideo XL (Motion JPEG)";
                case "pvez": return "Horizons Technology PowerEZ codec";
                case "pvmm": return "PacketVideo Corporation MPEG-4";
                case "pvw2": return "Pegasus Wavelet Compression";
                // "qpeg" and "qpeq" share one return through fall-through.
                case "qpeg":
                case "qpeq": return "Q-Team QPEG 1.1";
                // "raw", "rgb" and "dib" return identical text from three separate literals. Each
                // key is three characters and matches only an input of that exact length.
                case "raw": return "Full Frames (Uncompressed)";
                case "rgb": return "Full Frames (Uncompressed)";
                case "rgbt": return "Conexant 32Bit";
                // This key ends in a space, making it four characters. "RLE " matches it, but
                // "RLE" without the space does not, since input is never padded. "rle4" and "rle8"
                // are separate keys.
                case "rle ": return "Run Length Encoded";
                case "rle4": return "Run Length Encoded 4bpp";
                case "rle8": return "Run Length Encoded 8bpp";
                case "rmp4": return "Sigma MPEG-4 AS";
                case "rt21": return "Intel RealTime 2.1";
                case "rv20": return "Real Video G2";
                case "rv30": return "Real Video 8";
                // This key also ends in a space, so only the four-character padded form of the
                // code matches it.
                case "rvx ": return "Intel RDX";
                case "s422": return "VideoCap C210 YUV";
                case "san3": return "Direct DivX 3.11a Copy";
                case "sdcc": return "Sun Digital Camera";
                case "sfmc": return "CrystalNet Surface Fitting";
                // "smsc" falls through to "smsd", and both return the same text.
                case "smsc":
                case "smsd": return "Radius Proprietary";
                case "smsv": return "WorldConnect Wavelet";
                // "sp53" through "sp58" are six separate cases with identical text. Any other
                // number after "sp" reaches the fallback.
                case "sp53": return "SunPlus Aiptek MegaCam Codec";
                case "sp54": return "SunPlus Aiptek MegaCam Codec";
                case "sp55": return "SunPlus Aiptek MegaCam Codec";
                case "sp56": return "SunPlus Aiptek MegaCam Codec";
                case "sp57": return "SunPlus Aiptek MegaCam Codec";
                case "sp58": return "SunPlus Aiptek MegaCam Codec";
                case "spig": return "Radius Spigot";
                case "splc": return "Splash Studios ACM Audio Codec";
                case "sqz2": return "Microsoft VXTreme Video Codec V2";
                case "sv10": return "Sorenson Media Video R1";
                case "stva": return "ST CMOS Imager Data (Bayer)";
                case "stvb": return "ST CMOS Imager Data (Nudged Bayer)";
                case "stvc": return "ST CMOS Imager Data (Bunched)";
                case "stvx": return "ST CMOS Imager Data (Extended)";
                case "stvy": return "ST CMOS Imager Data (Extended with Correction Data)";
                case "svq1": return "Sorenson Video (Apple Quicktime 3)";
                case "svq3": return "Sorenson Video 3 (Apple Quicktime 5)";
                case "swc1": return "MainConcept Motion JPEG Codec";
                case "tim2": return "Pinnacle DVI";
                case "tlms": return "TeraLogic Motion Infraframe Codec A";
                case "tlst": return "TeraLogic Motion Infraframe Codec B";
                case "tm20": return "Duck TrueMotion 2.0";
                case "tm2a": return "Duck TrueMotion Archiver 2.0";
                case "tm2x": return "TrueMotion 2X";
                case "tmic": return "TeraLogic Motion Intraframe Codec 2";
                case "tmot": return "TrueMotion Video Compression";
                case "tr20": return "Duck TrueMotion RT 2.0";
                case "tscc": return "TechSmith Screen Capture Codec";
                case "tv10": return "Tecomac Low-Bit Rate Codec";
                case "tvjp": return "TrueVision Field Encoded Motion JPEG (Targa emulation)";
                case "tvmj": return "TrueVision Field Encoded Motion JPEG (Targa emulation)";
                // "ty0n", "ty2c" and "ty2n" are stacked labels sharing one return.
                case "ty0n":
                case "ty2c":
                case "ty2n": return "Trident Decompression Driver";
                case "ucod": return "ClearVideo (fractal compression-based codec)";
                case "ulti": return "IBM Corp. Ultimotion";
                case "v261": return "Lucent VX2000S";
                case "v655": return "Vitec YUV 4:2:2";
                // The nine "vcr" keys each return a string that differs only in its number. A code
                // such as "VCR0" has no case and returns the fallback.
                case "vcr1": return "ATI VCR 1.0";
                case "vcr2": return "ATI VCR 2.0";
                case "vcr3": return "ATI VCR 3.0";
                case "vcr4": return "ATI VCR 4.0";
                case "vcr5": return "ATI VCR 5.0";
                case "vcr6": return "ATI VCR 6.0";
                case "vcr7": return "ATI VCR 7.0";
                case "vcr8": return "ATI VCR 8.0";
                case "vcr9": return "ATI VCR 9.0";
                case "vdct": return "Video Maker Pro DIB";
                case "vdom": return "VDOnet VDOWave";
                case "vdow": return "VDOLive (H.263)";
                case "vdst": return "VirtualDub remote frameclient ICM driver";
                case "vdtz": return "Darim Vision VideoTizer YUV";
                case "vgpx": return "Alaris VideoGramPixel Codec";
                case "vifp": return "Virtual Frame API codec (VFAPI)";
                case "vids": return "YUV 4:2:2 CCIR 601";
                case "vivo": return "Vivo H.263";
                case "viv1": return "Vivo H.263";
                case "viv2": return "Vivo H.263";
                case "vixl": return "MiroVideo XL (Motion JPEG)";
                case "vlv1": return "VideoLogic codec";
                case "vp30": return "On2 VP3";
                case "vp31": return "On2 VP3";
                case "vssv": return "Vanguard VSS Video";
                case "vx1k": return "Lucent VX1000S";
                case "vx2k": return "Lucent VX2000S";
                case "vxsp": return "Lucent VX1000SP";
                case "vyu9": return "ATI Planar YUV";
                case "vyuy": return "ATI Packed YUV";
                case "wbvc": return "Winbond W9960";
                case "wham": return "MS Video 1";
                case "winx": return "Winnov Software";
                case "wjpg": return "Winbond JPEG";
                case "wmv1": return "Windows Media Video 7";
                case "wmv2": return "Windows Media Video 8";
                case "wmv3": return "Windows Media Video 9";
                case "wnv1": return "Winnov Software Compression";
                case "wnva": return "Winnov hw compress";
                case "wrpr": return "VideoTools VideoServer Client Codec (wrapper for AviSynth)";
                case "x263": return "Xirlink H.263";
                case "xvid": return "XVID MPEG-4";
                case "xlv0": return "NetXL XL Video Decoder";
                case "xmpg": return "XING I-Frame MPEG";
                // Ten stacked labels, "xwv0" to "xwv9", share the single return at the end of the
                // group.
                case "xwv0":
                case "xwv1":
                case "xwv2":
                case "xwv3":
                case "xwv4":
                case "xwv5":
                case "xwv6":
                case "xwv7":
                case "xwv8":
                case "xwv9": return "XiWave Video";
                case "xxan": return "Origin Video Codec (used in Wing Commander 3 and 4)";
                case "y41b": return "YUV 4:1:1 Planar";
                case "y41p": return "YUV 4:1:1 Raw";
                case "y41t": return "YUV 4:1:1 T";
                case "y422": return "YUV 422";
                case "y42b": return "YUV 4:2:2 Planar";
                case "y42t": return "YUV 4:1:1 T";
                // "y800" falls through to "y8". "y8" is the only two-character key, so it matches
                // only an input that lowercases to exactly "y8". "grey" has its own separate
                // return with different text.
                case "y800":
                case "y8": return "Simple grayscale video";
                case "yc12": return "Intel YUV12 Codec";
                case "yunv": return "nVidia YUV";
                case "yuv8": return "Caviar YUV8";
                case "yuv9": return "Intel YUV9";
                case "yuvp": return "YUVP";
                case "yuy2": return "RAW YUV 4:2:2";
                case "yuyv": return "Canopus YUV format";
                case "yv12": return "ATI YVU12 4:2:0 Planar";
                case "yvu9": return "Brooktree YVU9 Raw";
                case "yvyu": return "YVYU";
                // "zlib" and "mszh" return equal text through two separate literals.
                case "zlib": return "Lossless codec (ZIP compression)";
                case "zpeg": return "Metheus Video Zipper";
                case "zygo": return "ZyGo Video Codec";
            }
            // This return runs when no case label matches, because the switch has no default
            // label. Unlisted four-character codes, longer or shorter strings, and whitespace all
            // end here. For example, "ABCD" lowercases to "abcd", which has no key, so the method
            // returns "Unknown Codec".
            return "Unknown Codec";
        }

        #endregion
    }
}
