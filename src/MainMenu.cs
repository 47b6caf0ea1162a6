using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Main menu screens. Each Show method hides the other panels so only one is visible.
/// </summary>
public class MainMenu : MonoBehaviour
{
    //background panels
    public GameObject mainScreen;
    public GameObject startGameScreen;
    public GameObject optionsScreen;
    public GameObject playerNameInputField;
    public GameObject nameCheck;
    public GameObject deleteCheck;
    private string playerName;
    private Text saveToDelete;

    // Start is called before the first frame update
    void Start()
    {
        //initialise relevant menu screens
        mainScreen = transform.Find("Main Screen").gameObject;
        startGameScreen = transform.Find("Start Game Menu").gameObject;
        optionsScreen = transform.Find("Options Menu").gameObject;
        playerNameInputField = transform.Find("PlayerNameInputField").gameObject;
        nameCheck = transform.Find("NameCheck").gameObject;
        deleteCheck = transform.Find("DeleteCheck").gameObject;

        // Stays empty until CheckName sets it.
        playerName = "";

        //deactivate all menus except the main screen if active
        startGameScreen.SetActive(false);
        optionsScreen.SetActive(false);
        playerNameInputField.SetActive(false);
        nameCheck.SetActive(false);
        deleteCheck.SetActive(false);
        // Resets the time scale in case the game was left paused.
        Time.timeScale = 1;
    }

    //function to return fom other screens to main menu
    public void ShowMainScreen()
    {
        GameObject.Find("AudioManager").GetComponent<AudioManager>().Play("menu_click_2");
        startGameScreen.SetActive(false);
        optionsScreen.SetActive(false);
        playerNameInputField.SetActive(false);
        nameCheck.SetActive(false);
        deleteCheck.SetActive(false);
        mainScreen.SetActive(true);
    }

    //function to go from main menu to start game menu
    public void ShowStartGameScreen()
    {
        //deactivate main screen to prevent it rendering behind any screens
        GameObject.Find("AudioManager").GetComponent<AudioManager>().Play("menu_click_1");
        mainScreen.SetActive(false);
        optionsScreen.SetActive(false);
        playerNameInputField.SetActive(false);
        nameCheck.SetActive(false);
        deleteCheck.SetActive(false);
        startGameScreen.SetActive(true);

        //check if there are any save names, if there are then set buttons to indicate that they are Load Game buttons
        string[] saveNames = SaveSystem.GetAllSaveNames();
        // When there are no saves the buttons keep their OnEnable create mode. Only the first
        // three save names get a button.
        if (saveNames.Length != 0)
        {

            CreateOrLoadGameButton g1 = startGameScreen.transform.Find("Game 1").GetComponent<CreateOrLoadGameButton>();
            CreateOrLoadGameButton g2 = startGameScreen.transform.Find("Game 2").GetComponent<CreateOrLoadGameButton>();
            CreateOrLoadGameButton g3 = startGameScreen.transform.Find("Game 3").GetComponent<CreateOrLoadGameButton>();

            CreateOrLoadGameButton[] buttons = { g1, g2, g3 };
            for(int i = 0; i < buttons.Length; i++)
            {
                // Slots past the save count turn back into New Game buttons.
                if (i >= saveNames.Length)
                {
                    buttons[i].SetAsCreateButton();
                }
                else
                {
                    buttons[i].SetName(saveNames[i]);
                    buttons[i].SetAsLoadButton();
                }
            }
        }

    }

    //function to go from main menu to options menu
    public void ShowOptionsScreen()
    {
        GameObject.Find("AudioManager").GetComponent<AudioManager>().Play("menu_click_1");
        startGameScreen.SetActive(false);
        playerNameInputField.SetActive(false);
        mainScreen.SetActive(false);
        nameCheck.SetActive(false);
        deleteCheck.SetActive(false);
        optionsScreen.SetActive(true);
    }

    //function to show the player name input screen
    public void ShowPlayerNameInput()
    {
        GameObject.Find("AudioManager").GetComponent<AudioManager>().Play("menu_click_1");
        optionsScreen.SetActive(false);
        mainScreen.SetActive(false);
        startGameScreen.SetActive(false);
        nameCheck.SetActive(false);
        deleteCheck.SetActive(false);
        playerNameInputField.SetActive(true);
    }

    //function to display the input name as a text to the user in the name check screen, before moving to the level
    public void CheckName(InputField inputText)
    {
        GameObject.Find("AudioManager").GetComponent<AudioManager>().Play("menu_click_1");
        optionsScreen.SetActive(false);
        mainScreen.SetActive(false);
        startGameScreen.SetActive(false);
        deleteCheck.SetActive(false);

        nameCheck.gameObject.transform.Find("Name").GetComponent<Text>().text = inputText.text;
        // The name is taken as entered; there is no empty-name or duplicate check.
        playerName = inputText.text;
        nameCheck.SetActive(true);
        playerNameInputField.SetActive(false);
    }

    //starts a brand new game when called
    public void StartNewGame()
    {
        nameCheck.SetActive(false);
        GameObject.Find("AudioManager").GetComponent<AudioManager>().Play("menu_click_2");
        // The save is created before the Game object is given the name, so the next scene loads
        // that slot.
        SaveSystem.CreateNewSave(playerName);
        Debug.Log(playerName);
        GameObject.Find("Game").GetComponent<Game>().playerName = playerName;
        LoadTutorialLevel();
    }


    //loads a game with the specified player name
    public void LoadGame(string playerName)
    {
        GameObject.Find("AudioManager").GetComponent<AudioManager>().Play("menu_click_2");
        // Game must be set before the scene change so that IrisBase.Awake picks this slot.
        GameObject.Find("Game").GetComponent<Game>().playerName = playerName;
        LoadHub();
    }

    // deletes a game from the save
    public void DeleteGame()
    {
        GameObject.Find("AudioManager").GetComponent<AudioManager>().Play("menu_click_1");
        // saveToDelete is set by CheckDeleteSave; its parent must carry a CreateOrLoadGameButton.
        SaveSystem.DeleteSave(this.saveToDelete.text);
        Debug.Log(this.saveToDelete.transform.parent.name);
        this.saveToDelete.transform.parent.GetComponent<CreateOrLoadGameButton>().SetAsCreateButton();
        // Rebuilds the slot buttons from the remaining saves.
        this.ShowStartGameScreen();
    }

    public void CheckDeleteSave (Text playerName)
    {
        GameObject.Find("AudioManager").GetComponent<AudioManager>().Play("menu_click_1");
        optionsScreen.SetActive(false);
        mainScreen.SetActive(false);
        startGameScreen.SetActive(false);
        this.saveToDelete = playerName;
        nameCheck.SetActive(false);
        deleteCheck.SetActive(true);
        playerNameInputField.SetActive(false);
    }

    //function to load the tutorial level directly when called
    public void LoadTutorialLevel()
    {
        GameObject.Find("AudioManager").GetComponent<AudioManager>().Play("menu_click_2");
        SceneManager.LoadScene("intro_cutscene");
    }

    //function to load the hub directly
    public void LoadHub()
    {
        SceneManager.LoadScene("hub_world");
    }

    //function to quit the game
    public void ExitGame()
    {
        GameObject.Find("AudioManager").GetComponent<AudioManager>().Play("menu_click_2");
        Application.Quit();
    }
}
