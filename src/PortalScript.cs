/*
 * Opens a portal: Activate enables its W prompt and door prompt, hides the broken sign and grows
 * the popup from its starting scale to maxScale.
 */
using UnityEngine;
using System.Collections;

public class PortalScript : MonoBehaviour
{
    public GameObject brokenPortalSign;
    public GameObject portalPopup;
    public float speed = 2.0f;
    private Vector3 minScale;
    public Vector3 maxScale;
    public float duration = 5.0f;
    public bool repeatable;

    public void Start() {
        this.minScale = this.portalPopup.transform.localScale;
    }

    public void Activate() {
        this.GetComponent<PopupPromptW>().enabled = true;
        this.gameObject.GetComponent<PopupPromptW>().SetUseAlternate(false);
        this.gameObject.GetComponent<DoorPrompt>().isActivated = true;
        StartCoroutine(LerpObject(this.minScale, this.maxScale, this.duration));
        this.brokenPortalSign.SetActive(false);
    }

    public IEnumerator LerpObject( Vector3 a, Vector3 b, float time ){
		float i = 0.0f;
		// i advances by speed divided by time each second; with the defaults of 2 and 5 that is
		// 0.4 per second, so the popup grows over 2.5 seconds, and Vector3.Lerp clamps any
		// overshoot past 1.
		float rate = (1.0f / time) * speed;
		while (i < 1.0f) {
			i += Time.deltaTime * rate;
            this.portalPopup.transform.localScale =  Vector3.Lerp(a, b, i);
            yield return null;
        }
	}

}
