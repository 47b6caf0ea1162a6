/*
 * Runs the sword upgrade station for three colours: red, blue and yellow. SetUpUpgradeStation must
 * run first. It caches the IrisBase, copies the player's resource bars into the station bars,
 * shows markers for levels already reached, and wires an upgrade handler to a colour's button only
 * when that bar is full. Each handler spends that colour's resources, raises the sword one level,
 * unwires itself and blocks player input. It then plays a popup: LerpObject grows it and holds it,
 * and LerpObjectNormal shrinks it, restores input and hides the blur and the popup.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UpgradeStationMenu : MonoBehaviour
{
    //resource bars
    public ResourceBar playerResourceBarBlue;
    /// <summary>
    /// The player bars are what SetUpUpgradeStation reads; the handlers also zero them when an
    /// upgrade is spent.
    /// </summary>
    public ResourceBar playerResourceBarRed;
    public ResourceBar playerResourceBarYellow;
    /// <summary>
    /// Station bars are display copies refreshed from the player bars on every setup.
    /// </summary>
    public ResourceBar upgradeStationResourceBarBlue;
    public ResourceBar upgradeStationResourceBarRed;
    public ResourceBar upgradeStationResourceBarYellow;
    /// <summary>
    /// Signs mark a colour whose upgrade is ready, and the handlers hide them once spent.
    /// </summary>
    public GameObject upgradeSignBlue;
    public GameObject upgradeSignYellow;
    public GameObject upgradeSignRed;
    /// <summary>
    /// Level markers: Level2 objects show after a sword's first upgrade, Level3 objects after its
    /// second.
    /// </summary>
    public GameObject upgradeBlueLevel2;
    public GameObject upgradeRedLevel2;
    public GameObject upgradeYellowLevel2;
    public GameObject upgradeBlueLevel3;
    public GameObject upgradeRedLevel3;
    public GameObject upgradeYellowLevel3;
    //resource bar text
    public Text blueResourceValueText;
    /// <summary>
    /// Labels show counts as "n/10" and are set both at setup and when a handler resets them.
    /// </summary>
    public Text yellowResourceValueText;
    public Text redResourceValueText;
    //buttons in upgrade station
    public Button upgradeButtonRed;
    /// <summary>
    /// The red, yellow and blue buttons get their upgrade handlers in SetUpUpgradeStation, not in
    /// Start.
    /// </summary>
    public Button upgradeButtonYellow;
    public Button upgradeButtonBlue;
    public Button exitButton;
    //external ui
    public GameObject UpgradeUI;
    //upgrade popups
    public GameObject RedSword2UpgradePopup;
    /// <summary>
    /// Each colour has one popup per upgrade step, Sword2 for the first and Sword3 for the second.
    /// </summary>
    public GameObject RedSword3UpgradePopup;
    public GameObject BlueSword2UpgradePopup;
    public GameObject BlueSword3UpgradePopup;
    public GameObject YellowSword2UpgradePopup;
    public GameObject YellowSword3UpgradePopup;
    /// <summary>
    /// Shown by each handler behind its popup and hidden again by LerpObjectNormal.
    /// </summary>
    public GameObject blurBG;

    /// <summary>
    /// Every scale animation advances by speed/duration per second, so 2 and 5 make each grow or
    /// shrink take 2.5 seconds.
    /// </summary>
    public float speed = 2.0f;
    public float duration = 5.0f;
    /// <summary>
    /// Seconds a popup holds at full size between growing and shrinking.
    /// </summary>
    public float popupDuration = 2f;
    /// <summary>
    /// Shared grow target for all six popups, and the shrink's starting scale.
    /// </summary>
    public Vector3 maxScale;
    public bool repeatable = false;
    /// <summary>
    /// Null until SetUpUpgradeStation runs, and every handler relies on it.
    /// </summary>
    IrisBase iris;

    // Start is called before the first frame update
    void Start()
    {
        // Exit is wired once; the upgrade handlers are rewired on each setup.
        exitButton.GetComponent<Button>().onClick.AddListener(exitUpgradeStation);
    }

    /// <summary>
    /// Red level 0 to 1. Zeros both red bars and the orb count, and removes itself from the button
    /// so only the next setup can wire an upgrade again. Then it starts the popup with input
    /// disabled until LerpObjectNormal restores it.
    /// </summary>
    void RedClickUpgrade1()
    {
        GameObject.Find("AudioManager").GetComponent<AudioManager>().Play("upgrade_sound");
        upgradeStationResourceBarRed.SetResourceValue(0);
        playerResourceBarRed.SetResourceValue(0);
        upgradeSignRed.SetActive(false);
        // After this, a second click does nothing until the station is set up again.
        upgradeButtonRed.GetComponent<Button>().onClick.RemoveListener(RedClickUpgrade1);
        iris.UpgradeSword("RED", 1);
        iris.numberOfRedOrbs = 0;
        redResourceValueText.text = "0/10";
        upgradeRedLevel2.SetActive(true);
        // Input stays off for the whole grow, hold and shrink chain.
        GameObject.Find("Iris").GetComponent<PlayerInputComponent>().DisablePlayerInput();
        GameObject.Find("Iris").GetComponent<IrisSwordComponent>().ResetSwords();
        RedSword2UpgradePopup.SetActive(true);
        blurBG.SetActive(true);
        // LerpObject takes the popup's current scale as its start, so the popup's scene scale is
        // both the start and the end of the animation.
        StartCoroutine(LerpObject(maxScale, duration, RedSword2UpgradePopup));
    }

    /// <summary>
    /// Grows the popup from its current scale to b, plays the upgrade sound, holds for
    /// popupDuration, then chains to LerpObjectNormal.
    /// </summary>
    public IEnumerator LerpObject(Vector3 b, float time, GameObject popupSword)
    {
        // Each call keeps its own starting scale, so the shrink returns this popup to its own
        // original size even while another popup animates.
        Vector3 minScale = popupSword.transform.localScale;
        float i = 0.0f;
        float rate = (1.0f / time) * speed;
        while (i < 1.0f)
        {
            i += Time.deltaTime * rate;
            popupSword.transform.localScale = Vector3.Lerp(minScale, b, i);
            yield return null;
        }
        GameObject.Find("AudioManager").GetComponent<AudioManager>().Play("sword_upgrade");
        // With the defaults the chain is 2.5 s grow, 2 s hold and 2.5 s shrink, about 7 seconds
        // with input blocked.
        yield return new WaitForSeconds(popupDuration);
        // The shrink starts from maxScale; every caller here passes maxScale as b, so it matches
        // where the grow ended.
        StartCoroutine(LerpObjectNormal(maxScale, minScale, duration, popupSword));
    }
    /// <summary>
    /// Shrinks the popup, then undoes what the handler set up: input back on, blur off, popup
    /// hidden.
    /// </summary>
    public IEnumerator LerpObjectNormal(Vector3 a, Vector3 b, float time, GameObject popupSword)
    {
        float i = 0.0f;
        float rate = (1.0f / time) * speed;
        while (i < 1.0f)
        {
            i += Time.deltaTime * rate;
            popupSword.transform.localScale = Vector3.Lerp(a, b, i);
            yield return null;
        }
        GameObject.Find("Iris").GetComponent<PlayerInputComponent>().EnablePlayerInput();
        blurBG.SetActive(false);
        popupSword.SetActive(false);

    }
    /// <summary>
    /// Red level 1 to 2: the same steps as RedClickUpgrade1, but it reveals the level 3 marker and
    /// the second red popup.
    /// </summary>
    void RedClickUpgrade2()
    {
        GameObject.Find("AudioManager").GetComponent<AudioManager>().Play("upgrade_sound");
        upgradeStationResourceBarRed.SetResourceValue(0);
        playerResourceBarRed.SetResourceValue(0);
        upgradeSignRed.SetActive(false);
        upgradeButtonRed.GetComponent<Button>().onClick.RemoveListener(RedClickUpgrade2);
        iris.UpgradeSword("RED", 2);
        iris.numberOfRedOrbs = 0;
        redResourceValueText.text = "0/10";
        upgradeRedLevel3.SetActive(true);
        GameObject.Find("Iris").GetComponent<PlayerInputComponent>().DisablePlayerInput();
        GameObject.Find("Iris").GetComponent<IrisSwordComponent>().ResetSwords();
        RedSword3UpgradePopup.SetActive(true);
        blurBG.SetActive(true);
        StartCoroutine(LerpObject(maxScale, duration, RedSword3UpgradePopup));
    }

    /// <summary>
    /// Blue counterpart of RedClickUpgrade1, for level 0 to 1.
    /// </summary>
    void BlueClickUpgrade1()
    {
        GameObject.Find("AudioManager").GetComponent<AudioManager>().Play("upgrade_sound");
        Debug.Log("Hello from blue");
        upgradeStationResourceBarBlue.SetResourceValue(0);
        playerResourceBarBlue.SetResourceValue(0);
        upgradeSignBlue.SetActive(false);
        upgradeButtonBlue.GetComponent<Button>().onClick.RemoveListener(BlueClickUpgrade1);
        iris.UpgradeSword("BLUE", 1);
        iris.numberOfBlueOrbs = 0;
        blueResourceValueText.text = "0/10";
        upgradeBlueLevel2.SetActive(true);
        GameObject.Find("Iris").GetComponent<PlayerInputComponent>().DisablePlayerInput();
        GameObject.Find("Iris").GetComponent<IrisSwordComponent>().ResetSwords();
        BlueSword2UpgradePopup.SetActive(true);
        blurBG.SetActive(true);
        StartCoroutine(LerpObject(maxScale, duration, BlueSword2UpgradePopup));
    }
    /// <summary>
    /// Blue counterpart of RedClickUpgrade2, for level 1 to 2.
    /// </summary>
    void BlueClickUpgrade2()
    {
        GameObject.Find("AudioManager").GetComponent<AudioManager>().Play("upgrade_sound");
        upgradeStationResourceBarBlue.SetResourceValue(0);
        playerResourceBarBlue.SetResourceValue(0);
        upgradeSignBlue.SetActive(false);
        upgradeButtonBlue.GetComponent<Button>().onClick.RemoveListener(BlueClickUpgrade2);
        iris.UpgradeSword("BLUE", 2);
        iris.numberOfBlueOrbs = 0;
        blueResourceValueText.text = "0/10";
        upgradeBlueLevel3.SetActive(true);
        GameObject.Find("Iris").GetComponent<PlayerInputComponent>().DisablePlayerInput();
        GameObject.Find("Iris").GetComponent<IrisSwordComponent>().ResetSwords();
        BlueSword3UpgradePopup.SetActive(true);
        blurBG.SetActive(true);
        StartCoroutine(LerpObject(maxScale, duration, BlueSword3UpgradePopup));
    }

    /// <summary>
    /// Yellow counterpart of RedClickUpgrade1, for level 0 to 1.
    /// </summary>
    void YellowClickUpgrade1()
    {
        GameObject.Find("AudioManager").GetComponent<AudioManager>().Play("upgrade_sound");
        upgradeStationResourceBarYellow.SetResourceValue(0);
        playerResourceBarYellow.SetResourceValue(0);
        upgradeSignYellow.SetActive(false);
        upgradeButtonYellow.GetComponent<Button>().onClick.RemoveListener(YellowClickUpgrade1);
        iris.UpgradeSword("YELLOW", 1);
        iris.numberOfYellowOrbs = 0;
        yellowResourceValueText.text = "0/10";
        upgradeYellowLevel2.SetActive(true);
        GameObject.Find("Iris").GetComponent<PlayerInputComponent>().DisablePlayerInput();
        GameObject.Find("Iris").GetComponent<IrisSwordComponent>().ResetSwords();
        YellowSword2UpgradePopup.SetActive(true);
        blurBG.SetActive(true);
        StartCoroutine(LerpObject(maxScale, duration, YellowSword2UpgradePopup));
    }
    /// <summary>
    /// Yellow counterpart of RedClickUpgrade2, for level 1 to 2.
    /// </summary>
    void YellowClickUpgrade2()
    {
        GameObject.Find("AudioManager").GetComponent<AudioManager>().Play("upgrade_sound");
        upgradeStationResourceBarYellow.SetResourceValue(0);
        playerResourceBarYellow.SetResourceValue(0);
        upgradeSignYellow.SetActive(false);
        upgradeButtonYellow.GetComponent<Button>().onClick.RemoveListener(YellowClickUpgrade2);
        iris.UpgradeSword("YELLOW", 2);
        iris.numberOfYellowOrbs = 0;
        yellowResourceValueText.text = "0/10";
        upgradeYellowLevel3.SetActive(true);
        GameObject.Find("Iris").GetComponent<PlayerInputComponent>().DisablePlayerInput();
        GameObject.Find("Iris").GetComponent<IrisSwordComponent>().ResetSwords();
        YellowSword3UpgradePopup.SetActive(true);
        blurBG.SetActive(true);
        StartCoroutine(LerpObject(maxScale, duration, YellowSword3UpgradePopup));
    }
    
    /// <summary>
    /// Only hides the UI; saving happens when the prompt zone is left.
    /// </summary>
    void exitUpgradeStation()
    {
        UpgradeUI.SetActive(false);
    }
    /// <summary>
    /// Brings the station up to date with the player's bars and sword levels. Running it on each
    /// zone entry keeps the button wiring in step with the current counts and levels.
    /// </summary>
    public void SetUpUpgradeStation()
    {
        iris = GameObject.Find("Iris").GetComponent<IrisBase>();
        Button upgradeButtonRedButton = upgradeButtonRed.GetComponent<Button>();
        Button upgradeButtonBlueButton = upgradeButtonBlue.GetComponent<Button>();
        Button upgradeButtonYellowButton = upgradeButtonYellow.GetComponent<Button>();

        // Copying first means the full-bar checks below test the player's own counts.
        upgradeStationResourceBarRed.SetResourceValue(playerResourceBarRed.GetResourceValue());
        upgradeStationResourceBarBlue.SetResourceValue(playerResourceBarBlue.GetResourceValue());
        upgradeStationResourceBarYellow.SetResourceValue(playerResourceBarYellow.GetResourceValue());
        upgradeStationResourceBarRed.SetMaxValue(playerResourceBarRed.GetMaxValue());
        upgradeStationResourceBarBlue.SetMaxValue(playerResourceBarBlue.GetMaxValue());
        upgradeStationResourceBarYellow.SetMaxValue(playerResourceBarYellow.GetMaxValue());
        // A red bar at 7 shows "7/10".
        redResourceValueText.text = playerResourceBarRed.GetResourceValue().ToString() + "/10";
        blueResourceValueText.text = playerResourceBarBlue.GetResourceValue().ToString() + "/10";
        yellowResourceValueText.text = playerResourceBarYellow.GetResourceValue().ToString() + "/10";

        // Markers are only turned on here: level 1 shows the Level2 marker, level 2 shows both,
        // and level 0 leaves them as they are.
        if (iris.redSwordLevel == 1)
        {
            upgradeRedLevel2.SetActive(true);
        }
        else if (iris.redSwordLevel == 2)
        {
            upgradeRedLevel2.SetActive(true);
            upgradeRedLevel3.SetActive(true);
        }
        if (iris.blueSwordLevel == 1)
        {
            upgradeBlueLevel2.SetActive(true);
        }
        else if (iris.blueSwordLevel == 2)
        {
            upgradeBlueLevel2.SetActive(true);
            upgradeBlueLevel3.SetActive(true);
        }   
        if (iris.yellowSwordLevel == 1)
        {
            upgradeYellowLevel2.SetActive(true);
        }
        else if (iris.yellowSwordLevel == 2)
        {
            upgradeYellowLevel2.SetActive(true);
            upgradeYellowLevel3.SetActive(true);
        }
        // Only a full bar offers an upgrade, and only below level 2; a sword at level 2 gets no
        // handler and no sign.
        if (upgradeStationResourceBarRed.GetResourceValue() == upgradeStationResourceBarRed.GetMaxValue())
        {
            // The level decides which handler is wired: 0 adds RedClickUpgrade1 and 1 adds
            // RedClickUpgrade2.
            if (iris.redSwordLevel == 0)
            {
                // AddListener does not check for duplicates, so the handler is removed first: a
                // repeat visit with a full, unspent bar still wires it once.
                upgradeButtonRedButton.onClick.RemoveListener(RedClickUpgrade1);
                upgradeButtonRedButton.onClick.AddListener(RedClickUpgrade1);
            }
            else if (iris.redSwordLevel == 1)
            {
                upgradeButtonRedButton.onClick.RemoveListener(RedClickUpgrade2);
                upgradeButtonRedButton.onClick.AddListener(RedClickUpgrade2);
            }
            // A full red bar at level 0 or 1 shows the sign; at level 2 it is hidden.
            upgradeSignRed.SetActive(iris.redSwordLevel < 2);
        }
        // Blue and yellow follow the same full-bar and level rules as red.
        if (upgradeStationResourceBarBlue.GetResourceValue() == upgradeStationResourceBarBlue.GetMaxValue())
        {
            if (iris.blueSwordLevel == 0)
            {
                upgradeButtonBlueButton.onClick.RemoveListener(BlueClickUpgrade1);
                upgradeButtonBlueButton.onClick.AddListener(BlueClickUpgrade1);
            }
            else if (iris.blueSwordLevel == 1)
            {
                upgradeButtonBlueButton.onClick.RemoveListener(BlueClickUpgrade2);
                upgradeButtonBlueButton.onClick.AddListener(BlueClickUpgrade2);
            }
            upgradeSignBlue.SetActive(iris.blueSwordLevel < 2);
        }
        if (upgradeStationResourceBarYellow.GetResourceValue() == upgradeStationResourceBarYellow.GetMaxValue())
        {
            if (iris.yellowSwordLevel == 0)
            {
                upgradeButtonYellowButton.onClick.RemoveListener(YellowClickUpgrade1);
                upgradeButtonYellowButton.onClick.AddListener(YellowClickUpgrade1);
            }
            else if (iris.yellowSwordLevel == 1)
            {
                upgradeButtonYellowButton.onClick.RemoveListener(YellowClickUpgrade2);
                upgradeButtonYellowButton.onClick.AddListener(YellowClickUpgrade2);
            }
            upgradeSignYellow.SetActive(iris.yellowSwordLevel < 2);
        }
    }
}
