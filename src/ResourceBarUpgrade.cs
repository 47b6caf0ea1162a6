using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A slider-only bar taking whole numbers, with no text label.
/// </summary>
public class ResourceBarUpgrade : MonoBehaviour
{
    public Slider slider;
    // Start is called before the first frame update
    void Start()
    {
    }
    public void SetResourceValue(int num)
    {
        slider.value = num;
    }
    public void SetMaxValue(int num)
    {
        slider.maxValue = num;
    }
}
