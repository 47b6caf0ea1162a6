/*
 * Hands out shared services from the object it sits on. The UI and scene managers are fetched with
 * GetComponent on every call. Audio, the player and the camera are cached after lookup, and they
 * are looked up again whenever the cache compares equal to null, which in Unity includes destroyed
 * objects.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ServiceLocator : MonoBehaviour
{
    //Locator
    private GameObject iris;
    private Camera camera;
    private AudioManager audioManager;


    //====================USER INTERFACE HANDLER====================//
    public UIManager GetUI()
    {
        return gameObject.GetComponent<UIManager>();
    }

    //==================SCENE MANAGEMENT HANDLER====================//
    public SceneManagerScript GetSceneManager()
    {
        return gameObject.GetComponent<SceneManagerScript>();
    }

    //======================AUDIO MANAGER HANDLER=====================//
    public AudioManager GetAudio()
    {
        if (audioManager == null)
        {
            // Expects a direct child named AudioManager that carries the component.
            audioManager = transform.Find("AudioManager").gameObject.GetComponent<AudioManager>();
        }
        return audioManager;
    }

    //====================FIND IRIS HANDLER===========================///
    public GameObject GetIris()
    {
        if (iris == null)
        {
            iris = GameObject.FindWithTag("Player");
        }
        return iris;
    }

    //=====================FIND CAMERA HANDLER=======================//
    public Camera GetCamera()
    {
        if (camera == null)
        {
            // Takes the first active Camera found, which need not be the main camera.
            camera = FindObjectOfType<Camera>();
        }
        return camera;
    }

}
