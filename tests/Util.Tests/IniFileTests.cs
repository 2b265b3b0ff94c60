using System;
using System.IO;
using Util;
using Xunit;

// Read and Write call kernel32's profile functions; Mono has no kernel32, so they stop there
// (the Config round trip in Parameters.Tests shows it). What runs before those calls is tested here.
public class IniFileTests
{
    [Fact]
    public void Constructor_CreatesMissingFile()
    {
        string path = Path.Combine(Path.GetTempPath(), "ini" + Guid.NewGuid().ToString("N") + ".ini");
        try
        {
            new IniFile(path);
            Assert.Equal(0, new FileInfo(path).Length);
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
