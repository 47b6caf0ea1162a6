/*
 * Unlocks hub portals from the player's saved progress at scene start: clearing level 1 activates
 * the level 2 portal, and clearing level 2 activates the level 3 portal.
 */
using UnityEngine;

public class PortalActivationScript : MonoBehaviour
{
    public GameObject level1Portal;
    public GameObject level2Portal;
    public GameObject level3Portal;
    public GameObject wPrompt;
    public GameObject findBlueOrbPrompt;
    public GameObject findRedOrbPrompt;
    
    // Start is called before the first frame update
    void Start()
    {
        IrisBase player = GameObject.Find("Iris").GetComponent<IrisBase>();
        if (player.level1Cleared)
        {
            level2Portal.GetComponent<PortalScript>().Activate();
        }
        if (player.level2Cleared)
        {
            level3Portal.GetComponent<PortalScript>().Activate();
        }

    }


}
