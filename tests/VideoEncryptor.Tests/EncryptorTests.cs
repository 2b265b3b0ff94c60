using System;
using System.Collections.Generic;
using System.IO;
using VideoEncryptor;
using VisioForge.Types;
using Xunit;

/// <summary>
/// The queue MainWindow encodes from and the names of its outputs.
/// </summary>
public class QueueTests
{
    [Fact]
    public void AddedFiles_JoinTheQueueOnce_InOrder()
    {
        var queue = new List<string> { "/v/a.mp4" };

        Helpful.AddNewFiles(queue, new List<string> { "/v/b.avi", "/v/a.mp4", "/v/c.mkv" });

        Assert.Equal(new[] { "/v/a.mp4", "/v/b.avi", "/v/c.mkv" }, queue);
    }

    [Fact]
    public void Output_GoesBesideTheSource()
    {
        Assert.Equal("/v/clip.wmv", Helpful.OutputFilename("/v/clip.mp4", false, "/out"));
    }

    [Fact]
    public void Output_InACustomFolder_HasOneSeparator()
    {
        // The program joins with a backslash (MONO_IOMAP=all maps it here).
        Assert.Equal(@"/out\clip.wmv", Helpful.OutputFilename("/v/clip.mp4", true, @"/out\"));
    }
}

/// <summary>
/// The profile MainWindow saves on close and loads on start (SoapFormatter).
/// </summary>
public class SettingsTests : IDisposable
{
    private readonly string file = Path.Combine(Path.GetTempPath(), "VideoEncryptorProfile-" + Guid.NewGuid().ToString("N") + ".txt");

    public void Dispose()
    {
        File.Delete(file);
    }

    [Fact]
    public void SavedSettings_LoadBack()
    {
        Settings.OutputFolder = "/out";
        Settings.UseCustomOutputFolder = true;
        Settings.Password = "secret";
        Settings.MP4_Video_Level = VFH264Level.Level31;
        Settings.MP4_Video_Profile = VFH264Profile.ProfileHigh;
        Settings.MP4_Video_Bitrate = 2500;
        Settings.MP4_Audio_AAC_Object = VFAACObject.Low;
        Assert.True(Settings.Save(typeof(Settings), file));

        Settings.OutputFolder = null;
        Settings.UseCustomOutputFolder = false;
        Settings.Password = null;
        Settings.MP4_Video_Level = VFH264Level.LevelAuto;
        Settings.MP4_Video_Profile = VFH264Profile.ProfileAuto;
        Settings.MP4_Video_Bitrate = 0;
        Settings.MP4_Audio_AAC_Object = VFAACObject.Main;
        Assert.True(Settings.Load(typeof(Settings), file));

        Assert.Equal("/out", Settings.OutputFolder);
        Assert.True(Settings.UseCustomOutputFolder);
        Assert.Equal("secret", Settings.Password);
        Assert.Equal(VFH264Level.Level31, Settings.MP4_Video_Level);
        Assert.Equal(VFH264Profile.ProfileHigh, Settings.MP4_Video_Profile);
        Assert.Equal(2500, Settings.MP4_Video_Bitrate);
        Assert.Equal(VFAACObject.Low, Settings.MP4_Audio_AAC_Object);
    }

    [Fact]
    public void Profiles_OfOtherFieldsOrTypes_AreIgnoredWhole()
    {
        Settings.MP4_Video_Bitrate = 1234;

        Assert.True(Settings.Save(typeof(OtherFields), file));
        Assert.False(Settings.Load(typeof(Settings), file));

        Assert.True(Settings.Save(typeof(OtherTypes), file));
        Assert.False(Settings.Load(typeof(Settings), file));

        Assert.False(Settings.Load(typeof(Settings), file + ".missing"));
        Assert.Equal(1234, Settings.MP4_Video_Bitrate);
    }

    public static class OtherFields
    {
        public static int MP4_Video_Bitrate = 99;
    }

    public static class OtherTypes
    {
        public static Version MP4_Video_Bitrate = new Version(1, 2);
    }
}

/// <summary>
/// The registration dialog's key check.
/// </summary>
public class LicenseTests
{
    [Fact]
    public void WrongKeys_AreRefused()
    {
        Assert.Equal(1, LicenseManager.ChkStr("1234-5678-9ABC-DEF0-1234-5678"));
        Assert.False(LicenseManager.Registered);
        Assert.Equal(1, LicenseManager.ChkStr("not a key"));
        Assert.Equal(1, LicenseManager.ChkStr(null));
        Assert.False(LicenseManager.Registered);
    }
}
