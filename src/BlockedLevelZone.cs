/*
 * Removes an obstacle once the player stands in this trigger while any of their three sword levels
 * equals levelNeeded. After that the zone does nothing.
 */
using UnityEngine;

public class BlockedLevelZone : MonoBehaviour
{
    IrisBase iris;
    public int levelNeeded;
    public GameObject obstacle;
    private bool roomCleared;
    
    // Start is called before the first frame update
    void Start()
    {
        roomCleared = false;
        iris = null;
    }

    // Trigger to unblock the whole room
    void OnTriggerStay2D(Collider2D col) {
        if (roomCleared) {
            return;
        }

        if (col.gameObject.tag == "Player") {
            if (iris == null) {
                iris = col.gameObject.GetComponent<IrisBase>();
            }

            // The test is for equality, so a sword level above levelNeeded does not open the room.
            if (iris.redSwordLevel == levelNeeded || iris.blueSwordLevel == levelNeeded || iris.yellowSwordLevel == levelNeeded) {
                roomCleared = true;
                obstacle.SetActive(false);
            }
        }
    }
}
