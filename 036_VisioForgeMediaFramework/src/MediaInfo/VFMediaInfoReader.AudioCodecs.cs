/*
 * Translates a 16-bit audio format tag into a readable codec description for the media info
 * reader, as one piece of the partial VFMediaInfoReader class. A single static method does all the
 * work with a switch over fixed tag values. It keeps no state, needs no instance and can be called
 * in any order from the other parts of the class or from derived classes. Tags that have no case
 * get the generic "Unknown" text, and an exception during the lookup yields an empty string
 * instead of reaching the caller.
 */
using System;
using System.ComponentModel;
using VisioForge.Shared.SerilogAdds;

namespace VisioForge.MediaFramework.MediaInfo
{
    public partial class VFMediaInfoReader : SimpleLogger
    {
        /// <summary>
        /// Localizable(false) from System.ComponentModel marks the codec names below as fixed text
        /// not meant for translation, so every caller gets the same English strings. The method
        /// takes only the tag and is protected static, so no reader instance or open file is
        /// needed. The result depends on the tag value alone, so repeated calls with the same tag
        /// always return the same string.
        /// </summary>
        [Localizable(false)]
        protected static string EvalAudioCodec(UInt16 tag)
        {
            // Starts empty, but every case and the default overwrite it. Once the switch
            // completes, RetVal therefore holds a non-empty name, and the empty value survives
            // only through the catch block below.
            string RetVal = "";
            // The try wraps the whole lookup so that any exception becomes an empty-string result
            // instead of escaping to the code that builds the media info. Callers can thus see
            // three kinds of result: a codec name, "Unknown", or an empty string.
            try
            {
                // Each case is an exact match on one tag value, and the cases are listed in
                // ascending numeric order, so a new tag can be placed by its value. Because the
                // parameter is UInt16, a new case label must fit in 0 to 65535 or the code will
                // not build. Gaps between listed values, such as 10 through 15, are not errors and
                // simply reach the default branch.
                switch (tag)
                {
                    // Tag 0 has its own name instead of sharing the default "Unknown". A zero tag
                    // is therefore reported distinctly from a tag that has no entry in this table.
                    case 0:
                        RetVal = "Microsoft Unknown Wave Format";
                        break;

                    // For example, a stream whose tag is 1 takes this case and the method returns
                    // "Microsoft PCM Format". Tags 1 through 9 are listed consecutively, after
                    // which the table jumps to 16.
                    case 1:
                        RetVal = "Microsoft PCM Format";
                        break;

                    case 2:
                        RetVal = "Microsoft ADPCM Format";
                        break;

                    case 3:
                        RetVal = "IEEE FLOAT";
                        break;

                    case 4:
                        RetVal = "Compaq Computer VSELP";
                        break;

                    case 5:
                        RetVal = "IBM CVSD";
                        break;

                    case 6:
                        RetVal = "Microsoft ALAW (CCITT A-Law)";
                        break;

                    case 7:
                        RetVal = "Microsoft MULAW (CCITT u-Law)";
                        break;

                    case 8:
                        RetVal = "Microsoft DTS";
                        break;

                    case 9:
                        RetVal = "Microsoft DRM";
                        break;

                    case 16:
                        RetVal = "OKI ADPCM";
                        break;

                    case 17:
                        RetVal = "Intel DVI ADPCM (IMA ADPCM)";
                        break;

                    case 18:
                        RetVal = "Videologic MediaSpace ADPCM";
                        break;

                    case 19:
                        RetVal = "Sierra Semiconductor ADPCM";
                        break;

                    case 20:
                        RetVal = "Antex Electronics G.723 ADPCM";
                        break;

                    case 21:
                        RetVal = "DSP Solutions DigiSTD";
                        break;

                    case 22:
                        RetVal = "DSP Solutions DigiFIX";
                        break;

                    case 23:
                        RetVal = "Dialogic OKI ADPCM";
                        break;

                    case 24:
                        RetVal = "MediaVision ADPCM";
                        break;

                    case 25:
                        RetVal = "Hewlett-Packard CU codec";
                        break;

                    case 32:
                        RetVal = "Yamaha ADPCM";
                        break;

                    case 33:
                        RetVal = "Speech Compression SONARC";
                        break;

                    case 34:
                        RetVal = "DSP Group True Speech";
                        break;

                    case 35:
                        RetVal = "Echo Speech EchoSC1";
                        break;

                    case 36:
                        RetVal = "Audiofile AF36";
                        break;

                    case 37:
                        RetVal = "Audio Processing Technology APTX";
                        break;

                    case 38:
                        RetVal = "AudioFile AF10";
                        break;

                    case 39:
                        RetVal = "Prosody 1612 codec for CTI Speech Card";
                        break;

                    case 40:
                        RetVal = "Merging Technologies S.A. LRC";
                        break;

                    case 48:
                        RetVal = "Dolby Labs AC2";
                        break;

                    case 49:
                        RetVal = "Microsoft GSM 6.10";
                        break;

                    // The text returned for tag 50 ends with a trailing space, so a caller testing
                    // the result for equality must include that space or trim first.
                    case 50:
                        RetVal = "MSNAudio ";
                        break;

                    case 51:
                        RetVal = "Antex Electronics ADPCME";
                        break;

                    case 52:
                        RetVal = "Control Resources VQLPC";
                        break;

                    case 53:
                        RetVal = "DSP Solutions DigiREAL";
                        break;

                    case 54:
                        RetVal = "DSP Solutions DigiADPCM";
                        break;

                    case 55:
                        RetVal = "Control Resources CR10";
                        break;

                    case 56:
                        RetVal = "Natural MicroSystems VBXADPCM";
                        break;

                    case 57:
                        RetVal = "Roland RDAC (Crystal Semiconductor IMA ADPCM)";
                        break;

                    case 58:
                        RetVal = "Echo Speech EchoSC3";
                        break;

                    case 59:
                        RetVal = "Rockwell ADPCM";
                        break;

                    case 60:
                        RetVal = "Rockwell Digit LK";
                        break;

                    case 61:
                        RetVal = "Xebec Multimedia Solutions";
                        break;

                    case 64:
                        RetVal = "Antex Electronics G.721 ADPCM";
                        break;

                    case 65:
                        RetVal = "Antex Electronics G.728 CELP";
                        break;

                    case 66:
                        RetVal = "Microsoft MSG723";
                        break;

                    case 67:
                        RetVal = "IBM AVC ADPCM";
                        break;

                    // Tag 80 covers both MPEG-1 layer 1 and layer 2 under one name, while layer 3
                    // has its own tag 85 below. A caller cannot tell layers 1 and 2 apart from
                    // this result alone.
                    case 80:
                        RetVal = "MPEG-1 layer 1, 2";
                        break;

                    case 82:
                        RetVal = "InSoft RT24 (ACM codec is an alternative codec)";
                        break;

                    case 83:
                        RetVal = "InSoft PAC";
                        break;

                    // Worked example: a tag read as 0x55, which is 85 decimal, lands here and
                    // returns "MPEG-1 Layer 3 (MP3)". All case labels are written in decimal, so
                    // convert a hexadecimal tag before searching this table by eye.
                    case 85:
                        RetVal = "MPEG-1 Layer 3 (MP3)";
                        break;

                    case 89:
                        RetVal = "Lucent G.723";
                        break;

                    case 96:
                        RetVal = "Cirrus Logic";
                        break;

                    // Some tags map to two products joined by " / ", as here for 97 and 98 and
                    // later for 257 and 8192. The returned text is one combined string, not a
                    // choice between the two names.
                    case 97:
                        RetVal = "ESS Technology ESPCM / Duck DK4 ADPCM";
                        break;

                    case 98:
                        RetVal = "Voxware Metasound / Duck DK3 ADPCM";
                        break;

                    case 99:
                        RetVal = "Canopus Atrac";
                        break;

                    case 100:
                        RetVal = "APICOM G.726 ADPCM";
                        break;

                    case 101:
                        RetVal = "APICOM G.722 ADPCM";
                        break;

                    case 102:
                        RetVal = "Microsoft DSAT";
                        break;

                    case 103:
                        RetVal = "Microsoft DSAT Display";
                        break;

                    case 105:
                        RetVal = "Voxware Byte Aligned (bitstream-mode codec)";
                        break;

                    case 112:
                        RetVal = "Voxware AC8 (Lernout & Hauspie CELP 4.8 kbps)";
                        break;

                    case 113:
                        RetVal = "Voxware AC10 (Lernout & Hauspie CBS 8kbps)";
                        break;

                    case 114:
                        RetVal = "Voxware AC16 (Lernout & Hauspie CBS 12kbps)";
                        break;

                    case 115:
                        RetVal = "Voxware AC20 (Lernout & Hauspie CBS 16kbps)";
                        break;

                    case 116:
                        RetVal = "Voxware MetaVoice (file and stream oriented)";
                        break;

                    case 117:
                        RetVal = "Voxware MetaSound (file and stream oriented)";
                        break;

                    case 118:
                        RetVal = "Voxware RT29HW";
                        break;

                    case 119:
                        RetVal = "Voxware VR12";
                        break;

                    case 120:
                        RetVal = "Voxware VR18";
                        break;

                    case 121:
                        RetVal = "Voxware TQ40";
                        break;

                    // Tag 128 sits between two Voxware entries, 121 and 129, so vendor names are
                    // not grouped into contiguous tag ranges. Look up a tag by its number, not by
                    // its vendor.
                    case 128:
                        RetVal = "Softsound";
                        break;

                    case 129:
                        RetVal = "Voxware TQ60";
                        break;

                    case 130:
                        RetVal = "Microsoft MSRT24 (ACM codec is an alternative codec)";
                        break;

                    case 131:
                        RetVal = "AT&T Labs G.729A";
                        break;

                    case 132:
                        RetVal = "Motion Pixels MVI MV12";
                        break;

                    case 133:
                        RetVal = "DataFusion Systems G.726";
                        break;

                    case 134:
                        RetVal = "DataFusion Systems GSM610";
                        break;

                    case 136:
                        RetVal = "Iterated Systems ISIAudio";
                        break;

                    case 137:
                        RetVal = "Onlive";
                        break;

                    case 145:
                        RetVal = "Siemens Business Communications SBC24";
                        break;

                    case 146:
                        RetVal = "Sonic Foundry Dolby AC3 SPDIF";
                        break;

                    case 147:
                        RetVal = "MediaSonic G.723";
                        break;

                    case 148:
                        RetVal = "Aculab PLC Prosody 8KBPS";
                        break;

                    case 151:
                        RetVal = "ZyXEL ADPCM";
                        break;

                    case 152:
                        RetVal = "Philips LPCBB";
                        break;

                    case 153:
                        RetVal = "Studer Professional Audio AG Packed";
                        break;

                    case 160:
                        RetVal = "Malden Electronics PHONYTALK";
                        break;

                    // Tag 255 returns the same "AAC" text as tag 17473 further down. The
                    // description therefore cannot be used to recover the original tag, because
                    // two different inputs give identical output.
                    case 255:
                        RetVal = "AAC";
                        break;

                    case 256:
                        RetVal = "Rhetorex ADPCM";
                        break;

                    case 257:
                        RetVal = "IBM mu-law / BeCubed Software IRAT";
                        break;

                    case 258:
                        RetVal = "IBM A-law";
                        break;

                    // Tag 259 repeats the name already returned for tag 67, another case where
                    // distinct tags share one description. The same holds for 533 and 534 and for
                    // 4354 through 4356.
                    case 259:
                        RetVal = "IBM AVC ADPCM";
                        break;

                    case 273:
                        RetVal = "Vivo G.723";
                        break;

                    case 274:
                        RetVal = "Vivo Siren";
                        break;

                    case 291:
                        RetVal = "Digital G.723";
                        break;

                    case 293:
                        RetVal = "Sanyo LD ADPCM";
                        break;

                    case 304:
                        RetVal = "Sipro Lab Telecom ACELP.net";
                        break;

                    case 305:
                        RetVal = "Sipro Lab Telecom ACELP.4800";
                        break;

                    case 306:
                        RetVal = "Sipro Lab Telecom ACELP.8V3";
                        break;

                    case 307:
                        RetVal = "Sipro Lab Telecom ACELP.G.729";
                        break;

                    case 308:
                        RetVal = "Sipro Lab Telecom ACELP.G.729A";
                        break;

                    case 309:
                        RetVal = "Sipro Lab Telecom ACELP.KELVIN";
                        break;

                    case 320:
                        RetVal = "Dictaphone G.726 ADPCM";
                        break;

                    case 336:
                        RetVal = "Qualcomm PureVoice";
                        break;

                    case 337:
                        RetVal = "Qualcomm HalfRate";
                        break;

                    case 341:
                        RetVal = "Ring Zero Systems TUB GSM";
                        break;

                    // The four Windows Media Audio entries take the consecutive tags 352 through
                    // 355. Tag 353 alone stands for versions 7, 8 and 9, so the result does not
                    // tell those three apart.
                    case 352:
                        RetVal = "Windows Media Audio V1";
                        break;

                    case 353:
                        RetVal = "Windows Media Audio 7/8/9";
                        break;

                    case 354:
                        RetVal = "Windows Media Audio Professional V9";
                        break;

                    case 355:
                        RetVal = "Windows Media Audio Lossless V9";
                        break;

                    case 368:
                        RetVal = "UNISYS NAP ADPCM";
                        break;

                    case 369:
                        RetVal = "UNISYS NAP ULAW";
                        break;

                    case 370:
                        RetVal = "UNISYS NAP ALAW";
                        break;

                    case 371:
                        RetVal = "UNISYS NAP 16K";
                        break;

                    case 512:
                        RetVal = "Creative Labs ADPCM";
                        break;

                    case 514:
                        RetVal = "Creative Labs FastSpeech8";
                        break;

                    case 515:
                        RetVal = "Creative Labs FastSpeech10";
                        break;

                    case 528:
                        RetVal = "UHER Informatic ADPCM";
                        break;

                    case 533:
                        RetVal = "Ulead DV ACM";
                        break;

                    // This case has its own label but the same text as 533. Editing one of these
                    // strings leaves the other unchanged, so keep both in step if they should stay
                    // identical.
                    case 534:
                        RetVal = "Ulead DV ACM";
                        break;

                    case 544:
                        RetVal = "Quarterdeck";
                        break;

                    case 560:
                        RetVal = "-link Worldwide ILINK VC";
                        break;

                    case 576:
                        RetVal = "Aureal Semiconductor RAW SPORT";
                        break;

                    case 577:
                        RetVal = "ESST AC3";
                        break;

                    case 592:
                        RetVal = "Interactive Products HSX";
                        break;

                    case 593:
                        RetVal = "Interactive Products RPELP";
                        break;

                    case 608:
                        RetVal = "Consistent Software CS2";
                        break;

                    case 624:
                        RetVal = "Sony ATRAC";
                        break;

                    case 768:
                        RetVal = "Fujitsu FM TOWNS SND";
                        break;

                    case 1024:
                        RetVal = "BTV Digital (Brooktree digital audio format)";
                        break;

                    case 1025:
                        RetVal = "Intel Music Coder (IMC)";
                        break;

                    case 1026:
                        RetVal = "Ligos Indeo Audio";
                        break;

                    case 1104:
                        RetVal = "QDesign Music";
                        break;

                    case 1281:
                        RetVal = "On2 Audio for Video Codec";
                        break;

                    case 1664:
                        RetVal = "AT&T Labs VME VMPCM";
                        break;

                    case 1665:
                        RetVal = "AT&T Labs TPC";
                        break;

                    case 1792:
                        RetVal = "YMPEG Alpha (dummy for MPEG-2 compressor)";
                        break;

                    case 2222:
                        RetVal = "ClearJump LiteWave";
                        break;

                    case 4096:
                        RetVal = "Olivetti GSM";
                        break;

                    case 4097:
                        RetVal = "Olivetti ADPCM";
                        break;

                    case 4098:
                        RetVal = "Olivetti CELP";
                        break;

                    case 4099:
                        RetVal = "Olivetti SBC";
                        break;

                    case 4100:
                        RetVal = "Olivetti OPR";
                        break;

                    case 4352:
                        RetVal = "Lernout & Hauspie codec";
                        break;

                    case 4353:
                        RetVal = "Lernout & Hauspie CELP codec";
                        break;

                    // Tags 4354, 4355 and 4356 all return "Lernout & Hauspie SBC codec". A caller
                    // that counts distinct codecs by name will merge these three tags into one
                    // entry.
                    case 4354:
                        RetVal = "Lernout & Hauspie SBC codec";
                        break;

                    case 4355:
                        RetVal = "Lernout & Hauspie SBC codec";
                        break;

                    case 4356:
                        RetVal = "Lernout & Hauspie SBC codec";
                        break;

                    case 5120:
                        RetVal = "Norris Communication";
                        break;

                    case 5121:
                        RetVal = "AT&T Labs ISIAudio";
                        break;

                    case 5376:
                        RetVal = "AT&T Labs Soundspace Music Compression";
                        break;

                    case 6172:
                        RetVal = "VoxWare RT24 speech codec";
                        break;

                    case 6174:
                        RetVal = "Lucent elemedia AX24000P Music codec";
                        break;

                    case 7175:
                        RetVal = "Lucent SX8300P speech codec";
                        break;

                    case 7180:
                        RetVal = "Lucent SX5363S G.723 compliant codec";
                        break;

                    case 7939:
                        RetVal = "CUseeMe DigiTalk (ex-Rocwell)";
                        break;

                    case 8132:
                        RetVal = "NCT Soft ALF2CD ACM";
                        break;

                    // From here through 8199 the tags are consecutive, covering AC3, DTS and
                    // several RealAudio variants. This first entry joins two products with " / ",
                    // like the earlier combined names.
                    case 8192:
                        RetVal = "Dolby AC3 / FAST Multimedia AG DVM";
                        break;

                    case 8193:
                        RetVal = "Dolby DTS (Digital Theater System)";
                        break;

                    case 8194:
                        RetVal = "RealAudio 1 / 2 14.4";
                        break;

                    case 8195:
                        RetVal = "RealAudio 1 / 2 28.8";
                        break;

                    case 8196:
                        RetVal = "RealAudio G2 / 8 Cook (low bitrate)";
                        break;

                    case 8197:
                        RetVal = "RealAudio 3 / 4 / 5 Music (DNET)";
                        break;

                    case 8198:
                        RetVal = "RealAudio 10 AAC (RAAC)";
                        break;

                    case 8199:
                        RetVal = "RealAudio 10 AAC+ (RACP)";
                        break;

                    case 13075:
                        RetVal = "makeAVIS (ffvfw fake AVI sound from AviSynth scripts)";
                        break;

                    case 16707:
                        RetVal = "Divio MPEG-4 AAC audio";
                        break;

                    case 17228:
                        RetVal = "LEAD Speech";
                        break;

                    // Tag 17473 sits far from tag 255 in numeric order yet returns the same "AAC".
                    // A search of this table by name will therefore find two cases.
                    case 17473:
                        RetVal = "AAC";
                        break;

                    case 22092:
                        RetVal = "LEAD Vorbis";
                        break;

                    // The six Ogg Vorbis tags come in two runs of three: 26447 to 26449 and 26479
                    // to 26481. Each tag in the second run is 32 above its partner in the first;
                    // for example, 26479 minus 26447 is 32. The second run adds a plus sign to the
                    // mode in the returned text.
                    case 26447:
                        RetVal = "Ogg Vorbis (mode 1)";
                        break;

                    case 26448:
                        RetVal = "Ogg Vorbis (mode 2)";
                        break;

                    case 26449:
                        RetVal = "Ogg Vorbis (mode 3)";
                        break;

                    case 26479:
                        RetVal = "Ogg Vorbis (mode 1+)";
                        break;

                    case 26480:
                        RetVal = "Ogg Vorbis (mode 2+)";
                        break;

                    case 26481:
                        RetVal = "Ogg Vorbis (mode 3+)";
                        break;

                    // Tags 31265 and 31266 both describe GSM-AMR and differ only in the
                    // parenthesised rate mode and SID handling. The result alone therefore tells a
                    // caller which of the two variants the stream declared.
                    case 31265:
                        RetVal = "GSM-AMR (CBR, no SID)";
                        break;

                    case 31266:
                        RetVal = "GSM-AMR (VBR, including SID)";
                        break;

                    // 57260 and the values above it exceed 32767 but still fit, because the
                    // parameter is an unsigned 16-bit integer. A signed Int16 parameter could not
                    // hold these tags.
                    case 57260:
                        RetVal = "DebugMode SonicFoundry Vegas FrameServer ACM Codec";
                        break;

                    case 61868:
                        RetVal = "Free Lossless Audio Codec FLAC";
                        break;

                    // Tag 65534 names only the extensible form, not a specific codec. The method
                    // receives nothing but the tag, so it cannot report which codec an extensible
                    // header actually carries.
                    case 65534:
                        RetVal = "Extensible wave format";
                        break;

                    // 65535 is the largest value a UInt16 can hold, so this is the last possible
                    // case. No tag can exceed it, and no range check is needed before the switch.
                    case 65535:
                        RetVal = "In Development / Unregistered";
                        break;

                    // Any tag without its own case, for example 10 or 1000, reaches this branch
                    // and returns "Unknown". That result is distinct from the empty string the
                    // catch below produces.
                    default:
                        RetVal = "Unknown";
                        break;
                }
            }
            catch
            {
                // Reached only if the lookup throws. The result then becomes an empty string
                // rather than "Unknown", and the exception itself is discarded instead of being
                // passed on.
                RetVal = string.Empty;
            }

            // This is the single exit point: whichever branch ran, the value in RetVal here is the
            // method's result. It is never null, because every assignment above uses a string
            // literal or string.Empty.
            return RetVal;
        }
    }
}
