/*
 * Holds the handlers that UI buttons call. Most play a click sound from this object's AudioSource,
 * then switch GameStateManager.gameState, toggle a panel, reload scene 1 or spend coins. Start
 * caches GameStateManager, FloodFill and ColorManager from the assigned objects, so handlers that
 * use gsm or cm rely on Start having run.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class OnClickFuntions : MonoBehaviour {


    public GameObject gsmGo;
    GameStateManager gsm;
    public GameObject ffGo;
    FloodFill ff;
    public GameObject playButton;
    public GameObject background;
    public GameObject unlockColorButton;
    public GameObject Canvas;
    ColorManager cm;
    public GameObject musicToggleButton;
    public GameObject settingsPanel;
    public GameObject HelpPanel;

    public static bool MusicOn = true;
    


    /// <summary>
    /// Starts the intro: it shows the play button, hides the background, sets the Canvas animator's
    /// play flag and starts the audio on FloodFill's static player.
    /// </summary>
    public void play()
    {

        playButton.SetActive(true);
        background.SetActive(false);
        Canvas.GetComponent<Animator>().SetBool("play", true);
        FloodFill.player.GetComponent<AudioSource>().Play();



    }


    // Use this for initialization
    void Start ()
    {
        gsm = gsmGo.GetComponent<GameStateManager>();
        ff = ffGo.GetComponent<FloodFill>();
        cm = ffGo.GetComponent<ColorManager>();
        
    }
    /// <summary>
    /// Ignored when already paused; GameStateManager applies the paused screen on its next Update.
    /// </summary>
    public void OnPauseClick()
    { if (!gsm.isPaused) {
            PlayUIAudio();
            GameStateManager.gameState = GameStateManager.GameStates.paused;
        }
    }

    public void OnSettingsClick()
    {
        PlayUIAudio();
        settingsPanel.SetActive(true);
        
    }

    public void OnHelpClick()
    {
        PlayUIAudio();
        HelpPanel.SetActive(true);

    }

    public void OnPlayClick ()
    {
        PlayUIAudio();
        GameStateManager.gameState = GameStateManager.GameStates.playing;
   }

	public void OnRestartClick ()
    {
        // currentScore is static and survives the reload, so the reloaded scene starts counting
        // from -14.
        FloodFill.currentScore = -14;
        PlayUIAudio();
        SceneManager.LoadScene(1);
    }

    /// <summary>
    /// Performs the same reset and reload as OnRestartClick, then hands the given player object to
    /// FloodFill.setPlayer.
    /// </summary>
    public void OnRestartLevel(GameObject player)
    {
        FloodFill.currentScore = -14;
        PlayUIAudio();
        SceneManager.LoadScene(1);
        ff.setPlayer(player);
    }

    public void OnCharacterSelectionClick()
    {
        PlayUIAudio();
        GameStateManager.gameState = GameStateManager.GameStates.inShop;
    }

    public void OnResumeClick()
    {
        PlayUIAudio();
        GameStateManager.gameState = GameStateManager.GameStates.playing;
    }

    public void OnBackClick()
    {
        
        
        PlayUIAudio();
        // Cancels an unconfirmed shop choice by resetting all three selection indices to the one
        // in play, then returns to prevGameState (adWatched after a rewarded ad).
        CharacterSelection.selectionIndex = CharacterSelection.currentlyPlayingIndex;
        CharacterSelection.selectedTileSprite = CharacterSelection.currentlyPlayingIndex;
        CharacterSelection.selectedFloodTileSprite = CharacterSelection.currentlyPlayingIndex;
        GameStateManager.gameState = GameStateManager.prevGameState;
  
    }


    public void OnBackToMenuClick()
    {
        PlayUIAudio();
        // Closes both overlay panels, whichever one is open.
        settingsPanel.SetActive(false);
        HelpPanel.SetActive(false);
    }



    public void OnUnlockColorButton()
    {
        PlayUIAudio();
        // For example, 130 coins becomes 30 and a random color is picked; with 99 coins only the
        // click sound plays.
        if (FloodFill.coinsCollected >= 100)
        {
            FloodFill.coinsCollected -= 100;
            cm.getRandomColorFromAll();
            // The button stays disabled for three seconds via wait, so repeated taps can't spend
            // another 100 coins within that window.
            unlockColorButton.GetComponent<Button>().interactable = false;
            StartCoroutine(wait(3));
        }

         
    }


    private IEnumerator wait(float sec)
    {
        yield return new WaitForSeconds(sec);
        unlockColorButton.GetComponent<Button>().interactable = true;

    }

    private void PlayUIAudio()
    {
        GetComponent<AudioSource>().Play();
    }
}
