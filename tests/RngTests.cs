using Xunit;

// The game's own random source (RNG.cs): saved seeds must replay the same career.
public class RngTests
{
    [Fact]
    public void SameSeedGivesSameDrawsWithinInclusiveBounds()
    {
        var a = new RNG(1234);
        var b = new RNG(1234);
        bool sawMax = false;
        for (int i = 0; i < 200; i++)
        {
            int x = a.GetRand(3, 6);
            Assert.Equal(x, b.GetRand(3, 6));
            Assert.InRange(x, 3, 6);
            sawMax |= x == 6;
        }
        Assert.True(sawMax);
        Assert.Equal(1234 + 200, a.GetSeed());
    }
}
