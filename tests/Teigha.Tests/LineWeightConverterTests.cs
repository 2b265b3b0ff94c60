using System;
using System.ComponentModel;
using System.Globalization;
using Teigha.DatabaseServices;
using Xunit;

public class LineWeightConverterTests
{
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

    [Fact]
    public void ConverterNamedOnTheEnumShowsAndReadsMillimetres()
    {
        TypeConverter c = TypeDescriptor.GetConverter(typeof(LineWeight));
        Assert.Equal("0.25 mm", c.ConvertTo(null, Inv, LineWeight.LineWeight025, typeof(string)));
        Assert.Equal(LineWeight.LineWeight211, c.ConvertFrom(null, Inv, "2.11 mm"));
    }

    [Fact]
    public void SentinelsKeepNamesAndOffListWeightIsRefused()
    {
        TypeConverter c = TypeDescriptor.GetConverter(typeof(LineWeight));
        Assert.Equal("ByLayer", c.ConvertTo(null, Inv, LineWeight.ByLayer, typeof(string)));
        Assert.Equal(LineWeight.ByBlock, c.ConvertFrom(null, Inv, "ByBlock"));
        Assert.Throws<FormatException>(() => c.ConvertFrom(null, Inv, "0.27"));
        Assert.Throws<FormatException>(() => c.ConvertFrom(null, Inv, "-0.01"));
    }
}
