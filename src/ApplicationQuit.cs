using UnityEngine;

public class ApplicationQuit : MonoBehaviour
{

    // Update is called once per frame

    void Update ()
    {

        if (Input.GetKey("escape"))
        {
            if (GameStateManager.gameState == GameStateManager.GameStates.playing)
            {
                GameStateManager.gameState = GameStateManager.GameStates.paused;
            }
            if (GameStateManager.gameState == GameStateManager.GameStates.paused ||
                GameStateManager.gameState == GameStateManager.GameStates.gameover|| 
                GameStateManager.gameState == GameStateManager.GameStates.inMenu ||
                GameStateManager.gameState == GameStateManager.GameStates.adWatched)
            {
                Application.Quit();
            }

        }
    }
}
