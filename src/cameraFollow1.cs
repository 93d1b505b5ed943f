using UnityEngine;

/// <summary>
/// Keeps Camera.main on the player as it climbs. The camera keeps the height above the player that
/// it had when followMeIdiot was called; x and z stay where the scene put them.
/// </summary>
public class cameraFollow1 : MonoBehaviour {

    GameObject target;
    float offsetY;

    public void followMeIdiot(GameObject objectToFollow)
    {
        target = objectToFollow;
        offsetY = Camera.main.transform.position.y - target.transform.position.y;
    }

    // Update is called once per frame
    void Update ()
    {
        if (target != null)
        {
            Vector3 camPos = Camera.main.transform.position;
            Camera.main.transform.position = new Vector3(camPos.x, target.transform.position.y + offsetY, camPos.z);
        }
    }
}
