using System;
using System.IO;
using System.Text;
using ICSharpCode.SharpZipLib.Zip;
using Util;
using Xunit;

public class ZipCompressTests : IDisposable
{
    readonly string _dir = Path.Combine(Path.GetTempPath(), "ziptest" + Guid.NewGuid().ToString("N"));

    public ZipCompressTests() { Directory.CreateDirectory(_dir); }
    public void Dispose() { Directory.Delete(_dir, true); }

    string MakeZip(params string[] entries)
    {
        string zip = Path.Combine(_dir, "made.zip");
        using (var zs = new ZipOutputStream(File.Create(zip)))
            foreach (string e in entries)
            {
                zs.PutNextEntry(new ZipEntry(e));
                if (!e.EndsWith("/")) { byte[] b = Encoding.ASCII.GetBytes("data of " + e); zs.Write(b, 0, b.Length); }
            }
        return zip;
    }

    [Fact]
    public void ZipFile_ThenUnZipFilesOrUnZip_RestoresTheTree()
    {
        string src = Directory.CreateDirectory(Path.Combine(_dir, "src")).FullName;
        Directory.CreateDirectory(Path.Combine(src, "sub", "deeper"));
        File.WriteAllText(Path.Combine(src, "top.txt"), "top");
        File.WriteAllText(Path.Combine(src, "sub", "deep.txt"), "deep");
        File.WriteAllText(Path.Combine(src, "sub", "deeper", "deepest.txt"), "deepest");
        string zip = Path.Combine(_dir, "tree.zip");

        Assert.True(new ZipCompress().ZipFile(src, zip));
        string viaFastZip = Path.Combine(_dir, "out1");
        string viaStream = Directory.CreateDirectory(Path.Combine(_dir, "out2")).FullName;
        Assert.True(new ZipCompress().UnZipFiles(zip, viaFastZip));
        Assert.True(new ZipCompress().UnZip(zip, viaStream));

        foreach (string outDir in new[] { viaFastZip, viaStream })
        {
            Assert.Equal("top", File.ReadAllText(Path.Combine(outDir, "top.txt")));
            Assert.Equal("deep", File.ReadAllText(Path.Combine(outDir, "sub", "deep.txt")));
            Assert.Equal("deepest", File.ReadAllText(Path.Combine(outDir, "sub", "deeper", "deepest.txt")));
        }
    }

    [Fact]
    public void UnZipFile_WritesOnlyTheFirstEntryToTheGivenPath()
    {
        string zip = MakeZip("inner/first.txt", "second.txt");
        string target = Path.Combine(_dir, "renamed.txt");

        Assert.True(new ZipCompress().UnZipFile(zip, target));

        Assert.Equal("data of inner/first.txt", File.ReadAllText(target));
        Assert.False(File.Exists(Path.Combine(_dir, "second.txt")));
    }

    [Fact]
    public void UnZip_SkipsEntriesThatClimbOutOfTheTarget()
    {
        string zip = MakeZip("../evil.txt", "ok.txt");
        string outDir = Directory.CreateDirectory(Path.Combine(_dir, "out")).FullName;

        Assert.True(new ZipCompress().UnZip(zip, outDir));

        Assert.False(File.Exists(Path.Combine(_dir, "evil.txt")));
        Assert.True(File.Exists(Path.Combine(outDir, "ok.txt")));
    }

    [Fact]
    public void Zip_And_UnZip_ReportFailureAsFalse()
    {
        var zc = new ZipCompress();
        Assert.False(zc.ZipFile(Path.Combine(_dir, "missing"), Path.Combine(_dir, "x.zip")));
        Assert.False(zc.UnZipFile(Path.Combine(_dir, "missing.zip"), Path.Combine(_dir, "x.txt")));
        Assert.False(zc.UnZip(Path.Combine(_dir, "missing.zip"), _dir));
    }
}
