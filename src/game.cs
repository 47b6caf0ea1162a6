using UnityEngine;

public class Game : MonoBehaviour
{

    public string playerName;

    private void Awake()
    {
        // Persists across scene loads, so a second copy appears in any scene that also contains
        // one.
        GameObject.DontDestroyOnLoad(gameObject);
    }

    void Start()
    {

    }

    public void SaveAndExit()
    {
        SaveSystem.SaveIris(GameObject.Find("Iris").GetComponent<IrisBase>());
        Application.Quit();
    }

    public void Exit()
    {
        Application.Quit();
    }

    public void EndGame()
    {
        // Marks level 3 cleared, shows the victory screen, then quits after 5 s.
        GameObject.Find("Iris").GetComponent<IrisBase>().ClearLevel(3);
        GameObject.Find("ServiceLocator").GetComponent<ServiceLocator>().GetUI().ShowVictoryScreen();
        Invoke("Exit", 5.0f);
    }
}
