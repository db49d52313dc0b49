using System;
using A;
using Xunit;

// XP is the fixed-point number every rule of the game computes with; its callers reach the
// operators under the names C, D, E, F, G, H.
public class XPTests
{
    [Fact]
    public void ArithmeticUnderTheCallersNames()
    {
        XP a = XP.D(1.5), b = XP.D(2);
        Assert.Equal(3.0, XP.C(a, b).ToDouble());
        Assert.Equal(0.75, XP.D(a, b).ToDouble());
        Assert.Equal(3.5, XP.E(a, b).ToDouble());
        Assert.Equal(-0.5, XP.F(a, b).ToDouble());
        Assert.Equal(-1.5, XP.D(a).ToDouble());
    }

    [Fact]
    public void ComparisonsUnderTheCallersNames()
    {
        XP one = XP.D(1), two = XP.D(2);
        Assert.True(XP.G(one, two));
        Assert.False(XP.G(two, two));
        Assert.True(XP.H(two, one));
        Assert.True(XP.IsLessOrEqual(two, two));
        Assert.True(XP.IsGreaterOrEqual(two, one));
        Assert.True(XP.IsEqual(XP.D(0.5), XP.D(1.0 / 2)));
        Assert.True(XP.IsNotEqual(one, two));
    }

    [Fact]
    public void ConversionsRoundToTheNearestStepAndShiftDown()
    {
        Assert.Equal(26, XP.D(0.1).iValue);
        Assert.Equal(-2, XP.D(-1.5).ToInt());
        Assert.Equal(1, XP.C(XP.D(1.99)));
    }

    [Fact]
    public void DivisionByZeroThrows()
    {
        Assert.Throws<DivideByZeroException>(() => XP.D(XP.D(1), XP.D(0)));
    }
}
