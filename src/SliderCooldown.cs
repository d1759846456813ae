/*
 * Fills a slider as the weapon's attack cooldown runs out.
 */
using UnityEngine;
using UnityEngine.UI;

public class SliderCooldown : MonoBehaviour
{
    private WeaponController weapon;
    private Slider slider;

    void Start()
    {
        slider = GetComponent<Slider>();
        weapon = FindObjectOfType<WeaponController>();
    }

    void Update()
    {
        if(weapon.attackDelayCount > Time.time)
        {
            // The remaining fraction is scaled by 100: with maxValue 100, a 2 second delay and 0.5
            // seconds left, the value is 75.
            slider.value = slider.maxValue - (weapon.attackDelayCount - Time.time) / weapon.attackDelayInSecond * 100;
        }
        else
        {
            slider.value = slider.maxValue;
        }
    }
}
