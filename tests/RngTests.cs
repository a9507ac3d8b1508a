using System.Collections.Generic;
using System.Linq;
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

    [Fact]
    public void ShuffleCanLeaveAPairInItsOrder()
    {
        // The list shuffle draws from the game's random source; any order can come out, the one it had included.
        Career.Start();
        RNG random = Game.instance.Random;
        int seed = random.GetSeed();
        var orders = new HashSet<string>();
        for (int s = 0; s < 20; s++)
        {
            random.SetSeed(s);
            var pair = new List<int> { 1, 2 };
            pair.Shuffle();
            orders.Add(string.Join(",", pair));
        }
        random.SetSeed(seed);
        Assert.Equal(new[] { "1,2", "2,1" }, orders.OrderBy(o => o));
    }
}
