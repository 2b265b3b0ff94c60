// Stands in for the Windows Media Encoder's stream editor (WMEncStreamEdit, a COM server of the encoder host that
// puts the streams of WMV/WMA files into one file), which the editor's WMV_Remux drives. The encoder host is not
// here: the stand-in keeps the streams and the output it is given and checks them; Start can't write the file and
// answers E_FAIL, which the caller logs.
using System.Collections.Generic;
using System.IO;

namespace WindowsMediaLib
{
    public enum WMENC_SOURCE_TYPE
    {
        WMENC_AUDIO = 1,
        WMENC_VIDEO = 2,
        WMENC_SCRIPT = 4
    }

    public interface IWMEncStreamEdit
    {
        int AddStream(string fileName, WMENC_SOURCE_TYPE sourceType, int streamIndex, int languageIndex, string language, int startTime, int stopTime);

        int put_OutputFile(string fileName);

        int Validate();

        int Start();
    }

    public class WMEncStreamEdit : IWMEncStreamEdit
    {
        private const int E_FAIL = unchecked((int)0x80004005);

        public List<KeyValuePair<string, WMENC_SOURCE_TYPE>> Streams { get; } = new List<KeyValuePair<string, WMENC_SOURCE_TYPE>>();

        public string OutputFile { get; private set; }

        public int AddStream(string fileName, WMENC_SOURCE_TYPE sourceType, int streamIndex, int languageIndex, string language, int startTime, int stopTime)
        {
            if (!File.Exists(fileName))
            {
                return E_FAIL;
            }

            this.Streams.Add(new KeyValuePair<string, WMENC_SOURCE_TYPE>(fileName, sourceType));
            return 0;
        }

        public int put_OutputFile(string fileName)
        {
            this.OutputFile = fileName;
            return string.IsNullOrEmpty(fileName) ? E_FAIL : 0;
        }

        public int Validate() => this.Streams.Count > 0 && !string.IsNullOrEmpty(this.OutputFile) ? 0 : E_FAIL;

        public int Start() => E_FAIL;
    }
}
