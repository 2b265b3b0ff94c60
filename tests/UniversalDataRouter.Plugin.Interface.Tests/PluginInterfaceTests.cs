using System;
using UniversalDataRouter.Plugin.Interface.Entities.Data;
using UniversalDataRouter.Plugin.Interface.Entities.Problems;
using UniversalDataRouter.Plugin.Interface.Interfaces;
using Xunit;

public class PluginInterfaceTests
{
    class Plugin : IPlugin
    {
        public string Name => "Daq";
    }

    [Fact]
    public void ProblemsNameTheirPluginOrNone()
    {
        var cause = new TimeoutException();
        IPluginProblem fatal = new PluginFatalProblem(new Plugin(), "device lost", cause);
        Assert.Equal("Daq", fatal.PluginUniqueId);
        Assert.Equal("device lost", fatal.Message);
        Assert.Same(cause, ((PluginFatalProblem)fatal).Exception);

        Assert.Equal(string.Empty, new PluginProblem(null, "no source").PluginUniqueId);
    }

    [Fact]
    public void MeasurementKeepsItsNtpStampAndChannelCount()
    {
        var m = new Measurement(3) { Timestamp = new NtpTimeStamp(uint.MaxValue, 0x80000000) };
        m.ChannelValues[2] = 1.5;

        Assert.Equal(uint.MaxValue, m.Timestamp.Seconds);
        Assert.Equal(0x80000000u, m.Timestamp.Fraction);
        Assert.Equal(new[] { 0, 0, 1.5 }, m.ChannelValues);
    }
}
