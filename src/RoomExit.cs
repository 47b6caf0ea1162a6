using UnityEngine;

public class RoomExit : MonoBehaviour
{
    public Room currentRoom;
    public Room nextRoom;

    /// <summary>
    /// Only the player entering the trigger fires this. The old room stops before the new one
    /// starts.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            currentRoom.ExitRoom();
            nextRoom.EnterRoom();
        }
    }
}
