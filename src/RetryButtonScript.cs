using UnityEngine;
using UnityEngine.UI;

public class RetryButtonScript : MonoBehaviour
{
    public void RetryLevel()
    {
        // Resets health to 100 and saves before respawning, so the retry starts at full health.
        IrisBase irisData = GameObject.Find("Iris").GetComponent<IrisBase>();
        irisData.irisCurrentHealth = 100;
        SaveSystem.SaveIris(irisData);
        // Hides the death screen that holds this button.
        transform.parent.gameObject.SetActive(false);
        irisData.Respawn();
    }
}
