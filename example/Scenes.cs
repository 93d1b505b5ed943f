// The two scenes and the prefabs, as the Unity scene files would hold them: the objects in their
// order, their scripts, the fields the inspector fills and the buttons' handlers.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Builds the assets once and the scenes on request. Objects made in the constructor are not in
/// Host.objects, because Host.building is false then, so they are never woken or shown. Objects
/// made inside a scene method join the live scene, because Host.Load sets building around the call.
/// </summary>
public class Scenes
{
    /// <summary>
    /// These are the prefabs that GameScene hands to FloodFill. Their tags "bomb", "coin" and
    /// "wall" are what Session.Screen turns into '*', '$' and '#'.
    /// </summary>
    GameObject floorTile, bomb, coin, wall;
    readonly List<GameObject> models = new List<GameObject>();
    /// <summary>
    /// Index i in models, tileSprites and floodSprites belongs to the same character, so the three
    /// lists must stay the same length and in the same order.
    /// </summary>
    readonly List<Sprite> tileSprites = new List<Sprite>(), floodSprites = new List<Sprite>();

    /// <summary>Makes the assets: prefabs and blank, named sprites. They belong to no scene.</summary>
    public Scenes()
    {
        floorTile = Prefab("floorTile", "Tile");
        floorTile.AddComponent<BoxCollider2D>();
        floorTile.AddComponent<Rigidbody2D>();
        bomb = Prefab("bomb", "bomb");
        bomb.AddComponent<AudioSource>();
        coin = Prefab("coin", "coin");
        // The coin is the only prefab whose AudioSource is given a clip here.
        coin.AddComponent<AudioSource>().clip = new AudioClip { name = "coin" };
        wall = Prefab("wall", "wall");
        // Walls are tinted half grey at full alpha; the other prefabs keep the SpriteRenderer's
        // default color.
        wall.GetComponent<SpriteRenderer>().color = new Color(0.5f, 0.5f, 0.5f, 1);
        wall.AddComponent<BoxCollider2D>();
        wall.AddComponent<AudioSource>();
        // There are ten characters, and the shop loop in GameScene also counts to 10 and reads
        // tileSprites[i]. Changing one count without the other leaves buttons without sprites or
        // throws ArgumentOutOfRangeException.
        for (int i = 0; i < 10; i++)
        {
            models.Add(Prefab("character" + i, "Untagged"));
            models[i].AddComponent<AudioSource>();
            tileSprites.Add(new Sprite { name = "tile" + i });
            floodSprites.Add(new Sprite { name = "flood" + i });
        }
    }

    /// <summary>
    /// A new dictionary is made on each read, and its methods are bound to this instance and its
    /// prefabs. Host.Load looks up the index given by Boot (0) or by SceneManager.LoadScene, and an
    /// index missing here throws KeyNotFoundException.
    /// </summary>
    public Dictionary<int, Action> Builders => new Dictionary<int, Action> { { 0, SplashScene }, { 1, GameScene } };

    /// <summary>
    /// Every prefab gets a SpriteRenderer, so each copy made from it is drawn on the screen text.
    /// </summary>
    static GameObject Prefab(string name, string tag)
    {
        GameObject go = new GameObject(name) { tag = tag };
        go.AddComponent<SpriteRenderer>();
        return go;
    }

