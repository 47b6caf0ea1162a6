/*
 * Backs a cheat menu. It keeps a pair of checkbox images in step with the player's
 * permanent-invincibility flag and forwards button presses to the IrisBase on the object named
 * Iris. Each action plays a menu click first and looks up its targets by object name on every
 * call.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;
using UnityEngine.UI;

public class CheatMenu : MonoBehaviour
{

    public GameObject uncheckedInvincibilityButton;
    public GameObject checkedInvincibilityButton;

    void Start()
    {
        // Shows the checkbox that matches the current flag when the menu starts, so the display is
        // correct before the first click.
        if (GameObject.Find("Iris").GetComponent<IrisBase>().isPermanentInvincible)
        {
            uncheckedInvincibilityButton.SetActive(false);
            checkedInvincibilityButton.SetActive(true);
        }
        else
        {
            uncheckedInvincibilityButton.SetActive(true);
            checkedInvincibilityButton.SetActive(false);
        }
    }

    public void SetIrisInvincible()
    {
        GameObject.Find("AudioManager").GetComponent<AudioManager>().Play("menu_click_1");
        IrisBase iris = GameObject.Find("Iris").GetComponent<IrisBase>();
        if (iris != null)
        {
            iris.SetIrisInvincible();
            // The boxes follow the flag as read back after the call, so they show Iris's actual
            // state rather than an assumed toggle.
            if (iris.isPermanentInvincible)
            {
                // Checked box
                uncheckedInvincibilityButton.SetActive(false);
                checkedInvincibilityButton.SetActive(true);
            }
            else
            {
                // Unchecked box
                uncheckedInvincibilityButton.SetActive(true);
                checkedInvincibilityButton.SetActive(false);
            }
        }

    }

    public void SetMaxResources()
    {
        GameObject.Find("AudioManager").GetComponent<AudioManager>().Play("menu_click_1");
        IrisBase iris = GameObject.Find("Iris").GetComponent<IrisBase>();
        if (iris != null)
        {
            iris.SetMaxResources();
        }
    }

    public void JumpToScene(string sName)
    {
        GameObject.Find("AudioManager").GetComponent<AudioManager>().Play("menu_click_1");
        ServiceLocator sL = GameObject.Find("ServiceLocator").GetComponent<ServiceLocator>();
        if (sL != null)
        {
            // Time.timeScale carries over scene loads, so it is reset to 1 in case the menu paused
            // the game. Iris is saved before the current scene is left.
            Time.timeScale = 1;
            SaveSystem.SaveIris(GameObject.Find("Iris").GetComponent<IrisBase>());
            sL.GetSceneManager().LoadScene(sName);
        }
    }
}
