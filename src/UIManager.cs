/*
 * Drives the in-game interface. Start finds the death, victory and pause panels by name and hides
 * them. It also collects the resource and health bars from objects tagged UI Bar, telling them
 * apart by name, and finds the sword ring. The other methods update the bars, show the end
 * screens, and pause or resume the game through Time.timeScale, the pause panel and the audio.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;

public class UIManager : MonoBehaviour
{
    //HEALTH BAR
    private IrisHealthBar playerHealthBar;

    //YELLOW RESOURCE
    private ResourceBar yellowResourceBar;

    //RED RESOURCE
    private ResourceBar redResourceBar;

    //BLUE RESOURCE
    private ResourceBar blueResourceBar;

    //SWORD UI
    public SwordRotate ringOfSwords;

    public GameObject deathScreen;
    public GameObject victoryScreen;

    //PAUSE MENU
    public GameObject pauseMenuCanvas;
    private void Start()
    {
        // GameObject.Find only returns active objects, so these panels must start active to be
        // found before being hidden. A missing panel leaves its field null, replacing any
        // Inspector value.
        deathScreen = GameObject.Find("You Died Screen");
        if (deathScreen != null)
        {
            deathScreen.SetActive(false);
        }

        victoryScreen = GameObject.Find("Victory Screen");
        if (victoryScreen != null)
        {
            victoryScreen.SetActive(false);
        }

        pauseMenuCanvas = GameObject.Find("PauseMenuPanel");
        if (pauseMenuCanvas != null)
        {
            pauseMenuCanvas.SetActive(false);
        }

        // A tagged object with a name other than the four listed below is ignored.
        GameObject[] uiBars = GameObject.FindGameObjectsWithTag("UI Bar");
        foreach (GameObject uiBar in uiBars)
        {
            if (uiBar.name == "yellowResources")
            {
                yellowResourceBar = uiBar.GetComponent<ResourceBar>();
            }
            else if (uiBar.name == "redResources")
            {
                redResourceBar = uiBar.GetComponent<ResourceBar>();
            }
            else if (uiBar.name == "blueResources")
            {
                blueResourceBar = uiBar.GetComponent<ResourceBar>();
            }
            else if (uiBar.name == "healthBarHolder")
            {
                playerHealthBar = uiBar.GetComponent<IrisHealthBar>();
            }
        }

        ringOfSwords = GameObject.Find("RingOfSwordsNew").GetComponent<SwordRotate>();
    }


    //SET PLAYER HEALTH BAR
    public void SetPlayerHealthBar(int health_)
    {
        if (playerHealthBar != null)
        {
            playerHealthBar.SetHealth(health_);
        }
    }

    //SET RESOURCES WHEN PLAYER SPAWNS
    public void SetResources(int red, int blue, int yellow)
    {
        // Expects Start to have found all three resource bars.
        redResourceBar.SetResourceValue(red);
        blueResourceBar.SetResourceValue(blue);
        yellowResourceBar.SetResourceValue(yellow);
    }

    //COLLECT RESOURCEd
    public void CollectResource(Resource r)
    {
        if (r.type == "BLUE")
        {
            blueResourceBar.Collect();
        }
        else if (r.type == "RED")
        {
            redResourceBar.Collect();
        }
        else if (r.type == "YELLOW")
        {
            yellowResourceBar.Collect();
        }
        else
        {
            // Any type other than the three colours counts as healing. The player is healed by
            // amountHealed, and the bar is set to the value Heal returns.
            playerHealthBar.SetHealth(GameObject.FindWithTag("Player").GetComponent<IrisBase>().Heal(r.amountHealed));
        }
            
    }

    public void Pause()
    {
        // A time scale of 0 stops physics steps and scaled waits, such as the attack and dodge
        // cooldowns, until Unpause restores 1.
        Time.timeScale = 0f;
        pauseMenuCanvas.SetActive(true);
        pauseMenuCanvas.GetComponent<PauseMenuScript>().OpenPauseMenu();
        GameObject.Find("ServiceLocator").GetComponent<ServiceLocator>().GetAudio().PauseSounds();
    }

    //UN PAUSE
    public void Unpause()
    {
        Time.timeScale = 1f;
        GameObject.Find("Iris").GetComponent<PlayerInputComponent>().EnablePlayerInput();
        // Clearing isGamePaused keeps the Escape toggle in step when resuming starts here rather
        // than from Escape.
        GameObject.Find("Iris").GetComponent<PlayerInputComponent>().isGamePaused = false;
        pauseMenuCanvas.SetActive(false);
        GameObject.Find("ServiceLocator").GetComponent<ServiceLocator>().GetAudio().UnpauseSounds();
    }

    public void ShowDeathScreen()
    {
        deathScreen.SetActive(true);
    }

    public void ShowVictoryScreen()
    {
        victoryScreen.SetActive(true);
    }
}
