/*
 * Wraps a UI slider as a counted resource, with the value mirrored into a text label.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResourceBar : MonoBehaviour
{
    public Slider slider;
    public Text resourceText;

    private void Awake()
    {
    }

    public void Collect()
    {
        // Collect adds one per call and does nothing once the bar is full; with a maximum of 10
        // the count stops at 10.
        if (slider.value == slider.maxValue)
        {
            return;
        }

        slider.value += 1;
        resourceText.text = slider.value.ToString();
    }

    public void SetResourceValue(float num)
    {
        slider.value = num;
        if (resourceText == null)
        {
            return;
        }
        resourceText.text = slider.value.ToString();
    }

    public void SetMaxValue (float num)
    {
        slider.maxValue = num;
    }

    public float GetResourceValue()
    {
        return slider.value;
    }

    public float GetMaxValue()
    {
        return slider.maxValue;
    }
}
