/*
 * When a Player-tagged object touches this object, it calls Heal(100) on the player's IrisBase and
 * then writes its save; other collisions are ignored.
 */
using UnityEngine;

public class SavePoint : MonoBehaviour
{
    private void OnCollisionEnter2D(Collision2D c)
    {
        if (c.gameObject.tag == "Player")
        {
            c.gameObject.GetComponent<IrisBase>().Heal(100);
        }
        else
        {
            return;
        }

        SaveSystem.SaveIris(c.gameObject.GetComponent<IrisBase>());
    }

    void Start()
    {
        
    }

    
    void Update()
    {
        
    }
}
