/*
 * Mirrors the player's health on a UI slider, seeding the maximum and current values from the
 * object tagged "Player" at Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class IrisHealthBar : MonoBehaviour
{
    public Slider slider;

    // Start is called before the first frame update
    void Start()
    {
    
        IrisBase iris = GameObject.FindWithTag("Player").GetComponent<IrisBase>();
        SetMaxHealth(iris.irisMaxHealth, iris.irisCurrentHealth);
    
    }

    public void SetHealth(int health)
    {
       slider.value = health;

    }

    public void SetMaxHealth(int max, int health)
    {
        // maxValue is set first so the new value is not clamped to the old maximum.
        slider.maxValue = max;
        slider.value = health;
    }
}
