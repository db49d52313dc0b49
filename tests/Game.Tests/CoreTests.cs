using A;
using Xunit;

// The lockstep random source and the integer clamp: the parts of Global that read no table.
public class CoreTests
{
    [Fact]
    public void NetRandomReplaysTheSameDrawsFromTheSameSeedWhateverElseDraws()
    {
        Global.NetRandom.seed = 12345;
        int[] first = { Global.NetRandom.Range(0, 1000, "a"), Global.NetRandom.Range(0, 1000, "b"), Global.NetRandom.Range(0, 1000, "c") };
        XP firstValue = Global.NetRandom.GetValue("d");

        // The other peer: same seed, with unrelated use of the engine's generator in between.
        Global.NetRandom.seed = 12345;
        UnityEngine.Random.seed = 99;
        int a = Global.NetRandom.Range(0, 1000, "a");
        UnityEngine.Random.Range(0, 1000);
        int b = Global.NetRandom.Range(0, 1000, "b");
        UnityEngine.Random.seed = 7;
        int c = Global.NetRandom.Range(0, 1000, "c");
        Assert.Equal(first, new[] { a, b, c });
        Assert.Equal(firstValue, Global.NetRandom.GetValue("d"));
        Assert.True(first[0] != first[1] || first[1] != first[2]);
    }

    [Fact]
    public void ClampIAppliesTheLowerBoundLast()
    {
        Assert.Equal(5, Global.Math.ClampI(5, 0, 10));
        Assert.Equal(0, Global.Math.ClampI(-3, 0, 10));
        Assert.Equal(10, Global.Math.ClampI(42, 0, 10));
        Assert.Equal(4, Global.Math.ClampI(7, 4, 2));
    }

    private sealed class Box
    {
        public int Prepared, Reset;
    }

    private sealed class BoxPool : Pool<Box>
    {
        public int Made;
        public BoxPool(int startSize) : base(startSize) { }
        public override Box Create() { Made++; return new Box(); }
        public override void Prepare(Box obj) { obj.Prepared++; }
        public override void Reset(Box obj) { obj.Reset++; }
    }

    // The pools the world draws its elements from: the last returned item is handed out first,
    // Fill tops the spare items up to the start size, and an empty pool makes a new one.
    [Fact]
    public void PoolReusesTheLastReturnedItemAndFillsToItsStartSize()
    {
        BoxPool pool = new BoxPool(2);
        pool.Fill();
        Assert.Equal(2, pool.Made);
        Box a = pool.Get();
        pool.Get();
        Box c = pool.Get();
        Assert.Equal(3, pool.Made);
        Assert.Equal(1, a.Prepared);

        pool.Return(a);
        pool.Return(c);
        Assert.Same(c, pool.Get());
        Assert.Equal((2, 1), (c.Prepared, c.Reset));
        Assert.Same(a, pool.Get());
        Assert.Equal(3, pool.Made);
        pool.Fill();
        Assert.Equal(5, pool.Made);
    }
}
