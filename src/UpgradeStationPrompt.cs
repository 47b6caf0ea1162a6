/*
 * Links the upgrade station to a prompt zone: entering refreshes the menu, clicking opens it, and
 * leaving closes it and saves the player state.
 */
using UnityEngine;

public class UpgradeStationPrompt : PromptBehaviour
{
    public GameObject upgradeUI;
    public GameObject blurBG;

    public override void HandleEnter()
    {
        upgradeUI.GetComponent<UpgradeStationMenu>().SetUpUpgradeStation();
    }
    public override void HandleClick()
    {
        upgradeUI.SetActive(true);
    }
    public override void HandleExit()
    {
        upgradeUI.SetActive(false);
        SaveSystem.SaveIris(GameObject.Find("Iris").GetComponent<IrisBase>());
    }
}
