/*
 * Drives one save-slot button on the main menu that either loads a named save or starts a new
 * game, depending on its mode. Each time it is enabled it falls back to create mode with the
 * delete button hidden, and the menu then switches it with SetAsLoadButton or SetAsCreateButton.
 */
using UnityEngine;
using UnityEngine.UI;

public class CreateOrLoadGameButton : MonoBehaviour
{
    public Text buttonText;
    public bool isLoadButton;

    void OnEnable()
    {
        buttonText = transform.Find("PlayerName").GetComponent<Text>();
        isLoadButton = false;
        transform.Find("DeleteSaveButton").gameObject.SetActive(false);
    }

    public void SetName(string saveName)
    {
        buttonText.text = saveName;
    }

    public void SetAsLoadButton()
    {
        isLoadButton = true;
        transform.Find("DeleteSaveButton").gameObject.SetActive(true);
    }

    public void SetAsCreateButton()
    {
        isLoadButton = false;
        buttonText.text = "New Game";
        transform.Find("DeleteSaveButton").gameObject.SetActive(false);
    }
    public void HandleClick()
    {
        // In load mode the label text doubles as the save name handed to MainMenu.LoadGame, so
        // SetName must run before a click.
        if (isLoadButton)
        {
            GameObject.Find("Main Menu UI Canvas").GetComponent<MainMenu>().LoadGame(buttonText.text);
        } else
        {
            GameObject.Find("Main Menu UI Canvas").GetComponent<MainMenu>().ShowPlayerNameInput();
        }
    }
}
