using UnityEngine;

public class PortalOpen : MonoBehaviour
{

    public string startSound = "Portal_sound";

    // Start is called before the first frame update
    void Start()
    {
        // Plays the portal sound once, when the object first starts.
        FindObjectOfType<AudioManager>().Play(startSound);
    }
}
