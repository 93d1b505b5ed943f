/*
 * Waits three seconds after the scene starts, then loads the scene at build index 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;


public class SplashScreenTimer : MonoBehaviour {


	void Start () {
		StartCoroutine (waitSec (3));
	}

    private IEnumerator waitSec(float sec)
    {
        yield return new WaitForSeconds(sec);
        SceneManager.LoadScene(1);


    }
}
