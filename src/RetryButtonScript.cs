/*
 * Gives the player 100 health, saves that, hides the panel holding this button and respawns the
 * player.
 */
using UnityEngine;
using UnityEngine.UI;

public class RetryButtonScript : MonoBehaviour
{
    public void RetryLevel()
    {
        IrisBase iris = GameObject.Find("Iris").GetComponent<IrisBase>();
        iris.irisCurrentHealth = 100;
        SaveSystem.SaveIris(iris);
        transform.parent.gameObject.SetActive(false);
        iris.Respawn();
    }
}
