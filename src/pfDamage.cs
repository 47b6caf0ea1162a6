/*
 * Floating damage number. Setup writes the value and starts a one-second timer. Update moves the
 * text up 20 units per second, then fades it out and destroys it.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class pfDamage : MonoBehaviour
{
    private TextMeshPro textMesh;
    private float disappearTimer;
    private Color textColor;

    private void Awake()
    {
        textMesh = transform.GetComponent<TextMeshPro>();
    }

    public void Setup(int damageAmount)
    {
        textMesh.SetText(damageAmount.ToString());
        textColor = textMesh.color;
        disappearTimer = 1f;
    }


    private void Update()
    {
        float moveYspeed = 20f;
        transform.position += new Vector3(0, moveYspeed) * Time.deltaTime;

        disappearTimer -= Time.deltaTime;

        // After the timer, alpha falls by 3 per second, so a fully opaque number vanishes about a
        // third of a second later, roughly 1.33 seconds after Setup.
        if (disappearTimer < 0)
        {
            // Start disapearing
            float disapearSpeed = 3f;
            textColor.a -= disapearSpeed * Time.deltaTime;
            textMesh.color = textColor;

            if (textColor.a < 0f)
            {
                Destroy(gameObject);
            }
        }


    }
}
