/*
 * Turns an Escape key press into a pause while playing, and quits the application from the paused,
 * game-over, menu or ad-watched states. In the shop or replay states the key does nothing.
 */
using UnityEngine;

public class ApplicationQuit : MonoBehaviour
{

    // Update is called once per frame

    void Update ()
    {

        if (Input.GetKeyDown("escape"))
        {
            if (GameStateManager.gameState == GameStateManager.GameStates.playing)
            {
                GameStateManager.gameState = GameStateManager.GameStates.paused;
            }
            else if (GameStateManager.gameState == GameStateManager.GameStates.paused ||
                GameStateManager.gameState == GameStateManager.GameStates.gameover|| 
                GameStateManager.gameState == GameStateManager.GameStates.inMenu ||
                GameStateManager.gameState == GameStateManager.GameStates.adWatched)
            {
                Application.Quit();
            }

        }
    }
}
