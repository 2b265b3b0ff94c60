using System;
using System.IO;
using Util;
using Xunit;

// Read and Write call kernel32's profile functions, which Mono finds in the stand-in stubs/kernel32 beside Util.dll.
public class IniFileTests
{
    [Fact]
    public void WritesAndReadsBack_InAFileItCreates()
    {
        string path = Path.Combine(Path.GetTempPath(), "ini" + Guid.NewGuid().ToString("N") + ".ini");
        try
        {
            var ini = new IniFile(path);
            ini.Write("General", "Name", "first");
            ini.Write("Other", "Name", "other");
            ini.Write("General", "Name", "second");

            Assert.Equal("second", ini.Read("General", "Name"));
            Assert.Equal("other", ini.Read("Other", "Name"));
            Assert.Equal("", ini.Read("General", "Missing"));
            Assert.Equal("[General]\r\nName=second\r\n[Other]\r\nName=other\r\n", File.ReadAllText(path));
        }
        finally { File.Delete(path); }
    }

    [Fact]
    public void BadArguments_ThrowBeforeAnyProfileCall()
    {
        Assert.Throws<NullReferenceException>(() => new IniFile(null));
        Assert.Throws<IOException>(() => new IniFile(Path.Combine(Path.GetTempPath(), "no-such-dir-" + Guid.NewGuid().ToString("N"), "a.ini")));
        string path = Path.GetTempFileName();
        try
        {
            var ini = new IniFile(path);
            Assert.Throws<NullReferenceException>(() => ini.Write("s", "k", null));
            Assert.Throws<NullReferenceException>(() => ini.Read(null, "k"));
        }
        finally { File.Delete(path); }
    }
}
