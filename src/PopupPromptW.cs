/*
 * Shows a scaling instruction popup while the player is inside a 2D trigger and passes enter,
 * interact and exit events to an assigned PromptBehaviour. useAlternate picks one of two popup
 * objects, and SetUseAlternate can switch it between visits. Entering activates that popup and
 * grows it to maxScale, and leaving shrinks it back. The Interact button is polled each frame only
 * while playerInZone is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PopupPromptW : MonoBehaviour
{
    public GameObject w_instruction;
    public GameObject alternatePrompt;
    public bool useAlternate = false;
    public PromptBehaviour promptBehaviour;
    private bool playerInZone;

    public float speed = 2.0f;
    public float duration = 5.0f;

    private Vector3 minScale;
    private Vector3 minScaleAlternate;
    public Vector3 maxScale;
    public bool repeatable = false;
    // Start is called before the first frame update
    void Start()
    {
        playerInZone = false;
        // Starting scales are captured once, so both popups must be assigned before Start, and
        // their scene scale becomes the shrink target.
        minScale = w_instruction.transform.localScale;
        minScaleAlternate = alternatePrompt.transform.localScale;
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            if (!useAlternate)
            {
                w_instruction.SetActive(true);
                StartCoroutine(LerpObject(minScale, maxScale, duration));
            }
            else
            {
                Debug.Log("adadafasgvsdgb");
                alternatePrompt.SetActive(true);
                StartCoroutine(LerpObjectAlternate(minScaleAlternate, maxScale, duration));
            }
            promptBehaviour.HandleEnter();
            playerInZone = true;
        }
    }
    private void Update()
    {
        if (playerInZone == true)
        {
            if (Input.GetButtonDown("Interact"))
            {
                // This fires on every press while in the zone, so any once-only rule belongs to
                // the PromptBehaviour.
                promptBehaviour.HandleClick();
            }
        }
    }

    private void OnTriggerExit2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            if (!useAlternate)
            {
                StartCoroutine(LerpObject(maxScale, minScale, duration));
            }
            else
            {
                StartCoroutine(LerpObjectAlternate(maxScale, minScaleAlternate, duration));
            }
            promptBehaviour.HandleExit();
            playerInZone = false;
        }
    }

    public void SetUseAlternate(bool b)
    {
        useAlternate = b;
    }
    public IEnumerator LerpObject(Vector3 a, Vector3 b, float time)
    {
        float i = 0.0f;
        // Progress i grows by speed/time per second, so the defaults (speed 2, duration 5) finish
        // in 2.5 seconds; a last step past 1 is clamped by Vector3.Lerp.
        float rate = (1.0f / time) * speed;
        while (i < 1.0f)
        {
            i += Time.deltaTime * rate;
            w_instruction.transform.localScale = Vector3.Lerp(a, b, i);
            yield return null;
        }
    }
    public IEnumerator LerpObjectAlternate(Vector3 a, Vector3 b, float time)
    {
        float i = 0.0f;
        float rate = (1.0f / time) * speed;
        while (i < 1.0f)
        {
            i += Time.deltaTime * rate;
            alternatePrompt.transform.localScale = Vector3.Lerp(a, b, i);
            yield return null;
        }
    }
}
