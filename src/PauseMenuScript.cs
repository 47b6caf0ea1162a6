/*
 * Switches the in-game pause UI between its panels: the main pause panel, accessibility settings,
 * bestiary, options, colour wheel and three confirmation prompts. Each open, show or check method
 * plays a click sound, turns off the other panels and turns on its own, so the panel it opens
 * replaces the ones around it. ClosePauseMenu hides every panel and leaves unpausing to the
 * UIManager on the "ServiceLocator" object, while saving, exiting and scene changes are handed to
 * components on the "Game" object.
 */
using UnityEngine;

public class PauseMenuScript : MonoBehaviour
{
    public GameObject pauseMenuBackground;
    public GameObject accessibilityMenuBackground;
    public GameObject bestiary;
    public GameObject optionsMenu;
    public GameObject goToHubCheck;
    public GameObject exitToMainMenuCheck;
    public GameObject exitGameCheck;
    public GameObject colourWheel;

    /// <summary>
    /// Hides every sub-panel before showing the main pause panel, so reopening does not show a
    /// panel left from the previous pause.
    /// </summary>
    public void OpenPauseMenu()
    {
        // This click goes through the ServiceLocator's audio service, while the other methods look
        // up the "AudioManager" object directly.
        GameObject.Find("ServiceLocator").GetComponent<ServiceLocator>().GetAudio().Play("menu_click_2");
        this.accessibilityMenuBackground.SetActive(false);
        this.bestiary.SetActive(false);
        this.goToHubCheck.SetActive(false);
        this.exitToMainMenuCheck.SetActive(false);
        this.exitGameCheck.SetActive(false);
        this.colourWheel.SetActive(false);
        this.optionsMenu.SetActive(false);
        this.pauseMenuBackground.SetActive(true);
    }

    public void OpenAccessibilityMenu()
    {
        GameObject.Find("AudioManager").GetComponent<AudioManager>().Play("menu_click_1");
        this.pauseMenuBackground.SetActive(false);
        this.bestiary.SetActive(false);
        this.goToHubCheck.SetActive(false);
        this.exitToMainMenuCheck.SetActive(false);
        this.exitGameCheck.SetActive(false);
        this.colourWheel.SetActive(false);
        this.optionsMenu.SetActive(false);
        this.accessibilityMenuBackground.SetActive(true);
    }

    public void OpenBestiary()
    {
        GameObject.Find("AudioManager").GetComponent<AudioManager>().Play("menu_click_1");
        this.pauseMenuBackground.SetActive(false);
        this.accessibilityMenuBackground.SetActive(false);
        this.goToHubCheck.SetActive(false);
        this.exitToMainMenuCheck.SetActive(false);
        this.exitGameCheck.SetActive(false);
        this.colourWheel.SetActive(false);
        this.optionsMenu.SetActive(false);
        this.bestiary.SetActive(true);
    }

    /// <summary>
    /// Every panel is hidden before unpausing, so none stays visible over gameplay.
    /// </summary>
    public void ClosePauseMenu()
    {
        GameObject.Find("AudioManager").GetComponent<AudioManager>().Play("menu_click_2");
        this.pauseMenuBackground.SetActive(false);
        this.accessibilityMenuBackground.SetActive(false);
        this.bestiary.SetActive(false);
        this.goToHubCheck.SetActive(false);
        this.exitToMainMenuCheck.SetActive(false);
        this.exitGameCheck.SetActive(false);
        this.colourWheel.SetActive(false);
        this.optionsMenu.SetActive(false);
        GameObject.Find("ServiceLocator").GetComponent<UIManager>().Unpause();
    }

    /// <summary>
    /// Only shows the prompt for returning to the main menu; the scene change itself happens in
    /// GoToMainMenu.
    /// </summary>
    public void CheckToMainMenu()
    {
        GameObject.Find("AudioManager").GetComponent<AudioManager>().Play("menu_click_2");
        this.pauseMenuBackground.SetActive(false);
        this.accessibilityMenuBackground.SetActive(false);
        this.goToHubCheck.SetActive(false);
        this.exitGameCheck.SetActive(false);
        this.colourWheel.SetActive(false);
        this.optionsMenu.SetActive(false);
        this.exitToMainMenuCheck.SetActive(true);
    }

    /// <summary>
    /// Only shows the quit confirmation prompt; nothing is saved or closed here.
    /// </summary>
    public void CheckToExitGame()
    {
        GameObject.Find("AudioManager").GetComponent<AudioManager>().Play("menu_click_2");
        this.pauseMenuBackground.SetActive(false);
        this.accessibilityMenuBackground.SetActive(false);
        this.goToHubCheck.SetActive(false);
        this.exitToMainMenuCheck.SetActive(false);
        this.colourWheel.SetActive(false);
        this.optionsMenu.SetActive(false);
        this.exitGameCheck.SetActive(true);
    }

    public void ShowColourWheel()
    {
        GameObject.Find("AudioManager").GetComponent<AudioManager>().Play("menu_click_2");
        this.pauseMenuBackground.SetActive(false);
        this.accessibilityMenuBackground.SetActive(false);
        this.goToHubCheck.SetActive(false);
        this.exitToMainMenuCheck.SetActive(false);
        this.exitGameCheck.SetActive(false);
        this.optionsMenu.SetActive(false);
        this.colourWheel.SetActive(true);
    }

    /// <summary>
    /// Only shows the prompt for going to the hub; no scene is loaded here.
    /// </summary>
    public void CheckToGoToHub()
    {
        GameObject.Find("AudioManager").GetComponent<AudioManager>().Play("menu_click_2");
        this.pauseMenuBackground.SetActive(false);
        this.accessibilityMenuBackground.SetActive(false);
        this.exitToMainMenuCheck.SetActive(false);
        this.exitGameCheck.SetActive(false);
        this.colourWheel.SetActive(false);
        this.optionsMenu.SetActive(false);
        this.goToHubCheck.SetActive(true);
    }

    public void OpenOptionsMenu()
    {
        GameObject.Find("AudioManager").GetComponent<AudioManager>().Play("menu_click_2");
        this.pauseMenuBackground.SetActive(false);
        this.accessibilityMenuBackground.SetActive(false);
        this.exitToMainMenuCheck.SetActive(false);
        this.exitGameCheck.SetActive(false);
        this.colourWheel.SetActive(false);
        this.goToHubCheck.SetActive(false);
        this.optionsMenu.SetActive(true);
    }

    /// <summary>
    /// Both saving and exiting are left to Game.SaveAndExit.
    /// </summary>
    public void SaveAndExitButtonPress()
    {
        GameObject.Find("AudioManager").GetComponent<AudioManager>().Play("menu_click_1");
        GameObject.Find("Game").GetComponent<Game>().SaveAndExit();
    }

    public void GoToMainMenu()
    {
        GameObject.Find("AudioManager").GetComponent<AudioManager>().Play("menu_click_1");
        // The scene is loaded by name through the SceneManagerScript on the "Game" object.
        GameObject.Find("Game").GetComponent<SceneManagerScript>().LoadScene("Main Menu");
    }

    /// <summary>
    /// Continue behaves exactly like closing the menu, including the unpause.
    /// </summary>
    public void ContinueButtonPress()
    {
        ClosePauseMenu();
    }
}
