// Written from the editor's uses (032 VideoEditCore): the WMV output's settings its network streaming step copies
// to the Windows Media writer, and the MKV output its start maps to the MKV format.
namespace VisioForge.Types.OutputFormat
{
    public partial class VFWMVOutput
    {
        public string Custom_Audio_Codec { get; set; }

        public string Custom_Audio_LanguageID { get; set; }

        public byte Custom_Audio_Quality { get; set; }

        public int Custom_Video_Buffer_Size { get; set; }

        public string Custom_Video_Codec { get; set; }

        public byte Custom_Video_Peak_BufferSizeSeconds { get; set; }

        public bool Custom_Video_StreamPresent { get; set; }

        public string V8ProfileName { get; set; }
    }

    public class VFMKVOutput : IVFVCBaseOutput
    {
    }
}
