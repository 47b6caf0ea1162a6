/*
 * The first time the player enters this trigger, it turns on the popup and grows it from its
 * starting scale up to maxScale.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MovementPopupsGUI : MonoBehaviour
{

    public GameObject MovementPopup;

    private Vector3 minScale;
    public Vector3 maxScale;

    public float speed = 2;

    public float duration = 5;

    public bool repeatable = false;

    /// <summary>
    /// Once this is set, later player entries are ignored, so the popup appears only once.
    /// </summary>
    private bool PopupIsActive = false;

    private bool canExit = false;

    // Start is called before the first frame update
    void Start()
    {
        minScale = MovementPopup.transform.localScale;
    }

    public void OnTriggerEnter2D(Collider2D col)
    {
          if (col.tag == "Player" && PopupIsActive == false)
            {
                MovementPopup.SetActive(true);
                StartCoroutine(LerpObject(minScale, maxScale, duration, MovementPopup));
            
                PopupIsActive = true;
            }
    }

    public IEnumerator LerpObject(Vector3 a, Vector3 b, float time, GameObject obj)
    {
        float i = 0f;
        // Progress rises by speed divided by time each second, so a duration of 5 with speed 2
        // reaches full size in about 2.5 seconds.
        float rate = (1.0f / time) * speed;
        while (i < 1.0f)
        {
            // The last step can push i past 1, but Vector3.Lerp clamps it, so the final scale is
            // exactly b.
            i += Time.deltaTime * rate;
            obj.transform.localScale = Vector3.Lerp(a, b, i);
            yield return null;
        }
        
    }
}
