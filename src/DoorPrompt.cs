/*
 * Door that saves the player state when the player enters its zone. On the first click after it is
 * activated, it heals, saves again, then ends the game or loads the named scene.
 */
using UnityEngine;

public class DoorPrompt : PromptBehaviour
{
    public string nextSceneName;
    private bool hasClicked;
    public bool isActivated = false;

    public override void HandleEnter()
    {
        SaveSystem.SaveIris(GameObject.Find("Iris").GetComponent<IrisBase>());
    }
    public override void HandleClick()
    {
        // Clicks do nothing until isActivated is set, and hasClicked lets the door fire only once
        // per instance.
        if (hasClicked || isActivated == false)
        {
            return;
        }
        else
        {
            hasClicked = true;
        }

        GameObject.Find("Iris").GetComponent<IrisBase>().Heal(100);
        SaveSystem.SaveIris(GameObject.Find("Iris").GetComponent<IrisBase>());
        // The literal "end" ends the game instead of naming a scene.
        if (nextSceneName == "end")
        {
            GameObject.Find("Game").GetComponent<Game>().EndGame();
        }
        else
        {
            GameObject.Find("ServiceLocator").GetComponent<SceneManagerScript>().LoadScene(nextSceneName);
        }
    }
    public override void HandleExit()
    {
    }
}
