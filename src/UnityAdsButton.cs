/*
 * Drives a rewarded-video button. Each frame it enables the attached Button only while the
 * rewardedVideo placement is ready, a click shows that placement, and the result callback grants
 * coins and moves the game to the adWatched state.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;



[RequireComponent(typeof(Button))]
public class UnityAdsButton : MonoBehaviour
{
    private Button _button;
    public static bool AdIsReady;
    public string zoneId;
    public GameObject AdsPanel;
    public GameObject go;
    public GameObject Canvas;
    public GameObject CoinsEarned;
    



    void Awake()
    {
        
    }

    void Start()
    {
        _button = GetComponent<Button>();

        if (_button)
        {
            
            // The listener is added in code, so the button needs no onClick entry in the editor.
            _button.onClick.AddListener(() => ShowAdPlacement());
            
        }
    }

    void Update()
    {
        if (_button)
        {
            if (string.IsNullOrEmpty(zoneId))
            {
                // A blank zoneId is set to null; the readiness and show calls use the fixed
                // rewardedVideo placement instead.
                zoneId = null;
            }
            _button.interactable = Advertisement.IsReady("rewardedVideo");

        }
    }
    


    private void ShowAdPlacement()
    {
        if (string.IsNullOrEmpty(zoneId))
        {
            zoneId = null;
        }
        ShowOptions options = new ShowOptions();
        options.resultCallback = HandleShowResult;
        
        // Checked again because readiness can change between the frame that enabled the button and
        // the click.
        if (Advertisement.IsReady("rewardedVideo"))
        {
            Advertisement.Show("rewardedVideo", options);
        }
    }



    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            // Finished pays 60 coins, so 50 becomes 110 and clears the 100-coin color unlock
            // threshold; it also shows the CoinsEarned banner.
            case ShowResult.Finished:
                FloodFill.coinsCollected += 60;
                CoinsEarned.SetActive(true);
                GameStateManager.gameState = GameStateManager.GameStates.adWatched;
                // prevGameState is set as well, so OnBackClick from the shop returns to adWatched
                // rather than gameover.
                GameStateManager.prevGameState = GameStateManager.GameStates.adWatched;
                break;
            case ShowResult.Skipped:
                GameStateManager.gameState = GameStateManager.GameStates.adWatched;
                GameStateManager.prevGameState = GameStateManager.GameStates.adWatched;
                break;
            // A failed show leaves the state unchanged, so the game-over screen and ad button
            // remain.
            case ShowResult.Failed:

                break;
        }
    }
}
