using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Util;
using Xunit;

public class FilePackToolTests : IDisposable
{
    readonly string _dir = Path.Combine(Path.GetTempPath(), "packtest" + Guid.NewGuid().ToString("N"));

    public FilePackToolTests() { Directory.CreateDirectory(_dir); }
    public void Dispose() { Directory.Delete(_dir, true); }

    [Fact]
    public void PackFolder_ThenUnPack_RestoresEveryFile()
    {
        string src = Directory.CreateDirectory(Path.Combine(_dir, "src")).FullName;
        // Names and sizes differ so each data offset depends on the index lengths before it.
        var files = new Dictionary<string, string> { { "a.txt", "first" }, { "longer_name.bin", new string('x', 3000) }, { "c", "third file" } };
        foreach (var f in files) File.WriteAllText(Path.Combine(src, f.Key), f.Value);
        string pack = Path.Combine(_dir, "all.pak");
        string outDir = Directory.CreateDirectory(Path.Combine(_dir, "out")).FullName;

        // Pack joins folder and name with a backslash (MONO_IOMAP=all from mono.runsettings).
        Assert.True(new FilePackTool().Pack(src, pack));
        Assert.True(new FilePackTool().UnPack(pack, outDir));

        foreach (var f in files) Assert.Equal(f.Value, File.ReadAllText(Path.Combine(outDir, f.Key)));
    }

    [Fact]
    public void Pack_RefusesMissingOrEmptyInput()
    {
        string pack = Path.Combine(_dir, "none.pak");
        var tool = new FilePackTool();
        Assert.False(tool.Pack(new List<string>(), pack));
        Assert.False(tool.Pack(Path.Combine(_dir, "missing"), pack));
        Assert.False(tool.Pack(Directory.CreateDirectory(Path.Combine(_dir, "empty")).FullName, pack));
        Assert.False(File.Exists(pack));
    }

    [Fact]
    public void UnPack_IntoAMissingFolder_ReturnsFalse()
    {
        string src = Directory.CreateDirectory(Path.Combine(_dir, "src")).FullName;
        File.WriteAllText(Path.Combine(src, "a.txt"), "first");
        string pack = Path.Combine(_dir, "one.pak");
        Assert.True(new FilePackTool().Pack(src, pack));

        Assert.False(new FilePackTool().UnPack(pack, Path.Combine(_dir, "missing")));
    }

    [Fact]
    public void UnPack_OfTruncatedPack_ReturnsFalse()
    {
        string pack = Path.Combine(_dir, "bad.pak");
        File.WriteAllBytes(pack, new byte[] { 3, 0, 0, 0, 1, 0 });
        Assert.False(new FilePackTool().UnPack(pack, _dir));
    }

    [Fact]
    public void UnPack_SkipsEntryNamedOutsideTheTarget()
    {
        string pack = Path.Combine(_dir, "slip.pak");
        string[] names = { "../evil.txt", "ok.txt" };
        using (var bw = new BinaryWriter(File.Create(pack), new UnicodeEncoding()))
        {
            bw.Write(names.Length);
            for (int i = 0; i < names.Length; i++)
            {
                bw.Write(i + 1); bw.Write((short)names[i].Length); bw.Write(names[i].ToCharArray());
                bw.Write((long)i); bw.Write(1L);
            }
            bw.Write(new byte[] { (byte)'E', (byte)'K' });
        }
        string outDir = Directory.CreateDirectory(Path.Combine(_dir, "out")).FullName;

        Assert.True(new FilePackTool().UnPack(pack, outDir));

        Assert.False(File.Exists(Path.Combine(_dir, "evil.txt")));
        Assert.Equal("K", File.ReadAllText(Path.Combine(outDir, "ok.txt")));
    }
}
