using Seldavik.Evidas.Utils.Extensions;
using Xunit;

public class DoubleExtensionsTests
{
    [Fact]
    public void IsEqualTo_ToleratesRoundingNoise()
    {
        Assert.True((0.1 + 0.2).IsEqualTo(0.3));
        Assert.False(1.0.IsEqualTo(1.001));
    }

    [Fact]
    public void IsEqualTo_IsSymmetricAndStrictAtTheTolerance()
    {
        // A large negative difference is unequal too (the difference is taken absolute).
        Assert.False(1.0.IsEqualTo(2.0));
        Assert.False(0.0.IsEqualTo(1e-9));
        Assert.True(0.0.IsEqualTo(0.9e-9));
    }
}
