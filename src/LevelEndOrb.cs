/*
 * When the player touches this trigger, it marks the level as cleared on the player's IrisBase and
 * saves that data. It then loads the cutscene that matches levelNumber, through the
 * SceneManagerScript on the object named ServiceLocator.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelEndOrb : MonoBehaviour
{
    public int levelNumber;

    void OnTriggerEnter2D(Collider2D c)
    {
        if (c.gameObject.tag == "Player")
        {
            c.gameObject.GetComponent<IrisBase>().ClearLevel(levelNumber);
            // Saving happens after ClearLevel, so the saved data already includes this level.
            SaveSystem.SaveIris(c.gameObject.GetComponent<IrisBase>());
            
            // Levels 0 to 3 each map to one cutscene; any other number saves the data but loads no
            // scene.
            if (levelNumber == 0) {
                GameObject.Find("ServiceLocator").GetComponent<SceneManagerScript>().LoadScene("tutorial_end_cutscene");
            }
            if (levelNumber == 1) {
                GameObject.Find("ServiceLocator").GetComponent<SceneManagerScript>().LoadScene("level1_end_cutscene");
            }
            if (levelNumber == 2) {
                GameObject.Find("ServiceLocator").GetComponent<SceneManagerScript>().LoadScene("level2_end_cutscene");
            }
            if (levelNumber == 3) {
                Debug.Log("OUTRO CUTSCENE PLAYS");
                GameObject.Find("ServiceLocator").GetComponent<SceneManagerScript>().LoadScene("outro_cutscene");
            }

        }
    }
}
