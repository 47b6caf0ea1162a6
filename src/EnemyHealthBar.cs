/*
 * Drives a health-bar slider on this object, tints its Fill child and spawns floating
 * damage-number popups.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyHealthBar : MonoBehaviour
{
    public Slider slider;

    public Color healthBarColor;

    [SerializeField] private Transform pfDamagePopup;
    // Start is called before the first frame update
    void Start()
    {
        slider = GetComponent<Slider>();
        // Only r, g and b are copied, so the fill is drawn fully opaque whatever alpha
        // healthBarColor has.
        gameObject.transform.Find("Fill").GetComponent<Image>().color = new Color(healthBarColor.r, healthBarColor.g, healthBarColor.b);
    }

    public void SetMaxHealth(int health)
    {
        slider.maxValue = health;
        slider.value = health;
    }

    public void SetHealth(int health)
    {
        slider.value = health;
    }

    public void SetTextVal(Vector3 position, int damage)
    {
        // The popup prefab needs a pfDamage component, which shows the number, floats it upward
        // and fades it out.
        pfDamage damageText = Instantiate(pfDamagePopup, position, Quaternion.identity).GetComponent<pfDamage>();
        damageText.Setup(damage);
    }
}
