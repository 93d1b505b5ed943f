/*
 * Initializes Unity Ads in test mode at startup, then checks every frame until an ad is ready and
 * shows it once.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System.Collections;

public class SimpleAds : MonoBehaviour {

    void Start () {

        Advertisement.Initialize ("Google-Adsid", true);
        StartCoroutine (ShowAdWhenReady ());
    }
        
    IEnumerator ShowAdWhenReady() {
        while (!Advertisement.IsReady())
            yield return null;
        
        Advertisement.Show();
    }
}
