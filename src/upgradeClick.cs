using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds a button reference and a logging handler that nothing here connects.
/// </summary>
public class upgradeClick : MonoBehaviour
{
    public Button yourButton;

    // Start is called before the first frame update
    void Start()
    {
    }

    void TaskOnClick(){
        Debug.Log ("You have clicked the button!");
    }
}
