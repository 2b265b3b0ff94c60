using System.Collections.Generic;
using System.Linq;
using CheckPoint;
using TQLComm;
using Xunit;

public class CheckTests
{
    static Dot D(int x, int y, int fx = 0, bool last = false) =>
        new Dot { x = x, y = y, fx = fx, force = 100, type = last ? DotType.最后一个点 : DotType.中间点 };

    // Feeds the dots one by one and gathers every point the check lets out.
    static List<Dot> Feed(Check check, List<Dot> src, params Dot[] dots)
    {
        var output = new List<Dot>();
        var effect = new List<Dot>();
        foreach (var dot in dots)
        {
            output.AddRange(check.CheckDot(dot, ref src, ref effect));
        }
        return output;
    }

    [Fact]
    public void SharpSpikeInStrokeIsReplacedByMidpointOfNeighbours()
    {
        var src = new List<Dot>();
        var output = Feed(new Check(), src,
            D(0, 0), D(2, 0), D(4, 0), D(6, 3), D(8, 0), D(10, 0), D(12, 0), D(14, 0, last: true));

        Assert.Equal(new[] { 0, 2, 4, 6, 8, 10, 12, 14 }, output.Select(d => d.x));
        Assert.All(output, d => Assert.Equal(0, d.y));
        Assert.Equal(DotType.最后一个点, output.Last().type);
        Assert.Empty(src);
    }

    [Fact]
    public void JumpBetweenTwoCloseGroupsEndsTheStrokeAtTheJump()
    {
        var output = Feed(new Check(), new List<Dot>(), D(0, 0), D(1, 0), D(2, 0), D(3, 0), D(10, 0), D(11, 0));

        var end = output.Last();
        Assert.Equal(3, end.x);
        Assert.Equal(DotType.最后一个点, end.type);
        Assert.Equal(0, end.force);
    }

    [Fact]
    public void ShortStrokes()
    {
        var check = new Check();
        // An end point alone, and a two-point stroke, give nothing.
        Assert.Empty(Feed(check, new List<Dot>(), D(5, 5, last: true)));
        Assert.Empty(Feed(check, new List<Dot>(), D(0, 0), D(1, 0, last: true)));

        // Three points: a far first point snaps onto the second with its fraction dropped.
        var output = Feed(check, new List<Dot>(), D(0, 0), D(20, 0, fx: 64), D(22, 0, last: true));
        Assert.Equal(new[] { 20, 20, 22 }, output.Select(d => d.x));
        Assert.Equal(new[] { 0, 64, 0 }, output.Select(d => d.fx));
    }
}