    /// <summary>
    /// A child is shown only while all of its parents are active. For example, settingsButton is
    /// active but stays hidden from Find and FindObjectsOfType until startPanel is set active.
    /// </summary>
    static GameObject Child(string name, GameObject parent, bool active = true)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent.transform);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Listeners are added in the order given, so playButton runs ocf.play before ocf.OnPlayClick.
    /// With no actions, as for adsButton, the swatches and musicToggleButton, the button gets no
    /// listener here.
    /// </summary>
    static GameObject ButtonObject(string name, GameObject parent, bool active = true, params Action[] onClick)
    {
        GameObject go = Child(name, parent, active);
        go.AddComponent<Image>();
        Button button = go.AddComponent<Button>();
        foreach (Action call in onClick) button.onClick.AddListener(call);
        return go;
    }

    /// <summary>
    /// Unlike Child, a text starts inactive unless told otherwise. So coins, currentScore, topScore
    /// and showColorText begin hidden, and only shopText is passed true.
    /// </summary>
    static Text TextObject(string name, GameObject parent, string text, bool active = false)
    {
        Text t = Child(name, parent, active).AddComponent<Text>();
        t.text = text;
        return t;
    }

    /// <summary>
    /// The splash scene holds a single object, and its SplashScreenTimer is the only script that
    /// runs there.
    /// </summary>
    void SplashScene()
    {
        new GameObject("SplashScreen").AddComponent<SplashScreenTimer>();
    }

    void GameScene()
    {
        // Session.Screen draws 32 rows starting 15 above the camera's rounded y. At y = 20 that is
        // rows 35 down to 4, and x = 8 is the middle of columns 0 to 16.
        new GameObject("Main Camera").AddComponent<Camera>().transform.position = new Vector3(8, 20, -10);
        new GameObject("EventSystem").AddComponent<EventSystem>();

        // All the UI handler scripts sit on one object, which ColorManager gets as UiScripts.
        GameObject ui = new GameObject("UIScripts");
        ui.AddComponent<AudioSource>();
        CharacterSelection cs = ui.AddComponent<CharacterSelection>();
        OnClickFuntions ocf = ui.AddComponent<OnClickFuntions>();
        Purchaser purchaser = ui.AddComponent<Purchaser>();
        ShareApp share = ui.AddComponent<ShareApp>();

        // Host wakes, starts and updates scripts in object order and then in component order. So
        // each frame FloodFill runs before ColorManager, TapFill and the others on Game, and all
        // of them run before GameStateManager, which is made later.
        GameObject game = new GameObject("Game");
        FloodFill ff = game.AddComponent<FloodFill>();
        // The board is 17 columns by 40 rows, and Session.Screen prints columns 0 to columns - 1.
        ff.columns = 17;
        ff.rows = 40;
        ff.floorTile = floorTile;
        ff.bomb = bomb;
        ff.coin = coin;
        ff.wall = wall;
        ColorManager cm = game.AddComponent<ColorManager>();
        game.AddComponent<TapFill>();
        game.AddComponent<cameraFollow1>();
        game.AddComponent<SavaAndLoad>();
        game.AddComponent<ApplicationQuit>();
        game.AddComponent<SimpleAds>();

        GameStateManager gsm = new GameObject("GameStateManager").AddComponent<GameStateManager>();

        GameObject canvas = new GameObject("Canvas");
        canvas.AddComponent<Animator>();
        GameObject background = Child("background", canvas);
        background.AddComponent<Image>();
        GameObject startPanel = Child("startPanel", canvas, false);
        ButtonObject("settingsButton", startPanel, true, ocf.OnSettingsClick);
        // playButton sits directly under the canvas and starts hidden, so it is only clickable
        // once something sets it active.
        GameObject playButton = ButtonObject("playButton", canvas, false, ocf.play, ocf.OnPlayClick);
        GameObject helpButton = ButtonObject("HelpButton", canvas, false, ocf.OnHelpClick);
        GameObject inGame = Child("inGame", canvas, false);
        ButtonObject("pauseButton", inGame, true, ocf.OnPauseClick);
        GameObject paused = Child("paused", canvas, false);
        ButtonObject("resumeButton", paused, true, ocf.OnResumeClick);
        ButtonObject("restartButton", paused, true, ocf.OnRestartClick);

        GameObject gameOverPanel = Child("gameOverPanel", canvas, false);
        ButtonObject("replayButton", gameOverPanel, true, ocf.OnRestartClick);
        // adsButton is hidden twice over: it is inactive itself and inside the inactive
        // gameOverPanel, so both must be turned on before it shows. Its click handling comes from
        // the UnityAdsButton added to it, not from ButtonObject.
        GameObject adsButton = ButtonObject("adsButton", gameOverPanel, false);
        UnityAdsButton ads = adsButton.AddComponent<UnityAdsButton>();
        GameObject unlockColorButton = ButtonObject("unlockColorButton", gameOverPanel, false, ocf.OnUnlockColorButton);
        ButtonObject("shopButton", gameOverPanel, true, ocf.OnCharacterSelectionClick);
        ButtonObject("shareButton", gameOverPanel, true, share.shareScreen);

        GameObject shop = Child("shop", canvas, false);
        GameObject characterPanel = Child("characterPanel", shop);
        for (int i = 0; i < 10; i++)
        {
            // A C# for loop shares one variable i across all iterations. Without this copy every
            // lambda would call cs.Select(10); with it, Character3 calls cs.Select(3).
            int index = i;
            GameObject character = ButtonObject("Character" + i, characterPanel, true, () => cs.Select(index));
            Child("icon", character).AddComponent<Image>().sprite = tileSprites[i];
            Child("lock", character).AddComponent<Image>();
        }
        ButtonObject("backButton", shop, true, ocf.OnBackClick);
        GameObject shopText = TextObject("shopText", shop, "Characters", true).gameObject;

        GameObject colorPanel = Child("colorPanel", canvas, false);
        // cs.colorsInSet[j] is the swatch just added only if the list starts empty.
        for (int j = 0; j < 6; j++)
        {
            cs.colorsInSet.Add(ButtonObject("swatch" + j, colorPanel));
            Child("cover", cs.colorsInSet[j]).AddComponent<Image>();
        }
        GameObject buyButton = ButtonObject("BuyButton", colorPanel, true, purchaser.BuyMyProducts);

        GameObject settingsPanel = Child("settingsPanel", canvas, false);
        GameObject musicToggleButton = ButtonObject("musicToggleButton", settingsPanel);
        ButtonObject("settingsBackButton", settingsPanel, true, ocf.OnBackToMenuClick);
        GameObject helpPanel = Child("HelpPanel", canvas, false);
        ButtonObject("helpBackButton", helpPanel, true, ocf.OnBackToMenuClick);
        // Session.Frames calls PlayCoinsEarnedSound once in the frame that CoinsEarned first
        // becomes findable, as its animation would.
        GameObject coinsEarned = Child("CoinsEarned", canvas, false);
        coinsEarned.AddComponent<AudioSource>();
        coinsEarned.AddComponent<PlayCoinsEarnedSound>();
        Text coins = TextObject("coins", canvas, "0");
        Text currentScore = TextObject("currentScore", canvas, "0");
        Text topScore = TextObject("topScore", canvas, "TOP 0");
        GameObject showColorUnlocked = Child("showColorUnlocked", canvas, false);
        showColorUnlocked.AddComponent<Image>();
        Text showColorText = TextObject("showColorText", canvas, "");

        // These fields are filled before the builder returns, and Host.Load only wakes the objects
        // after that. So Awake, OnEnable and Start already see every reference set.
        cs.ffGo = game;
        cs.go = game;
        cs.characterPanel = characterPanel;
        cs.shopText = shopText;
        cs.tileSprites = tileSprites;
        cs.floodSprites = floodSprites;
        cs.models = models;
        cs.colorPanel = colorPanel;
        cs.BuyButton = buyButton;

        ocf.gsmGo = gsm.gameObject;
        ocf.ffGo = game;
        ocf.playButton = playButton;
        ocf.background = background;
        ocf.unlockColorButton = unlockColorButton;
        ocf.Canvas = canvas;
        ocf.musicToggleButton = musicToggleButton;
        ocf.settingsPanel = settingsPanel;
        ocf.HelpPanel = helpPanel;
        purchaser.colorPanel = colorPanel;

        cm.go = game;
        cm.showColorUnlocked = showColorUnlocked;
        cm.showColorText = showColorText;
        cm.UiScripts = ui;

        ads.go = game;
        ads.Canvas = canvas;
        ads.CoinsEarned = coinsEarned;

        // GameStateManager gets each score text twice: as the Text it writes to and as the
        // GameObject it shows or hides.
        gsm.scoreText = currentScore;
        gsm.topScoreText = topScore;
        gsm.coinsCount = coins;
        gsm.mainGameObject = game;
        gsm.coins = coins.gameObject;
        gsm.currentScore = currentScore.gameObject;
        gsm.topScore = topScore.gameObject;
        gsm.inGame = inGame;
        gsm.shop = shop;
        gsm.gameOverPanel = gameOverPanel;
        gsm.paused = paused;
        gsm.playButton = playButton;
        gsm.startPanel = startPanel;
        gsm.adsButton = adsButton;
        gsm.colorPanel = colorPanel;
        gsm.unlockColorButton = unlockColorButton;
        gsm.CoinsEarned = coinsEarned;
        gsm.HelpButton = helpButton;
    }

    /// <summary>The panels and popups whose being shown the screen reports.</summary>
    public static readonly string[] Panels =
        { "background", "startPanel", "inGame", "paused", "gameOverPanel", "shop", "colorPanel", "settingsPanel", "HelpPanel", "CoinsEarned", "showColorUnlocked" };
}
