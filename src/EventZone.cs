/*
 * Shows every listed object while a Player-tagged collider is inside this trigger and hides them
 * all when it leaves. Other colliders are ignored.
 */
using UnityEngine;

public class EventZone : MonoBehaviour
{
    public GameObject[] objects;

    void OnTriggerEnter2D(Collider2D c)
    {
        if(c.tag != "Player")
        {
            return;
        }
        foreach(GameObject g in objects)
        {
            g.SetActive(true);
        }
    }

    void OnTriggerExit2D(Collider2D c)
    {
        if(c.tag != "Player")
        {
            return;
        }
        foreach(GameObject g in objects)
        {
            g.SetActive(false);
        }
    }
}
