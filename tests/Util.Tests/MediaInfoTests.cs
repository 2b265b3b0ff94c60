using System.Collections.Generic;
using Util.Bean;
using Xunit;

public class MediaInfoTests
{
    [Fact]
    public void Getters_ParseTheRawValues()
    {
        var info = new MediaInfo
        {
            VideoInfo = new Dictionary<string, string> { { "Width", "1920" }, { "FrameRate", "29.970" } },
            AudioInfo = new Dictionary<string, string> { { "SamplingRate", " 48000 " } },
        };
        Assert.Equal(1920, info.VideoWidth);
        Assert.Equal(29.97f, info.VideoFrameRate);
        Assert.Equal(48000, info.AudioSamplingRate);
    }

    [Fact]
    public void Getters_FallBackToZeroOnMissingOrBadText()
    {
        var info = new MediaInfo
        {
            VideoInfo = new Dictionary<string, string> { { "Width", "wide" }, { "Height", "" }, { "FrameRate", "n/a" }, { "BitRate", "1.5" } },
        };
        Assert.Equal(0, info.VideoWidth);
        Assert.Equal(0, info.VideoHeight);
        Assert.Equal(0f, info.VideoFrameRate);
        Assert.Equal(0, info.VideoBitRate);
        Assert.Equal(0, info.VideoDuration);
    }
}
