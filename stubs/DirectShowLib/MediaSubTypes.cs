// Stands in for DirectShowLib's media subtype constants: the Windows Media subtypes and MEDIASUBTYPE_None that 032's
// player compares against (the video ones are their FourCCs, the audio ones their wave format tags).
using System;

namespace DirectShowLib
{
    public static partial class MediaSubType
    {
        public static readonly Guid None = new Guid("e436eb8e-524f-11ce-9f53-0020af0ba770");
        public static readonly Guid WMV1 = FourCC.Of("WMV1");
        public static readonly Guid WMV2 = FourCC.Of("WMV2");
        public static readonly Guid WMV3 = FourCC.Of("WMV3");
        public static readonly Guid WMVA = FourCC.Of("WMVA");
        public static readonly Guid WMSP1 = FourCC.Of("WMSP");
        public static readonly Guid MSS1 = FourCC.Of("MSS1");
        public static readonly Guid MSS2 = FourCC.Of("MSS2");
        public static readonly Guid WMAudioV8 = new Guid("00000161-0000-0010-8000-00aa00389b71");
        public static readonly Guid WMAudioV9 = new Guid("00000162-0000-0010-8000-00aa00389b71");
        public static readonly Guid WMAudio_Lossless = new Guid("00000163-0000-0010-8000-00aa00389b71");
    }
}
