/*
 * Plays this object's AudioSource when playCoinsEarnedSound is called.
 */
using UnityEngine;


    public class PlayCoinsEarnedSound : MonoBehaviour
    {
        public void playCoinsEarnedSound()
        {
            GetComponent<AudioSource>().Play();
        }
       
    }
