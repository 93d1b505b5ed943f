using UnityEngine;
using Xunit;

public class JobTests
{
    [Fact]
    public void SplashLoadsTheGameSceneAfterThreeSeconds()
    {
        Session s = Play.Launch();
        s.Wait(2.5);
        Assert.Null(GameObject.Find("Game"));
        s.Wait(0.5);
        Assert.NotNull(GameObject.Find("Game"));
    }

    [Fact]
    public void TapFloodsThePlayersRegionAndTheScoreFollows()
    {
        Session s = Play.Playing();
        Play.Paint(0, (8, 14), (8, 15));
        Play.Paint(1, (7, 15), (7, 16), (9, 15), (9, 16));
        s.Tap(7, 15);
        foreach ((int x, int y) in new[] { (8, 14), (8, 15), (7, 15), (7, 16), (9, 15), (9, 16) })
        {
            Assert.Equal(Play.Palette(1), Play.Tile(x, y).color);
            Assert.Equal(FloodFill.floodSprite, Play.Tile(x, y).sprite);
        }
        Assert.Equal(new Vector3(7, 16, 0), Play.PlayerAt);
        Assert.Equal(3, FloodFill.currentScore);
        Assert.Equal(3, FloodFill.topScore);
        Assert.Contains("currentScore: 3", s.Screen());
    }

    [Fact]
    public void PlayerReachesTheTopRowThroughARegionThatTouchesIt()
    {
        Session s = Play.Playing();
        for (int y = 14; y < 39; y++) Play.Paint(0, (8, y));
        Play.Paint(1, (8, 39));
        s.Tap(8, 39);
        Assert.Equal(39, Play.PlayerAt.y);
        Assert.Equal(FloodFill.floodSprite, Play.Tile(8, 39).sprite);
    }
}
