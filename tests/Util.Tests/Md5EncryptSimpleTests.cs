using System.Text;
using Util;
using Xunit;

public class Md5EncryptSimpleTests
{
    [Fact]
    public void Md5_OfTextAndOfBytes_IsLowercaseHexLikePhp()
    {
        Assert.Equal("900150983cd24fb0d6963f7d28e17f72", MD5EncryptSimple.md5("abc"));
        Assert.Equal("900150983cd24fb0d6963f7d28e17f72", MD5EncryptSimple.md5(Encoding.ASCII.GetBytes("abc")));
    }

    [Fact]
    public void Md5_RawOutput_GivesTheSixteenHashBytes()
    {
        var raw = Assert.IsType<byte[]>(MD5EncryptSimple.md5("abc", true, Encoding.UTF8));
        Assert.Equal(new byte[] { 0x90, 0x01, 0x50, 0x98 }, new[] { raw[0], raw[1], raw[2], raw[3] });
        Assert.Equal(16, raw.Length);
        // The encoding decides the bytes hashed: UTF-8 and UTF-16 give different hashes.
        Assert.NotEqual(MD5EncryptSimple.md5("é", false, Encoding.UTF8), MD5EncryptSimple.md5("é", false, Encoding.Unicode));
    }
}
