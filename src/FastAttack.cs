/*
 * While this object exists the player's attack delay is zero: Start clears the delay and fills the
 * cooldown slider, and OnDestroy puts back the weapon's own delay. Both fire the same FastAttack
 * animator trigger, once at the start and once at the end.
 */
using UnityEngine;
using UnityEngine.UI;

public class FastAttack : MonoBehaviour
{
    SliderCooldown slider;
    WeaponController weaponController;
    private void Start()
    {
        weaponController = FindObjectOfType<WeaponController>();
        slider = FindObjectOfType<SliderCooldown>();
        weaponController.attackDelayInSecond = 0;
        weaponController.attackDelayCount = 0;
        Slider currentSlider = slider.GetComponent<Slider>();
        currentSlider.value = currentSlider.maxValue;
        slider.GetComponent<Animator>().SetTrigger("FastAttack");
    }

    private void OnDestroy()
    {
        slider.GetComponent<Animator>().SetTrigger("FastAttack");
        weaponController.attackDelayInSecond = weaponController.weapon.attackDelayInSecond;
    }
}
