// Stands in for the Windows Media Format .NET wrapper (WindowsMediaLib): the profile manager and codec-info
// interfaces the WMV profile tools call. The Windows Media Format runtime is absent here, so the profile
// manager lists no codecs.
using System;
using System.Runtime.InteropServices;
using System.Text;
using DirectShowLib;
using WindowsMediaLib.Defs;

namespace WindowsMediaLib.Defs
{
    public enum AttrDataType
    {
        DWORD = 0,
        STRING = 1,
        BINARY = 2,
        BOOL = 3,
        QWORD = 4,
        WORD = 5,
        GUID = 6
    }
}

namespace WindowsMediaLib
{
    [Guid("d16679f2-6ca0-472d-8d31-2f5d55aee155")]
    public interface IWMProfileManager
    {
        [PreserveSig]
        int GetSystemProfileCount(out int pcProfiles);
    }

    [Guid("A970F41E-34DE-4a98-B3BA-E4B3CA7528F0")]
    public interface IWMCodecInfo
    {
        [PreserveSig]
        int GetCodecInfoCount(Guid guidType, out int pcCodecs);

        [PreserveSig]
        int GetCodecFormatCount(Guid guidType, int dwCodecIndex, out int pcFormat);

        [PreserveSig]
        int GetCodecFormat(Guid guidType, int dwCodecIndex, int dwFormatIndex, out IWMStreamConfig ppIStreamConfig);
    }

    [Guid("AA65E273-B686-4056-91EC-DD768D4DF710")]
    public interface IWMCodecInfo2 : IWMCodecInfo
    {
        [PreserveSig]
        int GetCodecName(Guid guidType, int dwCodecIndex, StringBuilder wszName, ref int pcchName);

        [PreserveSig]
        int GetCodecFormatDesc(Guid guidType, int dwCodecIndex, int dwFormatIndex, out IWMStreamConfig ppIStreamConfig, StringBuilder wszDesc, ref int pcchDesc);
    }

    [Guid("7e51f487-4d93-4f98-8ab4-27d0565adc51")]
    public interface IWMCodecInfo3 : IWMCodecInfo2
    {
        [PreserveSig]
        int SetCodecEnumerationSetting(Guid guidType, int dwCodecIndex, string pszName, AttrDataType Type, byte[] pValue, int dwSize);
    }

    [Guid("96406bdc-2b2b-11d3-b36b-00c04f6108ff")]
    public interface IWMStreamConfig
    {
        [PreserveSig]
        int GetStreamName(StringBuilder pwszStreamName, ref short pcchStreamName);
    }

    [Guid("96406bce-2b2b-11d3-b36b-00c04f6108ff")]
    public interface IWMMediaProps
    {
        [PreserveSig]
        int GetMediaType(AMMediaType pType, ref int pcbType);
    }

    public static class WMUtils
    {
        /// <summary>Creates a profile manager. The Windows Media Format codecs are absent here, so it
        /// lists none.</summary>
        public static void WMCreateProfileManager(out IWMProfileManager ppProfileManager)
        {
            ppProfileManager = new ProfileManager();
        }

        private sealed class ProfileManager : IWMProfileManager, IWMCodecInfo3
        {
            private const int E_INVALIDARG = unchecked((int)0x80070057);

            public int GetSystemProfileCount(out int pcProfiles)
            {
                pcProfiles = 0;
                return 0;
            }

            public int GetCodecInfoCount(Guid guidType, out int pcCodecs)
            {
                pcCodecs = 0;
                return 0;
            }

            public int GetCodecFormatCount(Guid guidType, int dwCodecIndex, out int pcFormat)
            {
                pcFormat = 0;
                return E_INVALIDARG;
            }

            public int GetCodecFormat(Guid guidType, int dwCodecIndex, int dwFormatIndex, out IWMStreamConfig ppIStreamConfig)
            {
                ppIStreamConfig = null;
                return E_INVALIDARG;
            }

            public int GetCodecName(Guid guidType, int dwCodecIndex, StringBuilder wszName, ref int pcchName)
            {
                return E_INVALIDARG;
            }

            public int GetCodecFormatDesc(Guid guidType, int dwCodecIndex, int dwFormatIndex, out IWMStreamConfig ppIStreamConfig, StringBuilder wszDesc, ref int pcchDesc)
            {
                ppIStreamConfig = null;
                return E_INVALIDARG;
            }

            public int SetCodecEnumerationSetting(Guid guidType, int dwCodecIndex, string pszName, AttrDataType Type, byte[] pValue, int dwSize)
            {
                return E_INVALIDARG;
            }
        }
    }
}
