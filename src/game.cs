using UnityEngine;

public class Game : MonoBehaviour
{

    public string playerName;
    private static Game instance;

    private void Awake()
    {
        // Persists across scene loads; the copy in a scene that is loaded again removes itself,
        // so only the first one is kept.
        if (instance != null)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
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
