using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using CheckMultiTimeSL;
using Xunit;

public class MainPageTests
{
    static string Run(bool wave, InstallState installState)
    {
        var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        var path = Path.Combine(folder, "a.wav");
        if (wave)
        {
            // 8 kHz mono 16 bit, 12345 samples: 1543.125 ms.
            using (var w = new BinaryWriter(File.Create(path)))
            {
                w.Write("RIFF".ToCharArray()); w.Write(36 + 24690); w.Write("WAVEfmt ".ToCharArray());
                w.Write(16); w.Write((short)1); w.Write((short)1); w.Write(8000); w.Write(16000);
                w.Write((short)2); w.Write((short)16); w.Write("data".ToCharArray()); w.Write(24690);
                w.Write(new byte[24690]);
            }
        }
        else
        {
            File.WriteAllText(path, "not media");
        }
        ApplicationHost.Run(() => new App(), new Dictionary<string, string> { { "path", path } }, installState);
        return File.ReadAllText(Path.Combine(folder, "1.txt"));
    }

    [Fact]
    public void WritesWaveDurationInWholeMilliseconds()
    {
        Assert.Equal("1543", Run(true, InstallState.Installed));
    }

    [Theory]
    [InlineData(true, InstallState.NotInstalled)]
    [InlineData(false, InstallState.Installed)]
    public void WritesZeroWhenNotInstalledOrMediaFails(bool wave, InstallState installState)
    {
        Assert.Equal("0", Run(wave, installState));
    }
}
