/*
 * Turns a 16-bit audio format tag, numbered as in WAVE format headers, into a readable codec name.
 * The work is done by one static method on the partial MediaInfoNV class. It holds no state, so it
 * can be called at any time and in any order from the class or a subclass. Tags with a case label
 * return their fixed English name. Unlisted tags return "Unknown", and an exception raised during
 * the lookup returns an empty string instead of propagating.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace VisioForge.Controls.MediaInfo
{
    public partial class MediaInfoNV
    {
        // Methods
        [MethodImpl(MethodImplOptions.NoInlining), Localizable(false)]
        protected static string EvalAudioCodec(ushort tag)
        {
            // str holds the result. Every switch arm and the catch assign it, so it is definitely
            // assigned by the time the single return reads it.
            string str;
            // Because of this try/catch the method returns a string rather than throwing. A
            // failure anywhere inside the block is converted to string.Empty in the catch below.
            try
            {
                // The switch is keyed on the raw tag. Since tag is a ushort, every input lies
                // between 0 and 0xFFFF (65535), so no negative or oversized value needs handling.
                // Any value without a case label goes to default.
                switch (tag)
                {
                    // Zero is a listed tag, so a tag of 0 returns a named string rather than
                    // "Unknown".
                    case 0x00: str = "Microsoft Unknown Wave Format"; break;
                    case 0x01: str = "Microsoft PCM Format"; break;
                    case 0x02: str = "Microsoft ADPCM Format"; break;
                    case 0x03: str = "IEEE FLOAT"; break;
                    case 0x04: str = "Compaq Computer VSELP"; break;
                    case 0x05: str = "IBM CVSD"; break;
                    case 0x06: str = "Microsoft ALAW (CCITT A-Law)"; break;
                    case 0x07: str = "Microsoft MULAW (CCITT u-Law)"; break;
                    case 0x08: str = "Microsoft DTS"; break;
                    case 0x09: str = "Microsoft DRM"; break;
                    // Labels are hexadecimal, so the table jumps from 0x09 (9) to 0x10 (16).
                    // Decimal tags 10 to 15 (0x0A to 0x0F) have no label and return "Unknown".
                    case 0x10: str = "OKI ADPCM"; break;
                    case 0x11: str = "Intel DVI ADPCM (IMA ADPCM)"; break;
                    case 0x12: str = "Videologic MediaSpace ADPCM"; break;
                    case 0x13: str = "Sierra Semiconductor ADPCM"; break;
                    case 0x14: str = "Antex Electronics G.723 ADPCM"; break;
                    case 0x15: str = "DSP Solutions DigiSTD"; break;
                    case 0x16: str = "DSP Solutions DigiFIX"; break;
                    case 0x17: str = "Dialogic OKI ADPCM"; break;
                    case 0x18: str = "MediaVision ADPCM"; break;
                    case 0x19: str = "Hewlett-Packard CU codec"; break;
                    case 0x20: str = "Yamaha ADPCM"; break;
                    case 0x21: str = "Speech Compression SONARC"; break;
                    case 0x22: str = "DSP Group True Speech"; break;
                    case 0x23: str = "Echo Speech EchoSC1"; break;
                    case 0x24: str = "Audiofile AF36"; break;
                    case 0x25: str = "Audio Processing Technology APTX"; break;
                    case 0x26: str = "AudioFile AF10"; break;
                    case 0x27: str = "Prosody 1612 codec for CTI Speech Card"; break;
                    case 0x28: str = "Merging Technologies S.A. LRC"; break;
                    case 0x30: str = "Dolby Labs AC2"; break;
                    case 0x31: str = "Microsoft GSM 6.10"; break;
                    case 0x32: str = "MSNAudio "; break;
                    case 0x33: str = "Antex Electronics ADPCME"; break;
                    case 0x34: str = "Control Resources VQLPC"; break;
                    case 0x35: str = "DSP Solutions DigiREAL"; break;
                    case 0x36: str = "DSP Solutions DigiADPCM"; break;
                    case 0x37: str = "Control Resources CR10"; break;
                    case 0x38: str = "Natural MicroSystems VBXADPCM"; break;
                    case 0x39: str = "Roland RDAC (Crystal Semiconductor IMA ADPCM)"; break;
                    case 0x3A: str = "Echo Speech EchoSC3"; break;
                    case 0x3B: str = "Rockwell ADPCM"; break;
                    case 0x3C: str = "Rockwell Digit LK"; break;
                    case 0x3D: str = "Xebec Multimedia Solutions"; break;
                    case 0x40: str = "Antex Electronics G.721 ADPCM"; break;
                    case 0x41: str = "Antex Electronics G.728 CELP"; break;
                    case 0x42: str = "Microsoft MSG723"; break;
                    case 0x43: str = "IBM AVC ADPCM"; break;
                    // One name covers both MPEG-1 layer 1 and layer 2, so the result cannot tell
                    // those two layers apart. Layer 3 has its own label at 0x55 (85).
                    case 0x50: str = "MPEG-1 layer 1, 2"; break;
                    case 0x52: str = "InSoft RT24 (ACM codec is an alternative codec)"; break;
                    case 0x53: str = "InSoft PAC"; break;
                    case 0x55: str = "MPEG-1 Layer 3 (MP3)"; break;
                    case 0x59: str = "Lucent G.723"; break;
                    case 0x60: str = "Cirrus Logic"; break;
                    // Some names join two codecs with a slash because both use this one tag value.
                    // The method takes no other input to choose between them, so both names come
                    // back together.
                    case 0x61: str = "ESS Technology ESPCM / Duck DK4 ADPCM"; break;
                    case 0x62: str = "Voxware Metasound / Duck DK3 ADPCM"; break;
                    case 0x63: str = "Canopus Atrac"; break;
                    case 0x64: str = "APICOM G.726 ADPCM"; break;
                    case 0x65: str = "APICOM G.722 ADPCM"; break;
                    case 0x66: str = "Microsoft DSAT"; break;
                    case 0x67: str = "Microsoft DSAT Display"; break;
                    case 0x69: str = "Voxware Byte Aligned (bitstream-mode codec)"; break;
                    case 0x70: str = "Voxware AC8 (Lernout & Hauspie CELP 4.8 kbps)"; break;
                    case 0x71: str = "Voxware AC10 (Lernout & Hauspie CBS 8kbps)"; break;
                    case 0x72: str = "Voxware AC16 (Lernout & Hauspie CBS 12kbps)"; break;
                    case 0x73: str = "Voxware AC20 (Lernout & Hauspie CBS 16kbps)"; break;
                    case 0x74: str = "Voxware MetaVoice (file and stream oriented)"; break;
                    case 0x75: str = "Voxware MetaSound (file and stream oriented)"; break;
                    case 0x76: str = "Voxware RT29HW"; break;
                    case 0x77: str = "Voxware VR12"; break;
                    case 0x78: str = "Voxware VR18"; break;
                    case 0x79: str = "Voxware TQ40"; break;
                    case 0x80: str = "Softsound"; break;
                    case 0x81: str = "Voxware TQ60"; break;
                    case 0x82: str = "Microsoft MSRT24 (ACM codec is an alternative codec)"; break;
                    case 0x83: str = "AT&T Labs G.729A"; break;
                    case 0x84: str = "Motion Pixels MVI MV12"; break;
                    case 0x85: str = "DataFusion Systems G.726"; break;
                    case 0x86: str = "DataFusion Systems GSM610"; break;
                    case 0x88: str = "Iterated Systems ISIAudio"; break;
                    case 0x89: str = "Onlive"; break;
                    case 0x91: str = "Siemens Business Communications SBC24"; break;
                    case 0x92: str = "Sonic Foundry Dolby AC3 SPDIF"; break;
                    case 0x93: str = "MediaSonic G.723"; break;
                    case 0x94: str = "Aculab PLC Prosody 8KBPS"; break;
                    case 0x97: str = "ZyXEL ADPCM"; break;
                    case 0x98: str = "Philips LPCBB"; break;
                    case 0x99: str = "Studer Professional Audio AG Packed"; break;
                    case 0xA0: str = "Malden Electronics PHONYTALK"; break;
                    // 0xFF (255) is the last label that fits in one byte. From 0x100 (256) on, the
                    // labels need the upper byte of the ushort as well.
                    case 0xFF: str = "AAC"; break;
                    case 0x100: str = "Rhetorex ADPCM"; break;
                    case 0x101: str = "IBM mu-law / BeCubed Software IRAT"; break;
                    case 0x102: str = "IBM A-law"; break;
                    // This returns the same text as tag 0x43. A caller holding only the returned
                    // string therefore cannot recover which of the two tags was read.
                    case 0x103: str = "IBM AVC ADPCM"; break;
                    case 0x111: str = "Vivo G.723"; break;
                    case 0x112: str = "Vivo Siren"; break;
                    case 0x123: str = "Digital G.723"; break;
                    case 0x125: str = "Sanyo LD ADPCM"; break;
                    case 0x130: str = "Sipro Lab Telecom ACELP.net"; break;
                    case 0x131: str = "Sipro Lab Telecom ACELP.4800"; break;
                    case 0x132: str = "Sipro Lab Telecom ACELP.8V3"; break;
                    case 0x133: str = "Sipro Lab Telecom ACELP.G.729"; break;
                    case 0x134: str = "Sipro Lab Telecom ACELP.G.729A"; break;
                    case 0x135: str = "Sipro Lab Telecom ACELP.KELVIN"; break;
                    case 0x140: str = "Dictaphone G.726 ADPCM"; break;
                    case 0x150: str = "Qualcomm PureVoice"; break;
                    case 0x151: str = "Qualcomm HalfRate"; break;
                    case 0x155: str = "Ring Zero Systems TUB GSM"; break;
                    // Windows Media Audio uses four consecutive tags, 0x160 to 0x163 (352 to 355).
                    // Each maps to its own name, so the version can be read from the returned
                    // text.
                    case 0x160: str = "Windows Media Audio V1"; break;
                    case 0x161: str = "Windows Media Audio 7/8/9"; break;
                    case 0x162: str = "Windows Media Audio Professional V9"; break;
                    case 0x163: str = "Windows Media Audio Lossless V9"; break;
                    case 0x170: str = "UNISYS NAP ADPCM"; break;
                    case 0x171: str = "UNISYS NAP ULAW"; break;
                    case 0x172: str = "UNISYS NAP ALAW"; break;
                    case 0x173: str = "UNISYS NAP 16K"; break;
                    case 0x200: str = "Creative Labs ADPCM"; break;
                    case 0x202: str = "Creative Labs FastSpeech8"; break;
                    case 0x203: str = "Creative Labs FastSpeech10"; break;
                    case 0x210: str = "UHER Informatic ADPCM"; break;
                    case 0x215: str = "Ulead DV ACM"; break;
                    // 0x215 and 0x216 return identical text. The same holds for 0x1102 through
                    // 0x1104 further down, so the name-to-tag mapping is not one to one.
                    case 0x216: str = "Ulead DV ACM"; break;
                    case 0x220: str = "Quarterdeck"; break;
                    case 0x230: str = "-link Worldwide ILINK VC"; break;
                    case 0x240: str = "Aureal Semiconductor RAW SPORT"; break;
                    case 0x241: str = "ESST AC3"; break;
                    case 0x250: str = "Interactive Products HSX"; break;
                    case 0x251: str = "Interactive Products RPELP"; break;
                    case 0x260: str = "Consistent Software CS2"; break;
                    case 0x270: str = "Sony ATRAC"; break;
                    case 0x300: str = "Fujitsu FM TOWNS SND"; break;
                    case 0x400: str = "BTV Digital (Brooktree digital audio format)"; break;
                    case 0x401: str = "Intel Music Coder (IMC)"; break;
                    case 0x402: str = "Ligos Indeo Audio"; break;
                    case 0x450: str = "QDesign Music"; break;
                    case 0x501: str = "On2 Audio for Video Codec"; break;
                    case 0x680: str = "AT&T Labs VME VMPCM"; break;
                    case 0x681: str = "AT&T Labs TPC"; break;
                    case 0x700: str = "YMPEG Alpha (dummy for MPEG-2 compressor)"; break;
                    case 0x8AE: str = "ClearJump LiteWave"; break;
                    case 0x1000: str = "Olivetti GSM"; break;
                    case 0x1001: str = "Olivetti ADPCM"; break;
                    case 0x1002: str = "Olivetti CELP"; break;
                    case 0x1003: str = "Olivetti SBC"; break;
                    case 0x1004: str = "Olivetti OPR"; break;
                    case 0x1100: str = "Lernout & Hauspie codec"; break;
                    case 0x1101: str = "Lernout & Hauspie CELP codec"; break;
                    case 0x1102: str = "Lernout & Hauspie SBC codec"; break;
                    // Shares its name with the neighbouring 0x1102 and 0x1104. A lookup in the
                    // reverse direction, from name to tag, would find three candidates.
                    case 0x1103: str = "Lernout & Hauspie SBC codec"; break;
                    case 0x1104: str = "Lernout & Hauspie SBC codec"; break;
                    case 0x1400: str = "Norris Communication"; break;
                    case 0x1401: str = "AT&T Labs ISIAudio"; break;
                    case 0x1500: str = "AT&T Labs Soundspace Music Compression"; break;
                    case 0x181C: str = "VoxWare RT24 speech codec"; break;
                    case 0x181E: str = "Lucent elemedia AX24000P Music codec"; break;
                    case 0x1C07: str = "Lucent SX8300P speech codec"; break;
                    case 0x1C0C: str = "Lucent SX5363S G.723 compliant codec"; break;
                    case 0x1F03: str = "CUseeMe DigiTalk (ex-Rocwell)"; break;
                    case 0x1FC4: str = "NCT Soft ALF2CD ACM"; break;
                    // Names mentioning AC3 appear under several tags (0x92, 0x241 and this one).
                    // Recognising AC3 from the returned string means matching more than one text.
                    case 0x2000: str = "Dolby AC3 / FAST Multimedia AG DVM"; break;
                    case 0x2001: str = "Dolby DTS (Digital Theater System)"; break;
                    case 0x2002: str = "RealAudio 1 / 2 14.4"; break;
                    case 0x2003: str = "RealAudio 1 / 2 28.8"; break;
                    case 0x2004: str = "RealAudio G2 / 8 Cook (low bitrate)"; break;
                    case 0x2005: str = "RealAudio 3 / 4 / 5 Music (DNET)"; break;
                    case 0x2006: str = "RealAudio 10 AAC (RAAC)"; break;
                    case 0x2007: str = "RealAudio 10 AAC+ (RACP)"; break;
                    // Labels above 0x3000 are sparse. For example, 0x3313 is 13075, and the next
                    // label, 0x4143, is 16707. Every tag in such a gap falls to default.
                    case 0x3313: str = "makeAVIS (ffvfw fake AVI sound from AviSynth scripts)"; break;
                    case 0x4143: str = "Divio MPEG-4 AAC audio"; break;
                    case 0x434C: str = "LEAD Speech"; break;
                    case 0x564C: str = "LEAD Vorbis"; break;
                    // The six Ogg Vorbis labels form two runs of three. 0x674F to 0x6751 are modes
                    // 1 to 3, and 0x676F to 0x6771 are the "+" modes. Each "+" tag is exactly 0x20
                    // (32) above its plain counterpart.
                    case 0x674F: str = "Ogg Vorbis (mode 1)"; break;
                    case 0x6750: str = "Ogg Vorbis (mode 2)"; break;
                    case 0x6751: str = "Ogg Vorbis (mode 3)"; break;
                    case 0x676F: str = "Ogg Vorbis (mode 1+)"; break;
                    case 0x6770: str = "Ogg Vorbis (mode 2+)"; break;
                    case 0x6771: str = "Ogg Vorbis (mode 3+)"; break;
                    // The two GSM-AMR tags differ by one: 0x7A21 is the constant-bitrate form and
                    // 0x7A22 the variable-bitrate form.
                    case 0x7A21: str = "GSM-AMR (CBR, no SID)"; break;
                    case 0x7A22: str = "GSM-AMR (VBR, including SID)"; break;
                    case 0xDFAC: str = "DebugMode SonicFoundry Vegas FrameServer ACM Codec"; break;
                    case 0xF1AC: str = "Free Lossless Audio Codec FLAC"; break;
                    // 0xFFFE (65534) returns a name for the extensible header layout itself, not
                    // for a particular codec.
                    case 0xFFFE: str = "Extensible wave format"; break;
                    // 0xFFFF (65535) is the largest value a ushort can hold, so this is the
                    // highest possible label. It has its own name and never reaches default.
                    case 0xFFFF: str = "In Development / Unregistered"; break;
                    // Every tag not matched above lands here. For example, 0x0A (10) and 0x51 (81)
                    // both return "Unknown". That result stays distinct from the empty string the
                    // catch produces.
                    default: str = "Unknown"; break;
                }
            }
            catch
            {
                // The bare catch swallows every exception type, and the method then returns an
                // empty string. Callers can therefore receive three kinds of result: a codec name,
                // "Unknown", or string.Empty.
                str = string.Empty;
            }
            // The single return point hands back whatever the switch or the catch stored. No cache
            // is kept, so repeated calls with the same tag repeat the switch and return equal
            // strings.
            return str;
        }
    }
}
