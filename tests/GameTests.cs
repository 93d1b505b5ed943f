/*
 * Drives the game end to end through Play and Session: each test launches afresh or starts in
 * play, paints tiles, taps cells, clicks objects by name, presses keys and waits. It then checks
 * colors, sprites, the player's position, static scores and flags, which named objects exist, and
 * the lines printed by stubbed calls. The game's state is static and console output is captured
 * globally, so the tests rely on Play.Launch restoring those fields and on Play's assembly setting
 * that runs them one at a time.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class GameTests
{
    [Fact]
    public void SplashLoadsTheGameSceneAfterThreeSeconds()
    {
        Session s = Play.Launch();
        s.Wait(2.5);
        // The game scene is not loaded at 2.5 seconds, and the next half second brings the total
        // to 3, when it must be.
        Assert.Null(GameObject.Find("Game"));
        s.Wait(0.5);
        Assert.NotNull(GameObject.Find("Game"));
    }

    [Fact]
    public void TapFloodsThePlayersRegionAndTheScoreFollows()
    {
        // Playing checkers the board in palette entries 4 and 5, so tiles painted with entry 0 or
        // 1 join only each other.
        Session s = Play.Playing();
        // The player starts on (8,14), so its region is (8,14)-(8,15), and each tile painted with
        // entry 1 touches it or another of them.
        Play.Paint(0, (8, 14), (8, 15));
        Play.Paint(1, (7, 15), (7, 16), (9, 15), (9, 16));
        s.Tap(7, 15);
        foreach ((int x, int y) in new[] { (8, 14), (8, 15), (7, 15), (7, 16), (9, 15), (9, 16) })
        {
            Assert.Equal(Play.Palette(1), Play.Tile(x, y).color);
            Assert.Equal(FloodFill.floodSprite, Play.Tile(x, y).sprite);
        }
        // (7,16) and (9,16) tie for the highest row reached, and the test expects the player on
        // (7,16).
        Assert.Equal(new Vector3(7, 16, 0), Play.PlayerAt);
        Assert.Equal(3, FloodFill.currentScore);
        Assert.Equal(3, FloodFill.topScore);
        Assert.Contains("currentScore: 3", s.Screen());

        // (9,16) already has the region's color, so this tap must change nothing.
        s.Tap(9, 16);
        Assert.Equal(Play.Palette(1), Play.Tile(8, 14).color);
        Assert.Equal(new Vector3(7, 16, 0), Play.PlayerAt);
    }

    [Fact]
    public void PlayerReachesTheTopRowThroughARegionThatTouchesIt()
    {
        Session s = Play.Playing();
        // Rows 14 to 38 of column 8 join the player's tile, so choosing the color of (8,39) must
        // carry the player to the top row.
        for (int y = 14; y < 39; y++) Play.Paint(0, (8, y));
        Play.Paint(1, (8, 39));
        s.Tap(8, 39);
        Assert.Equal(39, Play.PlayerAt.y);
        Assert.Equal(FloodFill.floodSprite, Play.Tile(8, 39).sprite);
    }

    [Fact]
    public void BoardFillsFromThePaletteAndTheCameraFollowsTheClimb()
    {
        Session s = Play.Launch();
        s.Wait(3);
        Assert.Equal(17 * 40, Play.Ff.tilesObject.Count);
        Color32[] palette = Play.Ff.GetComponent<ColorManager>().colorSets[0];
        Assert.All(Play.Ff.tilesObject, t => Assert.Contains(t.GetComponent<SpriteRenderer>().color, System.Array.ConvertAll(palette, c => (Color)c)));
        Assert.All(Play.Ff.tilesObject, t => Assert.Equal("tile0", t.GetComponent<SpriteRenderer>().sprite.name));
        Assert.Equal(new Vector3(8, 14, 0), Play.PlayerAt);
        float below = Camera.main.transform.position.y - Play.PlayerAt.y;

        s = Play.Playing();
        Play.Paint(0, (8, 14), (8, 15));
        Play.Paint(1, (8, 16), (8, 17));
        // The region (8,14)-(8,15) joins (8,16)-(8,17), lifting the player three rows to 17, and
        // the camera must rise by as much.
        s.Tap(8, 16);
        Assert.Equal(17, Play.PlayerAt.y);
        Assert.Equal(below, Camera.main.transform.position.y - Play.PlayerAt.y);
    }

    [Fact]
    public void MenuShowsAfterTwoSecondsAndPlayStartsTheGame()
    {
        Session s = Play.Launch();
        // The scene loads at 3 seconds, and the menu must still be hidden 1.5 seconds later but
        // shown at 2, which makes the 5 seconds Playing waits.
        s.Wait(3);
        s.Wait(1.5);
        Assert.False(Play.Shown("playButton"));
        s.Wait(0.5);
        Assert.True(Play.Shown("playButton") && Play.Shown("startPanel") && Play.Shown("HelpButton"));
        Assert.True(s.Click("playButton"));
        Assert.False(Play.Shown("background"));
        Assert.True(GameObject.Find("Canvas").GetComponent<Animator>().GetBool("play"));
        Assert.Contains("sound: player", Play.Printed);
        Assert.True(Play.Shown("inGame") && Play.Shown("currentScore"));
        Assert.Equal(GameStateManager.GameStates.playing, GameStateManager.gameState);
    }

    [Fact]
    public void WallsSoundWhenTappedAndStopAFlood()
    {
        Session s = Play.Playing();
        Play.Paint(0, (8, 14));
        Play.Paint(1, (9, 14), (8, 15), (8, 16));
        // The wall covers (8,15), the only tile linking the player's (8,14) to (8,16).
        GameObject wall = Play.Place(Play.Ff.wall, Play.Ff.spawnedWalls, 8, 15);
        s.Tap(8, 15);
        Assert.Contains("sound: wall(Clone)", Play.Printed);
        Assert.Equal(Play.Palette(0), Play.Tile(8, 14).color);
        // Color 1 reaches (9,14) but not the walled (8,15) or (8,16) beyond it, so the player
        // stays on row 14.
        s.Tap(9, 14);
        Assert.Equal(Play.Palette(1), Play.Tile(8, 14).color);
        Assert.Equal(new Vector3(8, 14, 0), Play.PlayerAt);
        // With the wall gone, (8,15) still lacks the flood sprite, which shows the flood never
        // passed under it.
        Object.Destroy(wall);
        Assert.NotEqual(FloodFill.floodSprite, Play.Tile(8, 15).sprite);
    }

    [Fact]
    public void CoinOnTheRegionIsCollected()
    {
        Session s = Play.Playing();
        Play.Paint(0, (8, 14));
        Play.Paint(1, (8, 15));
        GameObject coin = Play.Place(Play.Ff.coin, Play.Ff.spawnedCoins, 8, 15);
        s.Tap(8, 15);
        Assert.Equal(1, FloodFill.coinsCollected);
        Assert.Contains("sound: coin", Play.Printed);
        Assert.True(coin == null);
        Assert.Empty(Play.Ff.spawnedCoins);
        Assert.Contains("coins: 1", s.Screen());
    }

    [Fact]
    public void BombOnTheRegionEndsTheRun()
    {
        Session s = Play.Playing();
        Play.Paint(0, (8, 14));
        Play.Paint(1, (8, 15));
        Play.Place(Play.Ff.bomb, Play.Ff.spawnedBombs, 8, 15);
        s.Tap(8, 15);
        Assert.Contains("sound: bomb(Clone)", Play.Printed);
        // The bomb is on (8,15), so a tile 2 units away must be pushed and one 6 units away left
        // still, which bounds the blast between those distances.
        Assert.NotEqual(Vector2.zero, Play.Tile(8, 17).GetComponent<Rigidbody2D>().velocity);
        Assert.Equal(Vector2.zero, Play.Tile(8, 21).GetComponent<Rigidbody2D>().velocity);
        Assert.Equal(GameStateManager.GameStates.gameover, GameStateManager.gameState);
        Assert.True(Play.Shown("gameOverPanel") && Play.Shown("adsButton") && Play.Shown("topScore"));
        Assert.False(Play.Shown("inGame"));
    }

    [Fact]
    public void ClimbingPastTheCheckScrollsTheBoardAndSpawnsAbove()
    {
        Session s = Play.Playing();
        // Rows 14 to 26 make up the player's region, so this tap climbs 13 rows.
        for (int y = 14; y < 27; y++) Play.Paint(0, (8, y));
        Play.Paint(1, (8, 27));
        GameObject low = Play.Place(Play.Ff.coin, Play.Ff.spawnedCoins, 0, 16);
        Play.Place(Play.Ff.wall, Play.Ff.spawnedWalls, 0, 5); // over a tile in a row that the climb removes
        s.Tap(8, 27);
        Assert.Equal(27, Play.PlayerAt.y);
        // The 53 rows are 40 + 13, yet the board keeps 17 x 40 tiles: rows 0 to 12 are dropped and
        // rows 40 to 52 added.
        Assert.Equal(53, Play.Ff.rows);
        Assert.Equal(17 * 40, Play.Ff.tilesObject.Count);
        Assert.Equal(13, Play.Ff.tilesObject.Min(t => t.transform.position.y));
        Assert.Equal(52, Play.Ff.tilesObject.Max(t => t.transform.position.y));
        // The coin on row 16 goes too, though that row remains on the board.
        Assert.True(low == null);
        var spawned = Play.Ff.spawnedBombs.Concat(Play.Ff.spawnedCoins).Concat(Play.Ff.spawnedWalls).ToList();
        // Only the total of 19 is checked, with all items at row 39 or above and no two sharing a
        // position.
        Assert.Equal(3 + 7 + 9, spawned.Count);
        Assert.All(spawned, go => Assert.True(go.transform.position.y >= 39));
        Assert.Equal(spawned.Count, spawned.Select(go => go.transform.position).Distinct().Count());

        // Each climb of as many rows spawns as many items: the counts don't grow with height.
        Play.Clear();
        // Clear removed the first batch, and this climb from 27 to 40 is again 13 rows, so 19
        // items must reappear.
        for (int y = 27; y < 40; y++) Play.Paint(0, (8, y));
        Play.Paint(1, (8, 40));
        s.Tap(8, 40);
        Assert.Equal(40, Play.PlayerAt.y);
        Assert.Equal(3 + 7 + 9, Play.Ff.spawnedBombs.Count + Play.Ff.spawnedCoins.Count + Play.Ff.spawnedWalls.Count);
    }

    [Fact]
    public void PauseResumeAndTheMenuPanels()
    {
        Session s = Play.Playing();
        s.Click("pauseButton");
        Assert.True(Play.Shown("paused"));
        Assert.False(Play.Ff.GetComponent<TapFill>().enabled);
        s.Click("resumeButton");
        Assert.True(Play.Shown("inGame") && !Play.Shown("paused"));
        s = Play.Launch();
        s.Wait(5);
        s.Click("settingsButton");
        Assert.True(Play.Shown("settingsPanel"));
        s.Click("settingsBackButton");
        // Opening help right after settings' back button checks that the back button closed the
        // settings panel.
        s.Click("HelpButton");
        Assert.True(Play.Shown("HelpPanel") && !Play.Shown("settingsPanel"));
        s.Click("helpBackButton");
        Assert.False(Play.Shown("HelpPanel"));
    }

    [Fact]
    public void RestartReloadsTheSceneAndKeepsTopAndCoins()
    {
        Session s = Play.Playing();
        // Statics set before the restart must survive the reload and show as TOP 7 and 5.
        FloodFill.topScore = 7;
        FloodFill.coinsCollected = 5;
        FloodFill before = Play.Ff;
        s.Click("pauseButton");
        s.Click("restartButton");
        Assert.NotSame(before, Play.Ff);
        Assert.Equal(new Vector3(8, 14, 0), Play.PlayerAt);
        GameStateManager gsm = GameObject.Find("GameStateManager").GetComponent<GameStateManager>();
        Assert.Equal("TOP 7", gsm.topScoreText.text);
        Assert.Equal("5", gsm.coinsCount.text);
    }

    [Fact]
    public void EscapePausesPlayAndQuitsFromPauseAndTheMenuAndSaves()
    {
        Session s = Play.Playing();
        Input.Hold("escape");
        s.Wait(0);
        s.Key("escape"); // still held: one press
        Assert.False(s.Closed);
        Assert.True(Play.Shown("paused"));
        // From pause, escape closes the game, and closing writes playerInfo.dat to the persistent
        // folder.
        s.Key("escape");
        Assert.True(s.Closed);
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "playerInfo.dat")));
        s = Play.Launch();
        s.Wait(5);
        s.Key("escape");
        Assert.True(s.Closed);
        s = Play.Playing();
        s.Click("pauseButton");
        s.Click("restartButton");
        // After a restart from pause, escape must close the game rather than pause it.
        s.Key("escape");
        Assert.True(s.Closed);
    }

    [Fact]
    public void ProgressIsSavedOnLeavingAndLoadedAtTheNextStart()
    {
        Session s = Play.Playing();
        Assert.True(Play.Shown("HelpButton"));
        FloodFill.topScore = 12;
        FloodFill.coinsCollected = 34;
        CharacterSelection.currentlyPlayingIndex = 2;
        CharacterSelection.isUnlocked[2] = true;
        CharacterSelection.isColorUnlocked[40] = true;
        GameStateManager.countNumberOfPlays = 5;
        s.Close();
        // Reusing the folder keeps the file written by Close while Launch resets every static
        // field, so the values checked next come only from that file.
        s = Play.Launch(Application.persistentDataPath);
        s.Wait(5);
        Assert.Equal(12, FloodFill.topScore);
        Assert.Equal(34, FloodFill.coinsCollected);
        Assert.Equal(2, CharacterSelection.selectionIndex);
        Assert.True(CharacterSelection.isUnlocked[2] && CharacterSelection.isColorUnlocked[40]);
        // A saved play count of 5 reads 6 after this start.
        Assert.Equal(6, GameStateManager.countNumberOfPlays);
        Assert.Equal("tile2", Play.Tile(0, 0).sprite.name);
        s.Click("playButton");
        Assert.False(Play.Shown("HelpButton"));
    }

    [Fact]
    public void RewardedAdGivesCoinsOnlyWhenFinished()
    {
        Session s = Play.Playing();
        Play.GameOver(s);
        Assert.True(s.Click("adsButton"));
        Assert.Contains("ad: rewardedVideo played", Play.Printed);
        // Coins start at 0 on a fresh launch, so 60 is the reward for one finished ad.
        Assert.Equal(60, FloodFill.coinsCollected);
        Assert.Contains("sound: CoinsEarned", Play.Printed);
        Assert.Equal(GameStateManager.GameStates.adWatched, GameStateManager.gameState);
        Assert.False(Play.Shown("adsButton"));
        Assert.True(Play.Shown("CoinsEarned"));

        // HandleShowResult is non-public, and reflection lets the test feed it Failed and Skipped
        // directly.
        MethodInfo handle = typeof(UnityAdsButton).GetMethod("HandleShowResult", BindingFlags.Instance | BindingFlags.NonPublic);
        s = Play.Playing();
        Play.GameOver(s);
        UnityAdsButton button = GameObject.Find("adsButton").GetComponent<UnityAdsButton>();
        // Failed keeps the game-over state, while Skipped moves to adWatched like a finished ad
        // but pays nothing.
        handle.Invoke(button, new object[] { ShowResult.Failed });
        Assert.Equal(GameStateManager.GameStates.gameover, GameStateManager.gameState);
        handle.Invoke(button, new object[] { ShowResult.Skipped });
        Assert.Equal(GameStateManager.GameStates.adWatched, GameStateManager.gameState);
        Assert.Equal(0, FloodFill.coinsCollected);
    }

    [Fact]
    public void InterstitialPlaysWhenTheGameSceneStarts()
    {
        Session s = Play.Launch();
        s.Wait(2);
        Assert.DoesNotContain("ad: video played", Play.Printed);
        // One more second makes 3 in all, when the scene loads, and the video ad must have played
        // by then.
        s.Wait(1);
        Assert.Contains("ad: video played", Play.Printed);
    }

    [Fact]
    public void UnlockColorTakesHundredCoinsAndShowsTheDrawnColor()
    {
        Session s = Play.Playing();
        FloodFill.coinsCollected = 99;
        Play.GameOver(s);
        // 99 coins is one short of the 100 price, so no unlock button shows.
        Assert.False(Play.Shown("unlockColorButton"));
        FloodFill.coinsCollected = 100;
        // Clearing every color flag makes the one raised by the click the only true entry, which
        // proves a single color was drawn.
        System.Array.Fill(CharacterSelection.isColorUnlocked, false);
        s.Wait(0.1);
        Assert.True(s.Click("unlockColorButton"));
        Assert.Equal(0, FloodFill.coinsCollected);
        Assert.Equal(1, CharacterSelection.isColorUnlocked.Count(owned => owned));
        Assert.StartsWith("New Color Unlocked in ", GameObject.Find("showColorText").GetComponent<Text>().text);
        Assert.True(Play.Shown("showColorUnlocked"));
        // The 100 coins are spent, leaving 0, so the button can't be clicked again.
        Assert.False(s.Click("unlockColorButton"));
        s.Wait(3);
        Assert.False(Play.Shown("showColorUnlocked") || Play.Shown("showColorText"));

        // With every color owned, a paid click shows the retry message instead.
        System.Array.Fill(CharacterSelection.isColorUnlocked, true);
        FloodFill.coinsCollected = 100;
        s.Wait(0.1);
        Assert.True(s.Click("unlockColorButton"));
        Assert.Equal("Already Unlocked, Try Again", GameObject.Find("showColorText").GetComponent<Text>().text);
    }

    [Fact]
    public void ShopShowsLockedColorsAndUnlocksACompleteSet()
    {
        Session s = Play.Playing();
        Play.GameOver(s);
        // Flags run 6 per set, so flag 18 (3 x 6 + 0) is set 3's first color: swatch0's child
        // image must be transparent while swatch1's stays opaque.
        CharacterSelection.isColorUnlocked[18] = true;
        s.Click("shopButton");
        Assert.True(Play.Shown("shop"));
        Assert.Equal(0, GameObject.Find("Character0").transform.GetChild(1).GetComponent<Image>().color.a);
        Assert.Equal(1, GameObject.Find("Character1").transform.GetChild(1).GetComponent<Image>().color.a);
        s.Click("Character3");
        Assert.True(Play.Shown("colorPanel"));
        Assert.Equal((Color)Play.Ff.GetComponent<ColorManager>().colorSets[3][1], GameObject.Find("swatch1").GetComponent<Image>().color);
        Assert.Equal(0, GameObject.Find("swatch0").transform.GetChild(0).GetComponent<Image>().color.a);
        Assert.Equal(1, GameObject.Find("swatch1").transform.GetChild(0).GetComponent<Image>().color.a);
        s.Click("backButton");
        Assert.Equal(GameStateManager.GameStates.gameover, GameStateManager.gameState);
        Assert.Equal(0, CharacterSelection.selectionIndex);

        // Flags 18 to 23 complete set 3, so clicking Character3 now unlocks it and moves tiles,
        // flood sprite and colors to set 3.
        for (int i = 18; i < 24; i++) CharacterSelection.isColorUnlocked[i] = true;
        s.Click("shopButton");
        s.Click("Character3");
        Assert.True(CharacterSelection.isUnlocked[3]);
        Assert.Equal(3, CharacterSelection.currentlyPlayingIndex);
        Assert.Equal("tile3", Play.Tile(0, 0).sprite.name);
        Assert.Equal("flood3", FloodFill.floodSprite.name);
        Assert.Contains(Play.Tile(0, 0).color, System.Array.ConvertAll(Play.Ff.GetComponent<ColorManager>().colorSets[3], c => (Color)c));

        Play.GameOver(s);
        s.Click("shopButton");
        s.Click("Character0");
        Assert.True(CharacterSelection.isUnlocked[0]);
        Assert.Equal("tile0", Play.Tile(0, 0).sprite.name);
    }

    [Fact]
    public void PurchaseIsUnpaidUntilTheStoreApprovesIt()
    {
        Session s = Play.Playing();
        Play.GameOver(s);
        s.Click("shopButton");
        s.Click("Character2");
        // The store stub declines every purchase and prints the product id, so sun leaves
        // character 2 locked.
        s.Click("BuyButton");
        Assert.Contains("store: sun not paid", Play.Printed);
        Assert.False(CharacterSelection.isUnlocked[2]);
        // ApproveForTest hands the purchase straight to the game's listener, which must unlock
        // character 2 and close the panel.
        UnityPurchasing.ApproveForTest("sun");
        Assert.True(CharacterSelection.isUnlocked[2]);
        Assert.False(Play.Shown("colorPanel"));
        // Carriage returns are stripped so the line-end check holds where lines end with CRLF.
        Assert.EndsWith("sound: UIScripts\n", Play.Printed.Replace("\r", ""));
    }

    [Fact]
    public void ShareWritesAPngAndStartsASendIntent()
    {
        Session s = Play.Playing();
        FloodFill.topScore = 9;
        Play.GameOver(s);
        s.Click("shareButton");
        string png = Path.Combine(Application.persistentDataPath, "MyImage.png");
        // The file must begin with the first four bytes of the PNG signature, as the Texture2D
        // stub writes it.
        Assert.Equal(new byte[] { 137, 80, 78, 71 }, File.ReadAllBytes(png).Take(4));
        Assert.Contains("action=ACTION_SEND; EXTRA_STREAM=file://" + png + "; type=image/jpeg", Play.Printed);
        // The share text carries a current score of 1 and the top score of 9 set above.
        Assert.Contains("My Score 1 My top Score 9", Play.Printed);
    }
}
