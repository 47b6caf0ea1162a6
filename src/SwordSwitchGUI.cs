/*
 * Grows a mouse-scroll hint from its scene scale to maxScale when the player enters the trigger on
 * the ground, and shrinks it back when the player leaves on the ground. On the ground means the
 * player's Animator has IsFalling and IsJumping both false. activated blocks a second grow until
 * an exit.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SwordSwitchGUI : MonoBehaviour
{
    public GameObject MouseScroll;
    public bool activated;

    public float speed = 2.0f;
    public float duration = 5.0f;

    private Vector3 minScale;
    public Vector3 maxScale;
    public bool repeatable = false;

    // Start is called before the first frame update
    public void Start()
    {
        minScale = MouseScroll.transform.localScale;
        activated = false;
    }


    public void OnTriggerEnter2D(Collider2D col)
    {
        // The player collider must carry an Animator, since both flags are read from it.
        if (col.tag == "Player" && activated == false && col.GetComponent<Animator>().GetBool("IsFalling") == false && col.GetComponent<Animator>().GetBool("IsJumping") == false)
        {
            activated = true;
            MouseScroll.SetActive(true);
            StartCoroutine(LerpObject(minScale, maxScale, duration, MouseScroll));
        }
    }
    public void OnTriggerExit2D(Collider2D col)
    {
        if (col.tag == "Player" && col.GetComponent<Animator>().GetBool("IsFalling") == false && col.GetComponent<Animator>().GetBool("IsJumping") == false)
        {
            MouseScroll.SetActive(true);
            StartCoroutine(LerpObject(maxScale, minScale, duration, MouseScroll));
            activated = false;
        }
    }
    public IEnumerator LerpObject(Vector3 a, Vector3 b, float time, GameObject obj)
    {
        float i = 0.0f;
        // With the defaults, speed 2 over duration 5 gives a rate of 0.4 per second, so each scale
        // change takes about 2.5 seconds.
        float rate = (1.0f / time) * speed;
        while (i < 1.0f)
        {
            i += Time.deltaTime * rate;
            obj.transform.localScale = Vector3.Lerp(a, b, i);
            yield return null;
        }
    }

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
        // Unlike LerpObject, this variant hides the object once the shrink ends.
        popupSword.SetActive(false);
    }
}
