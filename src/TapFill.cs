/*
 * Turns new touches on the board into flood-fill calls. Each touch that begins off the UI is
 * tested at its world point; wall hits play the wall's sound, and tile hits go to
 * FloodFill.CallMethodsInFloodFill.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class TapFill : MonoBehaviour {

    FloodFill ff;
    bool wallHit;



    // Use this for initialization
    void Start ()
    {
	    ff = GetComponent<FloodFill>();

	}


    // Update is called once per frame
    void Update ()
    {
        for (int i = 0; i < Input.touchCount; i++)
        {
            // Only the Began phase counts, so a held finger triggers once, and touches over UI
            // elements are skipped so pressing a button doesn't also fill a tile.
            if (Input.GetTouch(i).phase == TouchPhase.Began && !EventSystem.current.IsPointerOverGameObject(Input.GetTouch(i).fingerId))

            {


                // A zero direction makes this a point test that returns the collider under the
                // touch, if any.
                RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.GetTouch(i).position), Vector2.zero);

				if (hit.collider != null) {
					if (hit.collider.tag == "wall") {
						wallHit = true;
						hit.collider.GetComponent<AudioSource> ().Play ();

					}

					if (hit.collider.tag == "Tile") {
						wallHit = false;

					}

					// For a single collider, a Tile hit clears wallHit just above, so every Tile
					// hit reaches FloodFill.
					if (hit.collider.tag == "Tile" && wallHit == false) {
						ff.CallMethodsInFloodFill (hit);

					}
				}

            }
        }
	}

}
