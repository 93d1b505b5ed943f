/*
 * Acts as the central screen switcher. A static gameState can be set by any script, and each frame
 * Update copies FloodFill's static score, top score and coin totals into UI labels. It then shows
 * or hides the panels for the current state and enables or disables the TapFill input component.
 * Because visibility is reapplied every frame, other scripts change screens by assigning gameState
 * rather than toggling these panels directly. Start forces the menu state and reveals the play
 * button, start panel and help button after a two-second delay.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Collections;

public class GameStateManager : MonoBehaviour {

    /// <summary>
    /// These states are read by the Update switch below; ApplicationQuit, OnClickFuntions and
    /// UnityAdsButton also assign gameState.
    /// </summary>
    public enum GameStates { playing, paused, gameover, adWatched, inShop, inMenu, replay};
    /// <summary>
    /// These are static, so they persist across scene reloads; Start resets all three to inMenu.
    /// prevGameState is where OnClickFuntions.OnBackClick returns, and UnityAdsButton sets it to
    /// adWatched.
    /// </summary>
    public static GameStates currentGameState;
    public static GameStates gameState;
    public static GameStates prevGameState;
    /// <summary>
    /// Starts at 1; SavaAndLoad.Load restores it and adds one on each load.
    /// </summary>
    public static int countNumberOfPlays = 1;


    /// <summary>
    /// These hold the last values written to the labels, so text is rebuilt only when a value
    /// changes rather than on every frame.
    /// </summary>
    int Oldscore = 0;
    int OldTopScore = 0;
    int OldCoinsAmount = 0;

    public bool isPaused;
    public Text scoreText;
    public Text topScoreText;
    public Text coinsCount;
    public GameObject mainGameObject;

    public GameObject coins;
    public GameObject currentScore;
    public GameObject topScore;
    public GameObject inGame;
    public GameObject shop;
    public GameObject gameOverPanel;
    public GameObject paused;
    public GameObject playButton;
    public GameObject startPanel;
    public GameObject adsButton;
    public GameObject colorPanel;
    public GameObject unlockColorButton;
    public GameObject CoinsEarned;
    public GameObject HelpButton;
    /// <summary>
    /// TapFill from mainGameObject, enabled only in the playing state so board taps are handled
    /// only during play.
    /// </summary>
    TapFill tf;

    // Use this for initialization
    void Start ()
    {
        gameState = GameStates.inMenu;
        tf = mainGameObject.GetComponent<TapFill>();
        currentGameState = gameState;
        prevGameState = gameState;
        // The delayed reveal runs once, and the inMenu case never touches these three objects, so
        // they stay as the coroutine leaves them.
        StartCoroutine(delay(2f));

    }

    IEnumerator delay(float sec)
    {
        yield return new WaitForSeconds(sec);
        playButton.SetActive(true);
        startPanel.SetActive(true);
        HelpButton.SetActive(true);

    }

    // Update is called once per frame
    void Update()
    {
        
        //Current Score
        if (FloodFill.currentScore > 0 && FloodFill.currentScore != Oldscore)
        {
         
            // Skipped while the score is zero or negative (a restart sets -14), so the label keeps
            // its last text until a positive score arrives.
            scoreText.text = string.Empty + FloodFill.currentScore.ToString();
            Oldscore = FloodFill.currentScore;
        }

        //Top Score
        if (FloodFill.topScore != OldTopScore)
        {

            // OldTopScore starts at 0, so a top score of 0 never rewrites the label, while a
            // loaded top score of 25 shows "TOP 25" on the first frame.
            topScoreText.text = "TOP " + FloodFill.topScore.ToString();
            OldTopScore = FloodFill.topScore;
        }

        //Coins count
        if (FloodFill.coinsCollected != OldCoinsAmount)
        {

            coinsCount.text = string.Empty + FloodFill.coinsCollected.ToString();
            OldCoinsAmount = FloodFill.coinsCollected;
        }


        // Objects a case does not mention keep whatever the previous case left; for example,
        // inShop leaves currentScore and topScore as they were.
        switch (gameState)
        {

            case GameStates.playing:
                CoinsEarned.SetActive(false);
                inGame.SetActive(true);
                coins.SetActive(true);
                currentScore.SetActive(true);
                topScore.SetActive(false);
                
                paused.SetActive(false);
                shop.SetActive(false);
                gameOverPanel.SetActive(false);
                isPaused = false;
                tf.enabled = true;
                
                playButton.SetActive(false);

                startPanel.SetActive(false);
                colorPanel.SetActive(false);

                // The help button shows during play while the counter is below 6: a loaded value
                // of 5 still shows it, and 6 hides it.
                if (countNumberOfPlays < 6)
                    HelpButton.SetActive(true);
                else
                    HelpButton.SetActive(false);

                break;
            case GameStates.paused:
                CoinsEarned.SetActive(false);
                isPaused = true;
                paused.SetActive(true);
                coins.SetActive(false);
                currentScore.SetActive(false);
                topScore.SetActive(false);
                inGame.SetActive(false);
                shop.SetActive(false);
                gameOverPanel.SetActive(false);
                tf.enabled = false;
                
                playButton.SetActive(false);
                HelpButton.SetActive(false);
                break;

            case GameStates.gameover:

                // The 100-coin threshold matches what OnClickFuntions.OnUnlockColorButton deducts,
                // so the unlock button appears only when that purchase can go through.
                if (FloodFill.coinsCollected >= 100)
                    unlockColorButton.SetActive(true);
                else
                    unlockColorButton.SetActive(false);
                CoinsEarned.SetActive(false);
                gameOverPanel.SetActive(true);
                adsButton.SetActive(true);
                
                coins.SetActive(true);
                currentScore.SetActive(true);
                topScore.SetActive(true);
                paused.SetActive(false);
                inGame.SetActive(false);
                colorPanel.SetActive(false);
                shop.SetActive(false);
                tf.enabled = false;
                
                playButton.SetActive(false);
                HelpButton.SetActive(false);
                break;

            // This is the same screen as gameover, but adsButton is hidden so the ad can't be
            // started again from here. CoinsEarned is left alone, so the banner UnityAdsButton
            // turns on stays visible.
            case GameStates.adWatched:
                if (FloodFill.coinsCollected >= 100)
                    unlockColorButton.SetActive(true);
                else
                    unlockColorButton.SetActive(false);
                gameOverPanel.SetActive(true);
                coins.SetActive(true);
                currentScore.SetActive(true);
                topScore.SetActive(true);
                paused.SetActive(false);
                inGame.SetActive(false);
                shop.SetActive(false);
                tf.enabled = false;
                colorPanel.SetActive(false);
                adsButton.SetActive(false);
                playButton.SetActive(false);
                HelpButton.SetActive(false);
                break;

            // On the shop screen only shop and coins are forced visible; the score labels,
            // colorPanel and startPanel keep their previous state.
            case GameStates.inShop:
                CoinsEarned.SetActive(false);
                shop.SetActive(true);
                coins.SetActive(true);

                paused.SetActive(false);
                gameOverPanel.SetActive(false);
                inGame.SetActive(false);
                playButton.SetActive(false);
                tf.enabled = false;
                HelpButton.SetActive(false);
                break;

            // playButton, startPanel and HelpButton are not set here; Start's delay coroutine and
            // the playing case control them.
            case GameStates.inMenu:
                CoinsEarned.SetActive(false);
                paused.SetActive(false);
                gameOverPanel.SetActive(false);
                inGame.SetActive(false);
                shop.SetActive(false);
                coins.SetActive(false);
                currentScore.SetActive(false);
                topScore.SetActive(false);
                tf.enabled = false;
                break;
            // Hides exactly what inMenu hides and touches nothing else.
            case GameStates.replay:
                CoinsEarned.SetActive(false);
                paused.SetActive(false);
                gameOverPanel.SetActive(false);
                inGame.SetActive(false);
                shop.SetActive(false);
                coins.SetActive(false);
                currentScore.SetActive(false);
                topScore.SetActive(false);
                tf.enabled = false;
                break;
        }
        
    }
}
