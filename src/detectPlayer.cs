/*
 * Shows an instruction object while the player is in its trigger and opens the upgrade UI when W
 * is released there.
 */
using UnityEngine;

public class detectPlayer : MonoBehaviour
{
    public GameObject w_instruction;
    public GameObject UpgradeUI;
    private bool PlayerInUpgradeZone;

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            w_instruction.SetActive(true);
            Debug.Log(col.gameObject.tag + " : " + gameObject.name + " : " + Time.time);
            PlayerInUpgradeZone = true;
        }
    }
    void Update()
    {
        // GetKeyUp is true only on the frame the key is released, so holding W opens nothing until
        // it comes up.
        if (Input.GetKeyUp(KeyCode.W) && PlayerInUpgradeZone)
        {
            UpgradeUI.SetActive(true);
        }
    }

    void OnTriggerExit2D(Collider2D col)
    {
        // Only the player leaving hides the prompt and closes the upgrade UI.
        if (col.gameObject.tag == "Player")
        {
            w_instruction.SetActive(false);
            PlayerInUpgradeZone = false;
            UpgradeUI.SetActive(false);
        }
    }
}
