using UnityEngine;

public class RoomExit : MonoBehaviour
{
    public Room currentRoom;
    public Room nextRoom;

    /// <summary>
    /// Any 2D collider entering the trigger fires this. The old room stops before the new one
    /// starts.
    /// </summary>
    private void OnTriggerEnter2D()
    {
        currentRoom.ExitRoom();
        nextRoom.EnterRoom();
    }
}
