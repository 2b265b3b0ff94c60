using VisioForge.MediaFramework;
using VisioForge.Types;
using Xunit;

namespace VisioForge.Shared.Tests
{
    public class WMVProfilesToolsTests
    {
        [Fact]
        public void FriendlyNameDescribesModeRateAndChannels()
        {
            var cbr = new WMVAudioCodecFormat { Mode = VFWMVStreamMode.CBR, Bitrate = 128000, SampleRate = 44100, Channels = 2, BPS = 16 };
            Assert.Equal("CBR 128 kbps, 44100 Hz, Stereo, 16 bit", WMVProfilesTools.GetAudioFormatFriendlyName(cbr));

            var quality = new WMVAudioCodecFormat { Mode = VFWMVStreamMode.Quality, Quality = 90, SampleRate = 48000, Channels = 6, BPS = 24 };
            Assert.Equal("VBR Quality 90, 48000 Hz, 5.1 channels, 24 bit", WMVProfilesTools.GetAudioFormatFriendlyName(quality));

            Assert.Equal(string.Empty, WMVProfilesTools.GetAudioFormatFriendlyName(null));
        }
    }
}
